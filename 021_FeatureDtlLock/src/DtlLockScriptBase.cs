/*
 * Base for DTL Lock scripts that queue reads and writes of the lock's enabled flag through
 * FeatureScript's action queue, leaving the actual node access to subclasses via
 * SetViewModelValues and SetLockValue.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

internal abstract class DtlLockScriptBase : FeatureScript
{
	#region Constructors

	protected abstract void SetViewModelValues(NetworkNode node);

	protected abstract void SetLockValue(byte value, NetworkNode node);

	internal DtlLockScriptBase(ICommunicationManager commManager) : base(commManager)
	{
		DataTable item = new DataTable(FeatureSet.DtlLock.Enabled);
		item.Columns.Add(FeatureSet.DtlLock.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.DtlLock.Enabled, item);
	}
	#endregion
	#region Get/Set Methods

	internal void RequestProcessNode(NetworkNode node)
	{
		// Clearing before queueing keeps a previous node's row from surviving into this read.
		FeatureData[FeatureSet.DtlLock.Enabled].Clear();
		QueueAction((() => this.SetViewModelValues(node)), FeatureSet.DtlLock.Enabled, ReadWriteStatus.Read, node);
	}
	#endregion

	internal void RequestSetLockValue(bool enabled, NetworkNode node)
	{
		// The device takes a byte, so true is sent as 1 and false as 0.
		byte value = (byte)(enabled ? 1 : 0);
		QueueAction((() => this.SetLockValue(value, node)), FeatureSet.DtlLock.Enabled, ReadWriteStatus.Write, node);
	}
}
