/*
 * Keeps a fast-fade table, with a bool enable column and an int threshold column, and fills it
 * from one memory bank of a network node or writes bytes back to that bank. Each queue method
 * empties the table and hands a delegate to QueueAction with a status tag. The read delegate
 * passes each returned message to AddFastFadeRow, and the write delegate unlocks the bank, writes
 * and locks it again.
 */
using System.Data;
using CommLayerInterface;
using static Utility.FeatureSet;
using NetworkLayout;
internal class FastFadeDevice : DimToOffFeature
{
    public FastFadeDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable dt = new DataTable(MinDimLevelOneToTenVolt.FastFadeValues);
        // The table is registered under the FastFadeValues key, the key by which the queue methods
        // and the row callback find it.
        FeatureData.Add(MinDimLevelOneToTenVolt.FastFadeValues, dt);
        dt.Columns.Add(MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        dt.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
    }

    #region Fast Fade Threshold 

    internal void QueueFastFadeRead(NetworkNode node)
    {
        // Emptying first means rows added by the new read are not mixed with rows from an earlier
        // one.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => ReadFastFadeBank(node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantResolver.qd(13), node);
    }

    internal void QueueFastFadeWrite(byte[] values, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(() => WriteFastFadeBank(values, node), MinDimLevelOneToTenVolt.FastFadeValues, (ReadWriteStatus)ConstantResolver.qd(10), node);
    }

    protected void ReadFastFadeBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantResolver.qd(22),
               (byte)ConstantResolver.qd(26), (byte)ConstantResolver.qd(13),
               AddFastFadeRow, node);
    }

    protected void WriteFastFadeBank(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock of the same bank, so the bank is locked again
        // after the bytes are written.
        UnlockMemoryBank((ushort)ConstantResolver.qd(22), node);
        WriteMemoryBank((ushort)ConstantResolver.qd(22), (byte)ConstantResolver.qd(26), values, node);
        LockMemoryBank((ushort)ConstantResolver.qd(22), node);
    }

    protected void AddFastFadeRow(CommunicationMessage message)
    {
        // Only a first byte equal to 1 gives true; 0, 2 or any other value gives false. The second
        // byte goes into the int column.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(message.Data[0] == 1, message.Data[1]);
    }

    #endregion
}
