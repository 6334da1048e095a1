/*
 * Abstract base for TxPower device scripts. The constructor registers one table with a single
 * sbyte column under the TxPower name, which the data handler reads through GetData. Read and
 * write requests queue delegates under the Values feature name, and subclasses do the
 * device-specific work.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.CodeDom.Compiler;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Utility;

internal abstract class TxPowerScript : FeatureScript
{
	protected TxPowerScript(ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable feature = new DataTable(FeatureSet.TxPower.TxPower);
		feature.Columns.Add(FeatureSet.TxPower.TxPower, typeof(sbyte));
		base.FeatureData.Add(FeatureSet.TxPower.TxPower, feature);
	}

	internal void RequestNodeRead(NetworkNode node)
	{
		// Old rows are cleared before the read is queued, so the handler's first row comes from
		// this read.
		base.FeatureData[FeatureSet.TxPower.TxPower].Clear();
		base.QueueAction(delegate
		{
			ReadNodeValues(node);
		}, FeatureSet.TxPower.Values, ReadWriteStatus.Read, node);
	}

	internal void RequestNodeWrite(byte[] values, NetworkNode node)
	{
		base.QueueAction(delegate
		{
			WriteNodeValues(values, node);
		}, FeatureSet.TxPower.Values, ReadWriteStatus.Write, node);
	}

	protected abstract void ReadNodeValues(NetworkNode node);

	protected abstract void WriteNodeValues(byte[] values, NetworkNode node);

	protected abstract void ProcessMessage(CommunicationMessage message);
}
