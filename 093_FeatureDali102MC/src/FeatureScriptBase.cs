/*
 * Builds four per-channel settings tables and routes reads and writes of them through the base
 * class's action queue. The constructor creates one DataTable per channel, each with the same 27
 * columns, and adds it to FeatureData under that channel's settings key. Each Read method empties
 * its channel's table and then queues the matching abstract OnRead hook, which a subclass
 * implements to fill the table for the given node. Each Write method queues the matching OnWrite
 * hook with the caller's byte array and leaves the tables untouched. The eight hooks are invoked
 * only through these queued actions, never directly by this class.
 */
using System.Data;
using FeatureGenerics.Scripts;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

/// <summary>
/// Abstract so that the node-specific work lives only in the eight hooks. Callers go through the
/// Read and Write entry points, which wrap each hook in a queued action that carries a table key, a
/// status and the node.
/// </summary>
internal abstract class FeatureScriptBase : FeatureScript
{
    /// <summary>
    /// A read hook runs from the queued action, after its channel's table has been emptied of rows.
    /// Any rows it adds are therefore the only rows in the table after the read, unless other code
    /// adds rows in between.
    /// </summary>
    protected abstract void OnReadChannelOne(NetworkNode node);

    protected abstract void OnReadChannelTwo(NetworkNode node);

    protected abstract void OnReadChannelThree(NetworkNode node);

    protected abstract void OnReadChannelFour(NetworkNode node);

    /// <summary>
    /// A write hook receives the same array instance the caller passed. Because the call is queued,
    /// any change the caller makes to that array before the hook runs is visible to the hook. This
    /// class checks neither the array's length nor its contents.
    /// </summary>
    protected abstract void OnWriteChannelOne(byte[] values, NetworkNode node);

    protected abstract void OnWriteChannelTwo(byte[] values, NetworkNode node);

    protected abstract void OnWriteChannelThree(byte[] values, NetworkNode node);

    protected abstract void OnWriteChannelFour(byte[] values, NetworkNode node);

    /// <summary>
    /// The base constructor runs first, so FeatureData, which comes from the base, is ready for the
    /// Add calls below. The four table blocks differ only in the channel suffix of their key and
    /// column names.
    /// </summary>
    protected FeatureScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        // The same constant serves as the table's name and as its FeatureData key, so a table
        // fetched by key reports that key as its TableName.
        DataTable channelOneTable = new DataTable(FeatureSet.Dali102MC.ChannelOneSettings_MC);
        // Columns are typed, so assigning a value that cannot convert to byte, such as 300, makes
        // ADO.NET throw instead of truncating. Columns.Add also throws if two constants give the
        // same name within one table.
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_1, typeof(byte));
        // This is the only column that is not a byte. A ushort holds 0 to 65535, so a value such
        // as 0x0103 fits here but would not fit in any of the byte columns.
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_1, typeof(ushort));
        // Sixteen scene columns follow the eleven settings columns, giving 27 columns in all.
        // Column order follows these Add calls, so index-based access finds scene n at position 11
        // + n; for example, Scene15 is at position 26.
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_1, typeof(byte));
        channelOneTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_1, typeof(byte));
        // The table is registered with no rows. Rows appear only when a read hook adds them.
        FeatureData.Add(FeatureSet.Dali102MC.ChannelOneSettings_MC, channelOneTable);

        // Same 27-column layout and order as channel one, with the channel-two suffix on every
        // name.
        DataTable channelTwoTable = new DataTable(FeatureSet.Dali102MC.ChannelTwoSettings_MC);
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_2, typeof(ushort));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_2, typeof(byte));
        channelTwoTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_2, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102MC.ChannelTwoSettings_MC, channelTwoTable);

        // Same layout again, for channel three.
        DataTable channelThreeTable = new DataTable(FeatureSet.Dali102MC.ChannelThreeSettings_MC);
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_3, typeof(ushort));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_3, typeof(byte));
        channelThreeTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_3, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102MC.ChannelThreeSettings_MC, channelThreeTable);

        // Same layout again, for channel four.
        DataTable channelFourTable = new DataTable(FeatureSet.Dali102MC.ChannelFourSettings_MC);
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.PowerOnLevel_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.SystemFailureLevel_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.MinLevel_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.MaxLevel_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.FadeRate_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.FadeTime_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeBase_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.ExtendedFadeTimeMultiplier_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.ShortAddress_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.OperatingMode_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.GearGroups_MC_4, typeof(ushort));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene0_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene1_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene2_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene3_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene4_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene5_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene6_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene7_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene8_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene9_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene10_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene11_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene12_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene13_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene14_MC_4, typeof(byte));
        channelFourTable.Columns.Add(FeatureSet.Dali102MC.Scene15_MC_4, typeof(byte));
        FeatureData.Add(FeatureSet.Dali102MC.ChannelFourSettings_MC, channelFourTable);
    }

    /// <summary>
    /// Reads are public. The clear and the queue call both run before this method returns, so the
    /// table is already empty when it returns, whether or not the queued action has run yet.
    /// </summary>
    public void ReadChannelOne(NetworkNode node)
    {
        // Clear removes rows but keeps the 27 columns, so the hook can add rows without rebuilding
        // the schema. Without this step, a second read would leave the earlier read's rows next to
        // the new ones, unless the hook cleared them itself.
        base.FeatureData[FeatureSet.Dali102MC.ChannelOneSettings_MC].Clear();
        // The lambda captures node, so the hook gets the same node passed here. The table key,
        // Read status and node are passed to QueueAction along with the action.
        base.QueueAction(() => OnReadChannelOne(node), FeatureSet.Dali102MC.ChannelOneSettings_MC, ReadWriteStatus.Read, node);
    }

    public void ReadChannelTwo(NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dali102MC.ChannelTwoSettings_MC].Clear();
        base.QueueAction(() => OnReadChannelTwo(node), FeatureSet.Dali102MC.ChannelTwoSettings_MC, ReadWriteStatus.Read, node);
    }

    public void ReadChannelThree(NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dali102MC.ChannelThreeSettings_MC].Clear();
        base.QueueAction(() => OnReadChannelThree(node), FeatureSet.Dali102MC.ChannelThreeSettings_MC, ReadWriteStatus.Read, node);
    }

    public void ReadChannelFour(NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dali102MC.ChannelFourSettings_MC].Clear();
        base.QueueAction(() => OnReadChannelFour(node), FeatureSet.Dali102MC.ChannelFourSettings_MC, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Writes are internal, unlike the public reads, so only code in the same assembly can queue
    /// them. No table is cleared, because the new values travel in the array rather than through
    /// FeatureData.
    /// </summary>
    internal void WriteChannelOne(byte[] values, NetworkNode node)
    {
        // Queued with Write status and the node. The hook receives values and node exactly as
        // given, and a null array is passed on without a check.
        base.QueueAction(() => OnWriteChannelOne(values, node), FeatureSet.Dali102MC.ChannelFourSettings_MC, ReadWriteStatus.Write, node);
    }

    internal void WriteChannelTwo(byte[] values, NetworkNode node)
    {
        base.QueueAction(() => OnWriteChannelTwo(values, node), FeatureSet.Dali102MC.ChannelOneSettings_MC, ReadWriteStatus.Write, node);
    }

    internal void WriteChannelThree(byte[] values, NetworkNode node)
    {
        base.QueueAction(() => OnWriteChannelThree(values, node), FeatureSet.Dali102MC.ChannelTwoSettings_MC, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Follows the same pattern as the other writes. The hook, and any traffic it causes for the
    /// node, runs only when the base invokes the queued action.
    /// </summary>
    internal void WriteChannelFour(byte[] values, NetworkNode node)
    {
        base.QueueAction(() => OnWriteChannelFour(values, node), FeatureSet.Dali102MC.ChannelThreeSettings_MC, ReadWriteStatus.Write, node);
    }
}
