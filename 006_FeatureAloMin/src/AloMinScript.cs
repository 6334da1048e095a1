/*
 * Holds received AloMin values in a one-column Int32 table and queues read and write actions per
 * network node. The actual device exchange is left to subclasses through the abstract ReadNode,
 * ProcessNodeValue and OnMessageReceived.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class AloMinScript : FeatureScript
{
    protected AloMinScript(ICommunicationManager commManager) : base(commManager)
    {
        DataTable aloMinTable = new DataTable(FeatureSet.AloMin.FeatureId);
        aloMinTable.Columns.Add(FeatureSet.AloMin.AloMinValue, typeof(Int32));
        FeatureData.Add(FeatureSet.AloMin.AloMinValue, aloMinTable);
    }

    protected abstract void ReadNode(NetworkNode node);
    protected abstract void OnMessageReceived(CommunicationMessage message);
    protected abstract void ProcessNodeValue(Int32 value, NetworkNode node);

    internal void QueueNodeAction(NetworkNode node)
    {
        // Rows from an earlier request are cleared first, so only values added through AddValueRow
        // for this read remain.
        FeatureData[FeatureSet.AloMin.AloMinValue].Clear();
        QueueAction(() => ReadNode(node), FeatureSet.AloMin.AloMinValue, ReadWriteStatus.ReadAck, node);
    }

    internal void QueueNodeValueAction(Int32 value, NetworkNode node)
    {
        // Only 0 to 40 inclusive is accepted: -1 and 41 throw here, before the table is cleared or
        // anything is queued.
        if (value < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "value", "Minimum value"));
        }

        if (value > 40)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "value", "Maximum value"));
        }

        FeatureData[FeatureSet.AloMin.AloMinValue].Clear();
        QueueAction(() => ProcessNodeValue(value, node), FeatureSet.AloMin.AloMinValue, ReadWriteStatus.ClearWriteAck, node);
    }


    /// <summary>
    /// Subclasses append each value they obtain to the table that the queue methods cleared.
    /// </summary>
    protected void AddValueRow(Int32 value)
    {
        FeatureData[FeatureSet.AloMin.AloMinValue].Rows.Add(value);
    }
}
