/*
 * Defines, per node, two identically shaped settings tables, one per channel, and routes reads and
 * writes of them through the base class's action queue. The constructor builds both tables and
 * registers each in FeatureData under the same key used as its table name. Each Request method
 * first empties its table and then queues the matching abstract read, and each Send method queues
 * the matching abstract write with the caller's byte array. The transfer itself is left to
 * subclasses, which implement the four abstract members.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

/// <summary>
/// Subclasses provide the per-channel transfer; this base class owns the table layout and the
/// queueing, so a derived class cannot change which key or status a request is queued under.
/// </summary>
internal abstract class DaliChannelTableScript : FeatureScript
{
    /// <summary>
    /// Invoked only from the queued lambda in RequestChannelOne, never directly here; an
    /// implementation is expected to fill the ChannelOneSettings table, which was emptied just
    /// before queueing.
    /// </summary>
    protected abstract void ReadChannelOne(NetworkNode node);
    protected abstract void ReadChannelTwo(NetworkNode node);
    /// <summary>
    /// The array arrives exactly as passed to SendChannelOne; nothing here checks its length or
    /// order against the table's columns.
    /// </summary>
    protected abstract void WriteChannelOne(byte[] values, NetworkNode node);
    protected abstract void WriteChannelTwo(byte[] values, NetworkNode node);

    /// <summary>
    /// Both tables must exist before any Request method runs, because those methods index
    /// FeatureData by key and assume the entry is present.
    /// </summary>
    protected DaliChannelTableScript(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // -----------------------------------------------
        // Create DataTables Columns and Add to FeatureData
        // -----------------------------------------------
        #region DataTable
        
        #region ChannelOneSettingsDataTable

        DataTable ChannelOneSettingsDataTable;


        // Channel 1
        ChannelOneSettingsDataTable = new System.Data.DataTable(FeatureSet.Dali102DC.ChannelOneSettings);
        // Byte columns hold 0 to 255, so a value outside that range cannot be stored in these
        // cells.
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_1, typeof(Byte)); 
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_1, typeof(Byte)); 
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_1, typeof(Byte)); 
        // The only non-byte setting: a 16-bit unsigned column, so it holds values from 0 to 65535.
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_1, typeof(UInt16));

        // Scenes
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_1, typeof(Byte));
        // Sixteen scene columns, Scene0 through Scene15, follow the eleven settings columns,
        // giving 27 columns in this table.
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_1, typeof(Byte));
        ChannelOneSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_1, typeof(Byte));

        // The key equals the table's own name, so FeatureData[ChannelOneSettings] and the table's
        // TableName always agree; adding a second entry under the same key would fail if
        // FeatureData rejects duplicates.
        this.FeatureData.Add(FeatureSet.Dali102DC.ChannelOneSettings, ChannelOneSettingsDataTable);

        #endregion

        #region ChannelTwoSettingsDataTable

        DataTable ChannelTwoSettingsDataTable;


        // Channel 2
        ChannelTwoSettingsDataTable = new System.Data.DataTable(FeatureSet.Dali102DC.ChannelTwoSettings);
        // Mirrors channel one column for column, differing only in the _2 suffix on each column
        // name constant.
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.MinLevel_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.MaxLevel_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.FadeRate_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.FadeTime_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.ShortAddress_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.OperatingMode_2, typeof(Byte));
        // As on channel one, group membership is stored as a single 16-bit value rather than as
        // separate byte columns.
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.GearGroups_2, typeof(UInt16));

        // Scenes
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene0_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene1_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene2_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene3_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene4_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene5_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene6_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene7_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene8_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene9_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene10_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene11_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene12_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene13_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene14_2, typeof(Byte));
        ChannelTwoSettingsDataTable.Columns.Add(FeatureSet.Dali102DC.Scene15_2, typeof(Byte));

        
        // Registered under its own key, so the two channels' data never share a table.
        this.FeatureData.Add(FeatureSet.Dali102DC.ChannelTwoSettings, ChannelTwoSettingsDataTable);

        #endregion

        #endregion

        
    }
    /// <summary>
    /// Emptying the table before queueing means callers see no stale rows from an earlier read
    /// while the new one is pending.
    /// </summary>
    public void RequestChannelOne(NetworkNode node)
    {
        // DataTable.Clear removes rows but keeps the columns added in the constructor, so the
        // layout survives repeated requests.
        this.FeatureData[FeatureSet.Dali102DC.ChannelOneSettings].Clear();
        // The read is deferred: the lambda captures node and is handed to the queue along with the
        // table key and a Read status, so ReadChannelOne runs when the queue executes it, not
        // during this call.
        this.QueueAction(() => ReadChannelOne(node), FeatureSet.Dali102DC.ChannelOneSettings, (ReadWriteStatus)StandardParameter.MessageStatus.Read, node);
    }

    /// <summary>
    /// Same sequence as RequestChannelOne, applied to the channel two table and ReadChannelTwo.
    /// </summary>
    public void RequestChannelTwo(NetworkNode node)
    {
        this.FeatureData[FeatureSet.Dali102DC.ChannelTwoSettings].Clear();
        this.QueueAction(() => ReadChannelTwo(node), FeatureSet.Dali102DC.ChannelTwoSettings, (ReadWriteStatus)StandardParameter.MessageStatus.Read, node);
    }

    
    /// <summary>
    /// Unlike the Request methods, nothing is cleared here; the table keeps whatever rows it
    /// already holds while the write is queued.
    /// </summary>
    internal void SendChannelOne(byte[] values, NetworkNode node)
    {
        // The lambda captures the caller's array reference, not a copy, and pairs it with a Write
        // status and the channel one key.
        this.QueueAction(() => WriteChannelOne(values, node), FeatureSet.Dali102DC.ChannelOneSettings, (ReadWriteStatus)StandardParameter.MessageStatus.Write, node);
    }

    /// <summary>
    /// Queues WriteChannelTwo the same way, tagged with the channel two key and a Write status.
    /// </summary>
    internal void SendChannelTwo(byte[] values, NetworkNode node)
    {
        this.QueueAction(() => WriteChannelTwo(values, node), FeatureSet.Dali102DC.ChannelTwoSettings, (ReadWriteStatus) StandardParameter.MessageStatus.Write, node);
    }
}
