/*
 * A variant of the temperature-protection feature that keeps its settings in another memory bank
 * with a more compact layout, and also reads a set of maximum temperature values. It overrides
 * every state method of TemperatureProtectionBase, so none of the base's bank addresses or offsets
 * are used, and it pairs each read with its own private reply handler. Writes follow the same
 * pattern as the base: unlock the bank, write, then lock it. ApplyShutdownState reads from a
 * separate bank, mm(12), and passes the reply to TMaxDataReceived.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TemperatureProtectionLayer : TemperatureProtectionBase
{
    public TemperatureProtectionLayer(ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Replaces the base bank, so callers see only this variant's settings bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantHelper.mm(10) };
    }

    protected override void ApplyStartState(NetworkNode node)
    {
        // The reply goes to this class's private EnabledReceived, because the base handler with
        // the same name is private and can't be reached here.
        ReadMemoryBank((ushort)ConstantHelper.mm(10), (byte)ConstantHelper.mm(11), (byte)ConstantHelper.mm(1), EnabledReceived, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // Writes the same value for true that this class's EnabledReceived compares against.
        var state = (byte)(enabled ? ConstantHelper.mm(1) : ConstantHelper.mm(0));

        // The one-byte write is placed between an unlock and a lock, so the bank ends up locked
        // again.
        UnlockMemoryBank((ushort)ConstantHelper.mm(10), node);

        var dataToWrite = new byte[ConstantHelper.mm(1)];
        dataToWrite[ConstantHelper.mm(0)] = state;
        WriteMemoryBank((ushort)ConstantHelper.mm(10), (byte)ConstantHelper.mm(11), dataToWrite, node);

        LockMemoryBank((ushort)ConstantHelper.mm(10), node);
    }

    /// <summary>
    /// Reads the settings block that ApplyTemperatureValues writes, at the same offset and with the same
    /// layout.
    /// </summary>
    protected override void ApplyStopState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantHelper.mm(10), (byte)ConstantHelper.mm(5), (byte)ConstantHelper.mm(5), ValuesReceived, node);
    }

    protected override void ApplyShutdownState(NetworkNode node)
    {
        // Reads a block at offset mm(13) of bank mm(12), apart from the settings bank, and
        // TMaxDataReceived splits it into three values.
        ReadMemoryBank((ushort)ConstantHelper.mm(12), (byte)ConstantHelper.mm(13), (byte)ConstantHelper.mm(8), TMaxDataReceived, node);
    }

    protected override void ApplyTemperatureValues(Dictionary<string, byte> values, NetworkNode node)
    {
        // The four settings sit at positions mm(0), mm(1), mm(3) and mm(8) of an mm(5)-long block,
        // and any position not assigned keeps the array default of zero; ValuesReceived reads the
        // same positions.
        var dataToWrite = new byte[ConstantHelper.mm(5)];

        // Each of the four keys must be present, since the Dictionary indexer throws
        // KeyNotFoundException for a missing one, and that happens before the bank is unlocked.
        dataToWrite[ConstantHelper.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        dataToWrite[ConstantHelper.mm(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        dataToWrite[ConstantHelper.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        dataToWrite[ConstantHelper.mm(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ConstantHelper.mm(10), node);
        WriteMemoryBank((ushort)ConstantHelper.mm(10), (byte)ConstantHelper.mm(5), dataToWrite, node);
        LockMemoryBank((ushort)ConstantHelper.mm(10), node);
    }

    private void EnabledReceived(CommunicationMessage message)
    {
        var row = new object[ConstantHelper.mm(1)];
        row[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(0)] == ConstantHelper.mm(1);
        // The row is appended to the Enabled table, so each read adds one more row.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Positions mirror ApplyTemperatureValues in this class, not the base layout.
    /// </summary>
    private void ValuesReceived(CommunicationMessage message)
    {
        var dimLevelRow = new object[ConstantHelper.mm(1)];
        dimLevelRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        var startDimRow = new object[ConstantHelper.mm(1)];
        startDimRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        var stopDimRow = new object[ConstantHelper.mm(1)];
        stopDimRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        var shutDownRow = new object[ConstantHelper.mm(1)];
        // If the reply is shorter than this highest position, the index throws, and the rows
        // already added above stay in their tables.
        shutDownRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(8)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }

    /// <summary>
    /// Takes the bytes at positions mm(0), mm(1) and mm(3) of the reply and stores each as a
    /// one-cell row in the TMaxStart, TMaxStop and TMaxShutdown tables, in that order.
    /// </summary>
    private void TMaxDataReceived(CommunicationMessage message)
    {
        var tMaxStartRow = new object[ConstantHelper.mm(1)];
        tMaxStartRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(tMaxStartRow);

        var tMaxStopRow = new object[ConstantHelper.mm(1)];
        tMaxStopRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(tMaxStopRow);

        var tMaxShutdownRow = new object[ConstantHelper.mm(1)];
        tMaxShutdownRow[ConstantHelper.mm(0)] = message.Data[ConstantHelper.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(tMaxShutdownRow);
    }
}
