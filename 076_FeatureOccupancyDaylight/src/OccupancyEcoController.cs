/*
 * Reads and writes two one-byte settings, occupancy mode and eco level, kept in memory bank 0xFB00
 * of a network node. The constructor registers one single-column byte table per setting in
 * FeatureData. Each Schedule method clears the matching table and queues a read or write action
 * through the base class. Read replies arrive at HandleReadReply, which picks a table by the
 * reply's address and appends the returned byte as a row. Writes unlock the bank, write one byte,
 * then lock it again.
 */
using CommLayer;
using CommLayerInterface;
using Utility;
using System.Data;
using NetworkLayout;

internal class OccupancyEcoController : OccupancyConfigurator
{
    internal OccupancyEcoController(ICommunicationManager commManager) : base(commManager)
    {
        // The table, its only column and the FeatureData key all use the same feature name, which
        // is how the Schedule methods and HandleReadReply find the table.
        DataTable occupancyMode = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        occupancyMode.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));

        DataTable ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));

        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyMode);
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevel);
    }

    internal void ScheduleOccupancyRead(NetworkNode node)
    {
        // Clearing first drops any earlier value, so the table stays empty until HandleReadReply
        // adds the row from this read.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadOccupancyMode(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
    }
    internal void ScheduleEcoLevelRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadEcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
    }
    internal void ScheduleOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        // A write also empties the table, so a mode read earlier is dropped once a write is
        // scheduled.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => SetOccupancyMode(occupancyMode, node)
        , FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
    }
    internal void ScheduleEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => SetEcoLevel(ecoLevel, node)
        , FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
    }

    private void ReadOccupancyMode(NetworkNode node)
    {
        // Offset 0x1B in bank 0xFB00 holds the occupancy mode; HandleReadReply routes the reply by
        // this same offset, so both must change together.
        ReadMemoryBank(0xFB00, 0x1B, 1, HandleReadReply, node);
    }
    private void ReadEcoLevel(NetworkNode node)
    {
        // Offset 0x18 holds the eco level and must match the 0x18 branch in HandleReadReply.
        ReadMemoryBank(0xFB00, 0x18, 1, HandleReadReply, node);
    }
    private void SetOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The bank is unlocked just before the one-byte write and locked right after it, and
        // SetEcoLevel uses the same order.
        UnlockMemoryBank(0xFB00, node);
        WriteMemoryBank(0xFB00, 0x1B, new byte[1] { occupancyMode }, node);
        LockMemoryBank(0xFB00, node);
    }
    private void SetEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank(0xFB00, node);
        WriteMemoryBank(0xFB00, 0x18, new byte[1] { ecoLevel }, node);
        LockMemoryBank(0xFB00, node);
    }
    private void HandleReadReply(CommunicationMessage message)
    {
        // Replies are told apart only by offset. Offset 0x1B adds a row to the occupancy-mode
        // table, offset 0x18 adds one to the eco-level table, and any other address is ignored.
        // Only the first data byte is kept, which matches the one-byte read length.
        byte address = message.Addr;
        if (address == 0x1B)
        {
            DataRowCollection data = FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows;
            data.Add(message.Data[0]);
            return;
        }
        if (message.Addr == 0x18)
        {
            DataRowCollection data = FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows;
            data.Add(message.Data[0]);
        }
    }
}
