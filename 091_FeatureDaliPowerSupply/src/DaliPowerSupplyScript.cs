/*
 * Abstract device script for the enabled flag. It registers a bool table under the Enabled name,
 * queues read and write actions that subclasses implement, and lets subclasses publish a result
 * row. Each queue call empties the table after queueing, so a subclass must call AddEnabledRow
 * before a reader can find Rows[0].
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class DaliPowerSupplyScript : FeatureScript
{
    protected abstract void OnReadNode(NetworkNode node);
    protected abstract void SendMessage(CommunicationMessage message);
    protected abstract void OnWriteEnabled(bool enabled, NetworkNode node);

    protected DaliPowerSupplyScript(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable enabledData = new DataTable(FeatureSet.DaliPowerSupply.Enabled);
        enabledData.Columns.Add(FeatureSet.DaliPowerSupply.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.DaliPowerSupply.Enabled, enabledData);
    }

    internal void QueueReadEnabled(NetworkNode node)
    {
        QueueAction(() => OnReadNode(node), FeatureSet.DaliPowerSupply.Enabled, ReadWriteStatus.Pending, node);

        // Drops rows left from an earlier transfer.
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Clear();
    }

    internal void QueueWriteEnabled(bool enabled, NetworkNode node)
    {
        QueueAction(() => OnWriteEnabled(enabled, node), FeatureSet.DaliPowerSupply.Enabled, ReadWriteStatus.Write, node);

        // Writes clear stale rows too, so only values added afterwards are reported.
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Clear();
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Rows.Add(enabled);
    }
}
