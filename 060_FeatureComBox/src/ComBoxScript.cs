/*
 * Keeps a table of ten integer columns in FeatureData under the FeatureSet.ComBox.Values key and
 * queues read or write work on it for a network node. Subclasses supply ProcessNode,
 * ProcessNodeValues and HandleMessage. On the read path the table is cleared and ProcessNode is
 * queued, and rows can be put back through AddValueRow. On the write path ProcessNodeValues is
 * queued with values from the caller, and both paths pass the same table key with a read or write
 * status.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class ComBoxScript : FeatureScript
{
    protected abstract void ProcessNode(NetworkNode node);

    protected abstract void ProcessNodeValues(int[] values, NetworkNode node);

    protected abstract void HandleMessage(CommunicationMessage message);

    protected ComBoxScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is named with the same key it is stored under in FeatureData below.
        DataTable table = new DataTable(FeatureSet.ComBox.Values);

        // The order of these columns is the order AddValueRow fills positions 0 to 9, so any
        // change here must be matched there.
        table.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.IntelligentLuminaire, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(int));
        table.Columns.Add(FeatureSet.ComBox.Switching, typeof(int));

        FeatureData.Add(FeatureSet.ComBox.Values, table);
    }


    internal void QueueNodeUpdate(NetworkNode node)
    {
        // The table is emptied when the update is queued, not when ProcessNode later runs.
        FeatureData[FeatureSet.ComBox.Values].Clear();
        QueueAction(() => ProcessNode(node), FeatureSet.ComBox.Values, ReadWriteStatus.Read, node);
    }



#pragma warning disable CC0091
    internal void QueueNodeValuesUpdate(int[] values, NetworkNode node)
    {
        QueueAction(() => ProcessNodeValues(values, node), FeatureSet.ComBox.Values, ReadWriteStatus.Write, node);
    }

    protected void AddValueRow(int[] values)
    {
        var sl = FeatureData[FeatureSet.ComBox.Values].Rows;
        // Values must hold at least ten entries or indexing throws IndexOutOfRangeException;
        // entries past index 9 are ignored.
        sl.Add(new object[10] { values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8], values[9] });
    }
#pragma warning restore
}
