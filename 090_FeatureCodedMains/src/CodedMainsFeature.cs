/*
 * Keeps a local cache of coded-mains settings as one-column DataTables and schedules device reads
 * and writes for them through the base class's action queue. The constructor registers one table
 * per setting, keyed by its FeatureSet.CodedMains name. Each Sync or Reset method wraps an
 * abstract hook in a delegate and passes it to QueueAction with a key, a Read or Write status and
 * the target node. The hook runs later, inside the queued action, so subclasses supply the
 * device-specific transfer. Read requests empty the matching cached tables before queuing; write
 * requests leave the cache as it is.
 */
using CommLayerInterface;
using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Subclasses implement the six hooks below, and this base class decides when they are queued and
/// which cached tables are emptied first.
/// </summary>
abstract class CodedMainsFeature : FeatureScript
{
	/// <summary>
	/// Called only from the delegate that SyncEnabledState(node) queues, so the Enabled table has
	/// already been cleared when it runs.
	/// </summary>
	protected abstract void ReadEnabledState(NetworkNode node);
	protected abstract void WriteEnabledState(bool enabled, NetworkNode node);
	protected abstract void ReadOverrideState(NetworkNode node);
	protected abstract void WriteOverrideState(bool isOverridden, NetworkNode node);
	protected abstract void ReadValues(NetworkNode node);
	/// <summary>
	/// Receives the same dictionary instance that was passed to SyncValues, with each setting
	/// carried as a byte keyed by a string.
	/// </summary>
	protected abstract void WriteValues(Dictionary<string, byte> values, NetworkNode node);

	/// <summary>
	/// Registers nineteen tables, each with a single column named like the table and its key:
	/// Enabled and Override hold bool, while FadeTime, FastFadeTime, FallbackDetectionTime,
	/// PowerOnLevel and Scene0 through Scene12 hold byte, so those values range from 0 to 255.
	/// </summary>
	protected CodedMainsFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable enabled = new DataTable(FeatureSet.CodedMains.Enabled);
		enabled.Columns.Add(FeatureSet.CodedMains.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.CodedMains.Enabled, enabled);

		DataTable override_ = new DataTable(FeatureSet.CodedMains.Override);
		override_.Columns.Add(FeatureSet.CodedMains.Override, typeof(bool));
		base.FeatureData.Add(FeatureSet.CodedMains.Override, override_);

		DataTable fadeTime = new DataTable(FeatureSet.CodedMains.FadeTime);
		fadeTime.Columns.Add(FeatureSet.CodedMains.FadeTime, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.FadeTime, fadeTime);

		DataTable fastFadeTime = new DataTable(FeatureSet.CodedMains.FastFadeTime);
		fastFadeTime.Columns.Add(FeatureSet.CodedMains.FastFadeTime, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.FastFadeTime, fastFadeTime);

		DataTable fallbackDetectionTime = new DataTable(FeatureSet.CodedMains.FallbackDetectionTime);
		fallbackDetectionTime.Columns.Add(FeatureSet.CodedMains.FallbackDetectionTime, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.FallbackDetectionTime, fallbackDetectionTime);

		DataTable powerOnLevel = new DataTable(FeatureSet.CodedMains.PowerOnLevel);
		powerOnLevel.Columns.Add(FeatureSet.CodedMains.PowerOnLevel, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.PowerOnLevel, powerOnLevel);

		DataTable scene0 = new DataTable(FeatureSet.CodedMains.Scene0);
		scene0.Columns.Add(FeatureSet.CodedMains.Scene0, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene0, scene0);

		DataTable scene1 = new DataTable(FeatureSet.CodedMains.Scene1);
		scene1.Columns.Add(FeatureSet.CodedMains.Scene1, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene1, scene1);

		DataTable scene2 = new DataTable(FeatureSet.CodedMains.Scene2);
		scene2.Columns.Add(FeatureSet.CodedMains.Scene2, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene2, scene2);

		DataTable scene3 = new DataTable(FeatureSet.CodedMains.Scene3);
		scene3.Columns.Add(FeatureSet.CodedMains.Scene3, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene3, scene3);

		DataTable scene4 = new DataTable(FeatureSet.CodedMains.Scene4);
		scene4.Columns.Add(FeatureSet.CodedMains.Scene4, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene4, scene4);

		DataTable scene5 = new DataTable(FeatureSet.CodedMains.Scene5);
		scene5.Columns.Add(FeatureSet.CodedMains.Scene5, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene5, scene5);

		DataTable scene6 = new DataTable(FeatureSet.CodedMains.Scene6);
		scene6.Columns.Add(FeatureSet.CodedMains.Scene6, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene6, scene6);

		DataTable scene7 = new DataTable(FeatureSet.CodedMains.Scene7);
		scene7.Columns.Add(FeatureSet.CodedMains.Scene7, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene7, scene7);

		DataTable scene8 = new DataTable(FeatureSet.CodedMains.Scene8);
		scene8.Columns.Add(FeatureSet.CodedMains.Scene8, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene8, scene8);

		DataTable scene9 = new DataTable(FeatureSet.CodedMains.Scene9);
		scene9.Columns.Add(FeatureSet.CodedMains.Scene9, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene9, scene9);

		DataTable scene10 = new DataTable(FeatureSet.CodedMains.Scene10);
		scene10.Columns.Add(FeatureSet.CodedMains.Scene10, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene10, scene10);

		DataTable scene11 = new DataTable(FeatureSet.CodedMains.Scene11);
		scene11.Columns.Add(FeatureSet.CodedMains.Scene11, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene11, scene11);

		DataTable scene12 = new DataTable(FeatureSet.CodedMains.Scene12);
		scene12.Columns.Add(FeatureSet.CodedMains.Scene12, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedMains.Scene12, scene12);
	}

	/// <summary>
	/// Clearing first leaves the Enabled table empty until the queued read has run, so a reader
	/// sees no row instead of the previous value.
	/// </summary>
	internal void SyncEnabledState(NetworkNode node)
	{
		base.FeatureData[FeatureSet.CodedMains.Enabled].Clear();

		base.QueueAction(delegate { ReadEnabledState(node); },
						 FeatureSet.CodedMains.Enabled,
						 ReadWriteStatus.Read,
						 node);
	}

	/// <summary>
	/// The cached Enabled table is not touched here, so it keeps its previous contents after the
	/// write is queued.
	/// </summary>
	internal void SyncEnabledState(bool enabled, NetworkNode node)
	{
		base.QueueAction(delegate { WriteEnabledState(enabled, node); },
						 FeatureSet.CodedMains.Enabled,
						 ReadWriteStatus.Write,
						 node);
	}

	internal void SyncOverrideState(NetworkNode node)
	{
		base.FeatureData[FeatureSet.CodedMains.Override].Clear();

		base.QueueAction(delegate { ReadOverrideState(node); },
						 FeatureSet.CodedMains.Override,
						 ReadWriteStatus.Read,
						 node);
	}

	/// <summary>
	/// Like the Enabled write, this overload leaves the cached Override table unchanged.
	/// </summary>
	internal void SyncOverrideState(bool isOverridden, NetworkNode node)
	{
		base.QueueAction(delegate { WriteOverrideState(isOverridden, node); },
						 FeatureSet.CodedMains.Override,
						 ReadWriteStatus.Write,
						 node);
	}

	/// <summary>
	/// Empties all seventeen byte tables, which are the thirteen scenes plus the four timing and
	/// level settings, and leaves Enabled and Override untouched. A single read queued under the
	/// Values key then covers all seventeen, instead of one queued action per setting.
	/// </summary>
	internal void ResetFeatureData(NetworkNode node)
	{
		base.FeatureData[FeatureSet.CodedMains.Scene0].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene1].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene2].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene3].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene4].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene5].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene6].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene7].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene8].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene9].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene10].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene11].Clear();
		base.FeatureData[FeatureSet.CodedMains.Scene12].Clear();

		base.FeatureData[FeatureSet.CodedMains.FastFadeTime].Clear();
		base.FeatureData[FeatureSet.CodedMains.FadeTime].Clear();
		base.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Clear();
		base.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Clear();

		base.QueueAction(delegate { ReadValues(node); },
						 FeatureSet.CodedMains.Values,
						 ReadWriteStatus.Read,
						 node);
	}

	/// <summary>
	/// The delegate holds a reference to the caller's dictionary, so any change the caller makes
	/// before the queued action runs reaches WriteValues.
	/// </summary>
	internal void SyncValues(Dictionary<string, byte> values, NetworkNode node)
	{
		base.QueueAction(delegate { WriteValues(values, node); },
						 FeatureSet.CodedMains.Values,
						 ReadWriteStatus.Write,
						 node);
	}
}
