/*
 * Base for scripts that read and write the ControlOutput byte on a network node. The constructor
 * registers a one-column byte table under ControlOutput in FeatureData. ReadNode and WriteNode
 * queue the subclass's OnReadNode or OnWriteNode through QueueAction, tagged Read or Write for
 * that node.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class CodedMainsReceiverScript : FeatureScript
{
    protected CodedMainsReceiverScript(ICommunicationManager commManager) : base(commManager)
    {
        var table = new DataTable(FeatureSet.CodedMainsReceiver.ControlOutput);

        FeatureData.Add(FeatureSet.CodedMainsReceiver.ControlOutput, table);
        table.Columns.Add(FeatureSet.CodedMainsReceiver.ControlOutput, typeof(byte));
    }

    protected abstract void OnReadNode(NetworkNode node);

    protected abstract void OnWriteNode(byte data, NetworkNode node);

    internal void ReadNode(NetworkNode node)
    {
        // Clearing before the read is queued means the table afterwards holds only the rows added
        // when that read completes.
        FeatureData[FeatureSet.CodedMainsReceiver.ControlOutput].Clear();
        QueueAction(() => OnReadNode(node), FeatureSet.CodedMainsReceiver.ControlOutput, ReadWriteStatus.Read, node);
    }

    internal void WriteNode(byte data, NetworkNode node)
    {
        QueueAction(() => OnWriteNode(data, node), FeatureSet.CodedMainsReceiver.ControlOutput, ReadWriteStatus.Write, node);
    }
}
