/*
 * Reads and writes a node's line-switch enabled setting through queued actions, and writes level
 * settings as a command entry rather than into a memory bank. The constructor registers a
 * one-column boolean table in FeatureData. Each read or write request clears that table before
 * queueing its action. A read response then appends one row whose flag comes from a masked byte of
 * the reply.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;
using Utility;

internal class LineSwitchFeature : LineSwitchScript
{
    public LineSwitchFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable table = new DataTable(FeatureSet.LineSwitch.Enabled);
        table.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.LineSwitch.Enabled, table);
    }

    /// <summary>
    /// Reports no banks, since nothing in this class unlocks or locks a memory bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>();

    internal void RequestLineSwitchRead(NetworkNode node)
    {
        // Clearing before queueing removes stale rows, so the row HandleReadResponse adds
        // afterwards is the only result.
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => ReadLineSwitchSetting(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueLineSwitchWrite(Boolean enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => WriteLineSwitchCommand(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    protected override void ApplyLevels(Int32 activeLevel, Int32 inactiveLevel, Int32 polarity, NetworkNode node)
    {
        Byte[] lineSwitchLevelData = new Byte[ConstantTable.oi(12)];

        // Unlike LevelMemoryWriter, the inactive level's bytes come first here, with polarity
        // placed between the two levels.
        lineSwitchLevelData[ConstantTable.oi(2)] = (Byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(0)] = (Byte)(inactiveLevel & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(3)] = (Byte)polarity;
        lineSwitchLevelData[ConstantTable.oi(4)] = (Byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        lineSwitchLevelData[ConstantTable.oi(1)] = (Byte)(activeLevel & ConstantTable.oi(13));

        WriteCommandEntry((UInt16)ConstantTable.oi(14), (Byte)ConstantTable.oi(15), lineSwitchLevelData, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void ReadLineSwitchSetting(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.oi(16), (Byte)ConstantTable.oi(17), (Byte)ConstantTable.oi(0), HandleReadResponse, node);
    }

    protected virtual void WriteLineSwitchCommand(Boolean enabled, NetworkNode node)
    {
        Byte[] Data = new Byte[ConstantTable.oi(3)];
        Data[ConstantTable.oi(0)] = (Byte)ConstantTable.oi(8);
        if (enabled == true)
        {
            Data[ConstantTable.oi(2)] = (Byte)ConstantTable.oi(0);
        }
        else
        {
            Data[ConstantTable.oi(2)] = (Byte)ConstantTable.oi(2);
        }
        WriteCommandEntry((UInt16)ConstantTable.oi(14), (Byte)ConstantTable.oi(3), Data, node, ConstantTable.oi(0) != 0);
    }

    protected virtual void HandleReadResponse(CommunicationMessage message)
    {
        // The enabled flag comes from a single masked byte of the response, compared against a
        // threshold rather than tested for non-zero.
        Boolean switchEnabled = (message.Data[ConstantTable.oi(2)] & ConstantTable.oi(18)) > ConstantTable.oi(2);
        AddFeatureRow(switchEnabled);
    }

    protected void AddFeatureRow(Boolean enabled)
    {
        // Appends a row carrying the flag to the table that the constructor registered under the
        // same key.
        DataRowCollection rows = FeatureData[FeatureSet.LineSwitch.Enabled].Rows;
        Object[] values = new Object[ConstantTable.oi(0)];
        values[ConstantTable.oi(2)] = enabled;
        rows.Add(values);
    }
}
