/*
 * Schedules reads and writes of a dual-channel dimmer's settings and stores the values that come
 * back. Most Update methods first empty the cached DataTable for their feature. They then hand
 * QueueAction a lambda that calls the matching abstract Apply method, tagged with the feature key,
 * a Reading or Writing status and the node. The Add helpers append rows to those same tables, so a
 * cleared table stays empty until results are added.
 */
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using System.Data;
using FeatureGenerics;
using FeatureDynadimmerDualChannel;

partial class DynadimmerDualChannelScript
{
    /// <summary>
    /// The table is emptied at call time, before the queued read runs. The lambda captures node and
    /// maxNumberOfScenes, so the read uses the values passed here.
    /// </summary>
    public void UpdateChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Clear();
        QueueAction(() => ApplyChannelOne(node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Reading, node);
    }
    public void UpdateChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Clear();
        QueueAction(() => ApplyChannelTwo(node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Reading, node);
    }
    public void UpdateMinDimLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.MinDimLevel].Clear();
        QueueAction(() => ApplyMinDimLevel(node), FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Reading, node);
    }
    public void UpdateMidnightLine(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Clear();
        QueueAction(() => ApplyMidnightLine(node), FeatureSet.DynadimmerDualChannel.MidnightLine, ReadWriteStatus.Reading, node);
    }
    public void UpdateTimeBased(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        QueueAction(() => ApplyTimeBased(node), FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Reading, node);
    }
    /// <summary>
    /// Unlike the other writers, this clears no table and sends the level as a one-byte payload
    /// under DIRECT_ARC_POWER_CONTROL. Any value from 0 to 255 goes out with no range check.
    /// </summary>
    public void UpdateLightLevel(byte lightLevel, NetworkNode node)
    {
        QueueAction(() => WriteCommand(DIRECT_ARC_POWER_CONTROL, new byte[] { lightLevel }, node), FeatureSet.DynadimmerDualChannel.LightLevel, ReadWriteStatus.Writing, node);
    }
    public virtual void UpdateTimeBasedMode(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Rows.Clear();
        QueueAction(() => ApplyTimeBasedMode(timeBased, node), FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Writing, node);
    }
    public void UpdateMidnightLineValue(int midnightLine, NetworkNode node)
    {
        // The cached rows are cleared before validation, so a rejected value still leaves the
        // table empty.
        FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Rows.Clear();
        // Both bounds are string resources parsed on every call and both are inclusive. A value
        // equal to the minimum or maximum passes; only values strictly outside throw
        // ArgumentException, and in that case nothing is queued.
        if (midnightLine > Int32.Parse(FeatureGenericStrings.MaxMidnightLine))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.MidnightLine, FeatureGenericStrings.MinMidnightLine));
        }
        if (midnightLine < Int32.Parse(FeatureGenericStrings.MinMidnightLine))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.MidnightLine, FeatureGenericStrings.MinMidnightLine));
        }
        QueueAction(() => ApplyMidnightLineValue(midnightLine, node), FeatureSet.DynadimmerDualChannel.MidnightLine, ReadWriteStatus.Writing, node);
    }
    /// <summary>
    /// Appends without clearing, so calling this twice with the same list duplicates the rows. One
    /// configurationValid flag is stamped on every row from this call, and an empty list adds
    /// nothing. Values go in the constructor's column order: dim level, fade, hour, minute, valid.
    /// </summary>
    public void AddChannelOneRows(List<DynadimmerDualChannelScriptScene> scenes, bool configurationValid)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenes)
        {
            DataRowCollection rows = FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows;
            rows.Add(
            scene.DimLevel,
            scene.Fade,
            scene.Hour,
            scene.Minute,
            configurationValid);
        }
    }
    /// <summary>
    /// Same as AddChannelOneRows, but fills the channel two table, which has the identical
    /// five-column layout.
    /// </summary>
    public void AddChannelTwoRows(List<DynadimmerDualChannelScriptScene> scenes, bool configurationValid)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenes)
        {
            DataRowCollection rows = FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows;
            rows.Add(
            scene.DimLevel,
            scene.Fade,
            scene.Hour,
            scene.Minute,
            configurationValid);
        }
    }
    /// <summary>
    /// Each single-value helper appends one row. Because the matching Update method clears the
    /// table first, a read that adds once leaves exactly one row.
    /// </summary>
    protected void AddMinDimLevelRow(int minDimLevel)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.MinDimLevel].Rows.Add(
            minDimLevel);
    }
    protected void AddMidnightLineRow(int midnightLine)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Rows.Add(
            midnightLine);
    }
    protected void AddTimeBasedRow(bool timeBased)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Rows.Add(
            timeBased);
    }
    /// <summary>
    /// None of the Update methods here clears the count tables, so each call appends another row
    /// rather than replacing the earlier one.
    /// </summary>
    protected void AddChannelOneCountRow(int numberOfScenes)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes].Rows.Add(
            numberOfScenes);
    }
    protected void AddChannelTwoCountRow(int numberofscenesTwo)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes].Rows.Add(
            numberofscenesTwo);
    }
}
