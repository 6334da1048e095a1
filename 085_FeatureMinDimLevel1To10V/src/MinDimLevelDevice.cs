/*
 * Adds a minimum dim current level table on top of the fast-fade handling, with an int level
 * column and an int enable column. A level read empties the table and queues a delegate that reads
 * the bank at the offset from qd(25), passing each message to AppendMinDimRow. That callback
 * builds the level from two bytes and takes the enable value from a third. Writes are queued the
 * same way and run unlock, write and lock on the bank.
 */
using System.Data;
using CommLayerInterface;
using Utility;
using static Utility.FeatureSet;
using NetworkLayout;

internal class MinDimLevelDevice : FastFadeDevice
{
    public MinDimLevelDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable minDimCurrentLevelTable = new DataTable(MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        minDimCurrentLevelTable.Columns.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        minDimCurrentLevelTable.Columns.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
        // Both keys are mapped to this one DataTable object, so a lookup under either name reaches
        // the same rows and columns.
        FeatureData.Add(MinDimLevelOneToTenVolt.MinDimCurrentLevel, minDimCurrentLevelTable);
        FeatureData.Add(MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, minDimCurrentLevelTable);
    }
    #region MinDimCurrentLevel

    internal void QueueMinDimLevelRead(NetworkNode node)
    {
        // Since both keys share one table, either Clear empties it before the read queues new
        // rows.
        FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        FeatureData[MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        QueueAction(() => ReadMinDimLevelBank(node), MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ConstantResolver.qd(13), node);
    }

    internal void QueueMinDimBankWrite(byte[] values, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteMinDimBank(values, node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantResolver.qd(10), node);
    }

    internal void QueueMinDimLevelWrite(byte[] values, NetworkNode writeNode)
    {
        // Unlike the read, this leaves rows already in the table in place.
        QueueAction(() => WriteMinDimLevelBank(values, writeNode), MinDimLevelOneToTenVolt.MinDimCurrentLevel, (ReadWriteStatus)ConstantResolver.qd(10), writeNode);
    }

    private void WriteMinDimLevelBank(byte[] values, NetworkNode writeNode)
    {
        // The bytes are written at the offset from qd(25), the same offset ReadMinDimLevelBank
        // reads from, between unlocking and relocking the bank.
        UnlockMemoryBank((ushort)ConstantResolver.qd(22), writeNode);
        WriteMemoryBank((ushort)ConstantResolver.qd(22), (byte)ConstantResolver.qd(25), values, writeNode);
        LockMemoryBank((ushort)ConstantResolver.qd(22), writeNode);
    }

    protected void ReadFastFadeLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantResolver.qd(22),
               (byte)ConstantResolver.qd(26), (byte)ConstantResolver.qd(13),
               AppendFastFadeRow, node);
    }

    protected void ReadMinDimLevelBank(NetworkNode node)
    {
        // Reads the number of bytes given by qd(14), starting at the qd(25) offset, and passes
        // each resulting message to AppendMinDimRow.
        ReadMemoryBank((ushort)ConstantResolver.qd(22),
               (byte)ConstantResolver.qd(25), (byte)ConstantResolver.qd(14),
               AppendMinDimRow, node);
    }

    protected void WriteMinDimBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);
        WriteMemoryBank((ushort)ConstantResolver.qd(22), (byte)ConstantResolver.qd(26), values, node);
        LockMemoryBank((ushort)ConstantResolver.qd(22), node);
    }

    protected void AppendFastFadeRow(CommunicationMessage message)
    {
        // A row is true only when the first byte is exactly 1. The second byte is the threshold.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(message.Data[0] == 1, message.Data[1]);
    }

    protected void AppendMinDimRow(CommunicationMessage message)
    {
        // The first byte is shifted left by the amount from qd(15) and the second byte is added,
        // so two message bytes combine into one int level.
        int value = (message.Data[0] << ConstantResolver.qd(15)) + message.Data[1];
        // The third byte is stored as is in the enable column.
        FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Rows.Add(value, message.Data[2]);
    }

    #endregion
}
