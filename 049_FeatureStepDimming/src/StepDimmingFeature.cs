/*
 * Reads and writes a step-dimming feature's enable flag and its four dim-level settings in one
 * node memory bank, using the base class's bank operations. Reads pass a callback that appends the
 * decoded reply as new rows in the FeatureData tables. Writes unlock the bank, write the bytes,
 * then lock it again.
 */
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using NetworkLayout;


class StepDimmingFeature : StepDimmingScript
{ 
     
    public StepDimmingFeature(CommLayer.ICommunicationManager commManager):base(commManager)
    {

    }

    /// <summary>
    /// Reports the single bank that every read and write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)RowIndex.lq(4) };
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)RowIndex.lq(4), (byte)RowIndex.lq(3), (byte)RowIndex.lq(1), (CommunicationMessage message) =>
        {
            // The first reply byte becomes a bool by comparison, and it is appended as a new row,
            // so earlier rows stay.
            FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(message.Data[RowIndex.lq(0)] >= RowIndex.lq(1));
            
        }, node);
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        var temp = enabled ? (byte)RowIndex.lq(1) : (byte)RowIndex.lq(0);
        // Unlocking comes before the write and locking after it, so the bank ends up locked again.
        UnlockMemoryBank((ushort)RowIndex.lq(4), node);
        WriteMemoryBank((ushort)RowIndex.lq(4), (byte)RowIndex.lq(3), new byte[] { temp }, node);
        LockMemoryBank((ushort)RowIndex.lq(4), node);
    }

    protected override void ReadValues(NetworkNode node)
    {
        ReadMemoryBank((ushort)RowIndex.lq(4), (byte)RowIndex.lq(5), (byte)RowIndex.lq(3), 
            (CommunicationMessage message) => StoreValues(message), node);
    }

    /// <summary>
    /// If any of the four keys is missing from values, the dictionary indexer throws
    /// KeyNotFoundException before anything is written.
    /// </summary>
    protected override void WriteValues(Dictionary<string,byte> values, NetworkNode node)
    {
        // The buffer uses the same positions that StoreValues reads, so the write layout matches
        // the read layout field for field.
        var message = new byte[RowIndex.lq(3)];
        message[RowIndex.lq(0)] = values[FeatureSet.StepDimming.Mode];
        message[RowIndex.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
        message[RowIndex.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
        message[RowIndex.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

        UnlockMemoryBank((ushort)RowIndex.lq(4), node);
        WriteMemoryBank((ushort)RowIndex.lq(4), (byte)RowIndex.lq(5), message, node);

        LockMemoryBank((ushort)RowIndex.lq(4), node);
    }

    /// <summary>
    /// Appends one row to each of the four value tables, taking each byte from the position
    /// WriteValues fills for that key.
    /// </summary>
    private void StoreValues(CommunicationMessage message)
    {
        FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[RowIndex.lq(0)]);
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[RowIndex.lq(1)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[RowIndex.lq(2)]);
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[RowIndex.lq(6)]);
    }


}
