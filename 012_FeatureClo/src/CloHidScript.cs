using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

/// <summary>
/// Each node operation is queued here and run when this feature controls the communication layer.
/// Results land in the per-key tables created by the constructor.
/// </summary>
internal abstract class CloHidScript : FeatureScript
{
    protected abstract void ReadEnabledFromNode(NetworkNode node);
    protected abstract void SendMessage(CommunicationMessage message);
    protected abstract void WriteEnabledToNode(bool enabled, NetworkNode node);
    protected abstract void WriteResetToNode(bool reset, NetworkNode node);

    protected CloHidScript(ICommunicationManager commManager) : base(commManager)
    {
        // Each table and its one column share the key name, which is how readers index
        // Rows[0][key].
        var enabledTable = new DataTable(FeatureSet.CloHid.Enabled);
        var resetEnabledTable = new DataTable(FeatureSet.CloHid.ResetEnabled);

        enabledTable.Columns.Add(FeatureSet.CloHid.Enabled, typeof(bool));
        resetEnabledTable.Columns.Add(FeatureSet.CloHid.ResetEnabled, typeof(bool));

        FeatureData.Add(FeatureSet.CloHid.Enabled, enabledTable);
        FeatureData.Add(FeatureSet.CloHid.ResetEnabled, resetEnabledTable);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Old results are cleared before queueing, so rows present afterwards come only from this
        // request.
        FeatureData[FeatureSet.CloHid.Enabled].Clear();

        // Queue an action to do at the right time when it's this features turn to 
        // take control over the communication layer.
        QueueAction(() => ReadEnabledFromNode(node), FeatureSet.CloHid.Enabled, ReadWriteStatus.Readable, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.CloHid.Enabled].Clear();

        // Queue an action to do at the right time when it's this features turn to 
        // take control over the communication layer.
        QueueAction(() => WriteEnabledToNode(enabled, node), FeatureSet.CloHid.Enabled, ReadWriteStatus.Writeable, node);
    }

    internal void QueueResetWrite(bool reset, NetworkNode node)
    {
        FeatureData[FeatureSet.CloHid.ResetEnabled].Clear();

        // Queue an action to do at the right time when it's this features turn to 
        // take control over the communication layer.
        QueueAction(() => WriteResetToNode(reset, node), FeatureSet.CloHid.ResetEnabled, ReadWriteStatus.Writeable, node);
    }

    /// <summary>
    /// Results arrive as rows appended to the Enabled table. Readers take only the first row.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        var rows = FeatureData[FeatureSet.CloHid.Enabled].Rows;
        rows.Add(enabled);
    }
}
