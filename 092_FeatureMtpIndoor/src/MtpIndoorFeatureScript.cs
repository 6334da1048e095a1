using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Communicate with devices to update the feature
/// </summary>
internal abstract class MtpIndoorFeatureScript : FeatureScript
{
    /// <summary>
    /// Executes the read command for the temperature values on the node.
    /// </summary>
    /// <param name="node">The network node the feature is on.</param>
    protected abstract void ApplyNodeDefaults(NetworkNode node);

    /// <summary>
    /// Executes the read command for the dim level on the node.
    /// </summary>
    /// <param name="node">The network node the feature is on.</param>
    protected abstract void ClearNodeValues(NetworkNode node);

    /// <summary>
    /// Executes the write command for the dim start, dim stop and switch off values.
    /// </summary>
    protected abstract void SetDimRangeWithSwitch(int dimStart, int dimStop, int switchOff, NetworkNode node);

    /// <summary>
    /// Executes the write command for the dim start and dim stop values.
    /// </summary>
    protected abstract void SetDimRange(int dimStart, int dimStop, NetworkNode node);

    /// <summary>
    /// Executes the write command for the dim level.
    /// </summary>
    protected abstract void SetDimLevel(int dimLevel, NetworkNode node);

    /// <summary>
    /// Handles a message received by the communication manager.
    /// </summary>
    /// <param name="message">The message that is received by the communcation manager</param>
    protected abstract void ProcessMessage(CommunicationMessage message);

    /// <summary>
    /// Handles a status message received by the communication manager.
    /// </summary>
    /// <param name="message">The message that is received by the communcation manager</param>
    protected abstract void ProcessStatusMessage(CommunicationMessage message);

    /// <summary>
    /// Listen to new messages from the integrated module
    /// </summary>
    /// <param name="manager"></param>
    protected MtpIndoorFeatureScript(ICommunicationManager manager)
        : base(manager)
    {
        // Create the tables to store the information
        var tableInfo = new DataTable(FeatureSet.MtpIndoor.FeatureId);

        // Variables used to store values out of the value table
        tableInfo.Columns.Add(ResourceStrings.LookupString(32776), typeof(int));
        // Column order is positional: QueueTempValues adds its three values to these columns in
        // order, so dim start, dim stop and switch off must stay in this sequence.
        tableInfo.Columns.Add(ResourceStrings.LookupString(32999), typeof(int));
        tableInfo.Columns.Add(ResourceStrings.LookupString(32790), typeof(int));

        // Add the table to the collection
        FeatureData.Add(FeatureSet.MtpIndoor.TempValues, tableInfo);

        // Both tables share the feature id as their table name and are kept apart only by the
        // FeatureData key they are stored under.
        var tableDim = new DataTable(FeatureSet.MtpIndoor.FeatureId);

        // Add the columns
        tableDim.Columns.Add(ResourceStrings.LookupString(32799), typeof(int));

        // Add it to the collection
        FeatureData.Add(FeatureSet.MtpIndoor.DimLevel, tableDim);
    }

    #region Board Communication (RW/R)

    // Reading

    /// <summary>
    /// Read the temperature values
    /// </summary>
    /// <param name="node">The network node the feature is on.</param>
    internal void ApplyNodeSchedule(NetworkNode node)
    {
        // Clear the table to now insert all the queried values
        FeatureData[FeatureSet.MtpIndoor.TempValues].Clear();

        // Queue a command to read the temperature values
        QueueAction(() => ApplyNodeDefaults(node), FeatureSet.MtpIndoor.TempValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Read the dim level
    /// </summary>
    /// <param name="node">The network node the feature is on.</param>
    internal void ReadDimLevel(NetworkNode node)
    {
        // Clear the table to now insert all the queried values
        FeatureData[FeatureSet.MtpIndoor.DimLevel].Clear();

        // Queue a command to read the dim level.
        QueueAction(() => ClearNodeValues(node), FeatureSet.MtpIndoor.DimLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Write all the settings to the device
    /// </summary>
    /// <param name="dimStart">The value when the dimming should be started</param>
    /// <param name="dimStop">The value when the dimming should be stopped</param>
    /// <param name="switchOff">The value when the device should switch off completly</param>
    /// <param name="node">The network node the feature is on.</param>
    internal void ApplyScheduleWithSwitch(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        // Each limit is checked on its own against the same upper bound; nothing here requires dim
        // start, dim stop and switch off to be ordered relative to each other, and 0 and the bound
        // itself are accepted.
        if (dimStart > ConstantTable.FromCode(12) || dimStart < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32771), ResourceStrings.LookupString(32826)));

        // The messages passed to ArgumentException differ between this method and
        // ApplyScheduleRange, so the two-value and three-value writes report their errors with
        // their own strings.
        if (dimStop > ConstantTable.FromCode(12) || dimStop < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32812), ResourceStrings.LookupString(32826)));

        // Validation happens before the table is cleared, so a rejected value throws without
        // touching the stored rows or queueing anything.
        if (switchOff > ConstantTable.FromCode(12) || switchOff < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32804), ResourceStrings.LookupString(32826)));

        // Clear the table to now insert all the read in values
        FeatureData[FeatureSet.MtpIndoor.TempValues].Clear();

        // Write the values
        QueueAction(() => SetDimRangeWithSwitch(dimStart, dimStop, switchOff, node), FeatureSet.MtpIndoor.TempValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Write all the settings to the device
    /// </summary>
    /// <param name="dimStart">The value when the dimming should be started</param>
    /// <param name="dimStop">The value when the dimming should be stopped</param>
    /// <param name="node">The network node the feature is on.</param>
    internal void ApplyScheduleRange(int dimStart, int dimStop, NetworkNode node)
    {
        // Same inclusive range as the three-value write: a value equal to the upper bound passes
        // and a negative value throws.
        if (dimStart > ConstantTable.FromCode(12) || dimStart < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32862), ResourceStrings.LookupString(32849)));

        // Only the two dim values are written here; the switch-off column is left to whatever the
        // device reports back into the cleared table.
        if (dimStop > ConstantTable.FromCode(12) || dimStop < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32843), ResourceStrings.LookupString(32849)));

        // Clear the table to now insert all the read in values
        FeatureData[FeatureSet.MtpIndoor.TempValues].Clear();

        // Write the values
        QueueAction(() => SetDimRange(dimStart, dimStop, node), FeatureSet.MtpIndoor.TempValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Write the dim level to the device
    /// </summary>
    /// <param name="dimLevel">The Dim level that has been choosen</param>
    /// <param name="node">The network node the feature is on.</param>
    internal void ApplyDimLevel(int dimLevel, NetworkNode node)
    {
        // The dim level uses its own upper bound, separate from the one used for the temperature
        // values.
        if (dimLevel > ConstantTable.FromCode(13) || dimLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.LookupString(32835), ResourceStrings.LookupString(32890)));

        // Clear the table to now insert all the read in values
        FeatureData[FeatureSet.MtpIndoor.DimLevel].Clear();

        // Write the dim level
        QueueAction(() => SetDimLevel(dimLevel, node), FeatureSet.MtpIndoor.DimLevel, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Adding to the data tables

    /// <summary>
    /// Add the temperature values to the table.
    /// </summary>
    /// <param name="dimStart">The value when the dimming should be started</param>
    /// <param name="dimstop">The value when the dimming should be stopped</param>
    /// <param name="switchOff">The value when the device should switch off</param>
    protected void QueueTempValues(int dimStart, int dimstop, int switchOff)
    {
        // Get the table and add the row to it
        var table = FeatureData[FeatureSet.MtpIndoor.TempValues].Rows;

        // Add the row
        table.Add(dimStart, dimstop, switchOff);
    }

    /// <summary>
    /// Adds one row to the dim level table; the value goes into its single int column, so callers
    /// pass exactly one value per row.
    /// </summary>
    protected void QueueDimLevel(int dimLevel)
    {
        // Get the table and add the row to it
        var table = FeatureData[FeatureSet.MtpIndoor.DimLevel].Rows;

        // Add the row
        table.Add(dimLevel);
    }

    #endregion
}
