/*
 * Reads and writes a driver's temperature-protection settings in one memory bank of a network
 * node, and turns the replies into rows of the shared FeatureData tables. Each read override
 * starts a bank read and passes the reply to a private handler. ApplyEnabledState and
 * ApplyTemperatureValues write their bytes between an unlock and a lock of the same bank. The
 * enabled flag and the settings block sit at different offsets of that bank, and the handlers
 * decode them from the same positions the writers use.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TemperatureProtectionBase : TemperatureProtectionFeature
{
    internal TemperatureProtectionBase(ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Reports the single bank this class touches, the same one every read and write below
    /// addresses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantHelper.mm(6) };
    }

    protected override void ApplyStartState(NetworkNode node)
    {
        // The reply to this one-byte read at offset mm(7) goes to EnabledReceived.
        ReadMemoryBank((ushort)ConstantHelper.mm(6), (byte)ConstantHelper.mm(7), (byte)ConstantHelper.mm(1), EnabledReceived, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The value written for true is the one EnabledReceived tests for, so any other stored
        // byte reads back as disabled.
        var state = (byte)(enabled ? ConstantHelper.mm(1) : ConstantHelper.mm(0));

        // Each write in this class sits between an unlock and a lock of the bank, so the bank is
        // locked again at the end of the call sequence.
        UnlockMemoryBank((ushort)ConstantHelper.mm(6), node);

        var dataToWrite = new byte[ConstantHelper.mm(1)];
        dataToWrite[ConstantHelper.mm(0)] = state;
        WriteMemoryBank((ushort)ConstantHelper.mm(6), (byte)ConstantHelper.mm(7), dataToWrite, node);

        LockMemoryBank((ushort)ConstantHelper.mm(6), node);
    }

    /// <summary>
    /// Reads the settings block at the same bank and offset that ApplyTemperatureValues writes, so the two
    /// must change together.
    /// </summary>
    protected override void ApplyStopState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantHelper.mm(6), (byte)ConstantHelper.mm(4), (byte)ConstantHelper.mm(2), ValuesReceived, node);
    }

    /// <summary>
    /// Starts no read, so this class adds no shutdown data.
    /// </summary>
    protected override void ApplyShutdownState(NetworkNode node)
    {
    }

    protected override void ApplyTemperatureValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // The block's length and positions match what ValuesReceived decodes after ApplyStopState
        // reads it back.
        var dataToWrite = new byte[ConstantHelper.mm(2)];

        // All four keys must be in values, because the Dictionary indexer throws
        // KeyNotFoundException for a missing one, and that happens before the bank is unlocked.
        dataToWrite[ConstantHelper.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        // The bytes between settings are filled with the same mm(0) value.
        dataToWrite[ConstantHelper.mm(1)] = (byte)ConstantHelper.mm(0);
        dataToWrite[ConstantHelper.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        dataToWrite[ConstantHelper.mm(8)] = (byte)ConstantHelper.mm(0);
        dataToWrite[ConstantHelper.mm(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        dataToWrite[ConstantHelper.mm(4)] = (byte)ConstantHelper.mm(0);
        dataToWrite[ConstantHelper.mm(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ConstantHelper.mm(6), node);
        WriteMemoryBank((ushort)ConstantHelper.mm(6), (byte)ConstantHelper.mm(4), dataToWrite, node);
        LockMemoryBank((ushort)ConstantHelper.mm(6), node);
    }

    private void EnabledReceived(CommunicationMessage message)
    {
        var row = new object[ConstantHelper.mm(1)];
        // Only a byte equal to the enabled value written by ApplyEnabledState gives true.
        row[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(0)] == ConstantHelper.mm(1);
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Adds one row per setting, taken from the same positions ApplyTemperatureValues writes.
    /// </summary>
    private void ValuesReceived(CommunicationMessage message)
    {
        // Each setting goes into its own FeatureData table as a one-cell row, and rows are
        // appended, so repeated reads add more rows rather than replacing earlier ones.
        var dimLevelRow = new object[ConstantHelper.mm(1)];
        dimLevelRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        var startDimRow = new object[ConstantHelper.mm(1)];
        startDimRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        var stopDimRow = new object[ConstantHelper.mm(1)];
        stopDimRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(5)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        var shutDownRow = new object[ConstantHelper.mm(1)];
        shutDownRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(9)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }
}
