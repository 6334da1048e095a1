using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// The script does the following
/// 1) defines the data structure that will hold the values read from DU, as wells as the ones pending to be written
/// 2) reads the data from DU and sets the feature data structure with them
/// 3) interprets the write request and builds a communication message accordingly
/// </summary>
internal abstract class OccupancyDaylightScriptBase : FeatureScript
{
    /// <summary>
    /// Parameters:
    /// commandManager: it manages the communication with the network
    /// </summary>
    protected OccupancyDaylightScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The column order fixes the positional order AddRow uses, so a new or moved column has to
        // be matched there.
        DataTable OccDaylightData = new DataTable(FeatureSet.OccupancyDaylight.Values);
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.HoldTime, typeof(Int32));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.ProlongTime, typeof(Int32));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.GraceFading, typeof(Int32));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.BackgroundLightLevel, typeof(Int32));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.LedIndicator, typeof(Boolean));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.Occupancy, typeof(Boolean));
        OccDaylightData.Columns.Add(FeatureSet.OccupancyDaylight.DaylightBasedControl, typeof(Boolean));

        // The table is registered under the same key that the queue methods clear and that the
        // queued actions report under.
        FeatureData.Add(FeatureSet.OccupancyDaylight.Values, OccDaylightData);
    }

    internal void QueueNodeApply(NetworkNode node)
    {
        // The table is emptied before the read is queued, so the table shows only what the queued
        // read adds.
        FeatureData[FeatureSet.OccupancyDaylight.Values].Clear();
        QueueAction(() => InterpretReadMessage(node), FeatureSet.OccupancyDaylight.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueSettingsApply(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        // The table is cleared before the range checks, so a rejected request still leaves the
        // table empty.
        FeatureData[FeatureSet.OccupancyDaylight.Values].Clear();

        if (holdTime < ConstantProvider.nq(0) || holdTime > ConstantProvider.nq(10))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(23533), StringTable.GetString(23524)));
        }

        // Values below nq(2) are always rejected; above nq(4) only the single value nq(3) gets
        // through.
        if (prolongTime < ConstantProvider.nq(2) || (prolongTime > ConstantProvider.nq(4) && prolongTime != ConstantProvider.nq(3)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(23546), StringTable.GetString(23542)));
        }

        if (graceFading < ConstantProvider.nq(2) || graceFading > ConstantProvider.nq(11))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(23299), StringTable.GetString(23327)));
        }

        if (backgroundLightLevel < ConstantProvider.nq(2) || backgroundLightLevel > ConstantProvider.nq(12))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.GetString(23314), StringTable.GetString(23353)));
        }

        // The request is queued as a write with the checked values captured in the closure;
        // ApplySettings runs later, when the queue reaches it.
        QueueAction(() => ApplySettings(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy, daylightBasedControl, node), FeatureSet.OccupancyDaylight.Values, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// This functions add the request's parameters that are common for all device to the FeatureData, as it happens with the ReadCommands
    /// </summary>
    protected void AddRow(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl)
    {
        // Values are added by position and must follow the column order set in the constructor.
        var rows = FeatureData[FeatureSet.OccupancyDaylight.Values].Rows;
        rows.Add(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy, daylightBasedControl);
    }

    protected abstract void InterpretReadMessage(NetworkNode node);

    protected abstract void ApplySettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, bool ledIndicator, bool occupancy, bool daylightBasedControl, NetworkNode node);

    protected abstract void HandleMessage(CommunicationMessage message);
}
