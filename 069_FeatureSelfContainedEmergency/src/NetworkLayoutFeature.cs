using System.Data;
using System.Linq;
using CommLayer;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;
using FeatureGenerics;
using CommLayerInterface;
using FeatureGenerics.Scripts;

/// <summary>
/// Template encapsulation of network input and output calls
/// to a node to get and set values for the self-contained emergency values.
/// On calling a Method in this, a new action is placed on the
/// feature's queue.
/// </summary>
internal abstract class NetworkLayoutFeature : FeatureScript
{
    /// <summary>
    /// Base class to inherit that contains contracts for communication
    /// of data for the self-contained emergency values to a protocol.
    /// </summary>
    /// <param name="commManager">The communication manager the queued actions are handed to.</param>
    protected NetworkLayoutFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // One table holds the six byte-sized settings that are written together by SetValues; each
        // is a byte column, so a value outside 0 to 255 cannot be stored.
        DataTable Values = new DataTable(Utility.FeatureSet.SelfContainedEmergency.Values);
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmOutputPowerPct, typeof(byte));
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmRegion, typeof(byte));
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime, typeof(byte));
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmSelfTestMode, typeof(byte));
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmFunctionTestInterval, typeof(byte));
        Values.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmDurationTestInterval, typeof(byte));
        base.FeatureData.Add(Utility.FeatureSet.SelfContainedEmergency.Values, Values);
        // Battery capacity and battery type each get a table of their own, keyed by the same name
        // as their single column, so they can be cleared and written apart from the other
        // settings.
        DataTable EmBatteryCapacity = new DataTable(Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity);
        EmBatteryCapacity.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity, typeof(byte));
        base.FeatureData.Add(Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity, EmBatteryCapacity);
        DataTable EmBatteryType = new DataTable(Utility.FeatureSet.SelfContainedEmergency.EmBatteryType);
        EmBatteryType.Columns.Add(Utility.FeatureSet.SelfContainedEmergency.EmBatteryType, typeof(byte));
        base.FeatureData.Add(Utility.FeatureSet.SelfContainedEmergency.EmBatteryType, EmBatteryType);
    }

    internal void RefreshNode(NetworkNode node)
    {
        // Every cached table is emptied before the read is queued, so stale values from an earlier
        // node or an earlier refresh are never returned while the new read is pending.
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Clear();
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Clear();
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Clear();
        // The Values key and Read status are what the queue is given, even though the refresh
        // clears all three tables; OnNodeRefreshed runs later on the queue, not here.
        base.QueueAction(
            () => this.OnNodeRefreshed(node),
            Utility.FeatureSet.SelfContainedEmergency.Values,
            ReadWriteStatus.Read,
            node);
    }

    internal void SetValues(byte[] values, NetworkNode node)
    {
        // Only the Values table is emptied, because this write touches just those six settings;
        // the battery tables keep their cached rows.
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Clear();
        base.QueueAction(
            () => this.SendValues(values, node),
            Utility.FeatureSet.SelfContainedEmergency.Values,
            ReadWriteStatus.Write,
            node);
    }

    internal void SetBatteryType(byte value, NetworkNode node)
    {
        // The cached battery type is dropped before the write is queued, so it is only filled
        // again by a later read.
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Clear();
        base.QueueAction(
            () => this.SendBatteryType(value, node),
            Utility.FeatureSet.SelfContainedEmergency.EmBatteryType,
            ReadWriteStatus.Write,
            node);
    }

    internal void SetBatteryCapacity(byte value, NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Clear();
        base.QueueAction(
            () => this.SendBatteryCapacity(value, node),
            Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Runs from the queue after RefreshNode, and is expected to fill the three tables again.
    /// </summary>
    protected abstract void OnNodeRefreshed(NetworkNode node);

    protected abstract void SendValues(byte[] values, NetworkNode node);

    protected abstract void SendBatteryType(byte value, NetworkNode node);

    protected abstract void SendBatteryCapacity(byte value, NetworkNode node);

    /// <summary>
    /// This method is the one containing the code to be executed to read values
    /// from the message returned by the protocol layer -- this function is implemented
    /// by the developer.
    /// </summary>
    /// <param name="message">The message received from the protocol layer.</param>
    protected abstract void HandleMessage(CommunicationMessage message);
}
