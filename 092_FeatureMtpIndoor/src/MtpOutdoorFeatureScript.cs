/*
 * Keeps an outdoor MTP feature's settings in three named data tables and turns read and write
 * calls into queued per-node actions. The constructor registers a values table, an enabled table
 * and a selected-resistance table in FeatureData under feature-set keys. Each Reset or Write
 * method first clears its table. It then passes a lambda to QueueAction with the same key, a Read
 * or Verify status and the node. Subclasses supply the abstract request and reply methods, and the
 * protected Add*Row helpers append results to the matching table.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using System;
using Utility;
using CommLayer;

internal abstract class MtpOutdoorFeatureScript : FeatureScript
{
    internal MtpOutdoorFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Column order here is the argument order AddValuesRow relies on: high-temperature
        // percentage, then dim start, then dim stop.
        System.Data.DataTable valuesTable = new System.Data.DataTable(Utility.FeatureSet.MtpOutdoor.Values);
        valuesTable.Columns.Add("Times on 44%", typeof(int));
        valuesTable.Columns.Add("Start Dim at", typeof(int));
        valuesTable.Columns.Add("Dim to 80%", typeof(int));
        System.Data.DataTable enabledTable = new System.Data.DataTable(Utility.FeatureSet.MtpOutdoor.Enabled);
        // The enabled and resistance tables each hold a single column named after the table key
        // itself.
        enabledTable.Columns.Add(Utility.FeatureSet.MtpOutdoor.Enabled, typeof(bool));
        System.Data.DataTable selectedResistanceTable = new System.Data.DataTable(Utility.FeatureSet.MtpOutdoor.SelectedResistance);
        selectedResistanceTable.Columns.Add(Utility.FeatureSet.MtpOutdoor.SelectedResistance, typeof(int));
        FeatureData.Add(Utility.FeatureSet.MtpOutdoor.Enabled, enabledTable);
        FeatureData.Add(Utility.FeatureSet.MtpOutdoor.SelectedResistance, selectedResistanceTable);
        FeatureData.Add(Utility.FeatureSet.MtpOutdoor.Values, valuesTable);
    }

    internal void ResetValues(NetworkLayout.NetworkNode node)
    {
        // Earlier rows are dropped before the read is queued, so the table holds nothing from
        // previous reads.
        FeatureData[Utility.FeatureSet.MtpOutdoor.Values].Clear();
        QueueAction(() =>
        {
            ResetValuesOnNode(node);
        }, Utility.FeatureSet.MtpOutdoor.Values, ReadWriteStatus.Read, node);
    }
    internal void ResetEnabled(NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.Enabled].Clear();
        QueueAction(() =>
        {
            ReadRemoteMtpOutdoorEnabledRequest(node);
        }, Utility.FeatureSet.MtpOutdoor.Enabled, ReadWriteStatus.Read, node);
    }
    /// <summary>
    /// The hasMtpExtend flag is only passed through to the subclass read request.
    /// </summary>
    internal void ResetSelectedResistance(bool hasMtpExtend, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.SelectedResistance].Clear();
        QueueAction(() =>
        {
            ReadRemoteMtpOutdoorSelectedResistanceRequest(hasMtpExtend, node);
        }, Utility.FeatureSet.MtpOutdoor.SelectedResistance, ReadWriteStatus.Read, node);
    }

    internal void WriteValues2(int highTempPerc, int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        // The table is cleared before the range checks, so a call rejected with ArgumentException
        // still leaves it empty.
        FeatureData[Utility.FeatureSet.MtpOutdoor.Values].Clear();
        // The high-temperature percentage accepts 0 through 80 inclusive.
        if (highTempPerc < 0 || highTempPerc > 80) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "HighTempPercentage", "[0..80]"));
        // The accepted range is 0 up to but not including 95, and 0 is allowed.
        if (dimStart < 0 || dimStart >= 95) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim Start", "[0..95["));
        // Dim stop excludes 5 but allows 100.
        if (dimStop <= 5 || dimStop > 100) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim Stop", "]5..100]"));
        // The caller's percentage is divided by 1.8 and rounded. For example, 80 gives 44.44 and
        // becomes 44, and 45 gives exactly 25.
        int highTempPercentage = (int)Math.Round(highTempPerc / 1.8);
        // The scaled value is captured for WriteValues, not the caller's input, and the action is
        // tagged Verify rather than Read.
        QueueAction(() =>
        {
            WriteValues(highTempPercentage, dimStart, dimStop, node);
        }, Utility.FeatureSet.MtpOutdoor.Values, ReadWriteStatus.Verify, node);
    }
    internal void WriteEnabled2(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.Enabled].Clear();
        QueueAction(() =>
        {
            WriteEnabled(enabled, node);
        }, Utility.FeatureSet.MtpOutdoor.Enabled, ReadWriteStatus.Verify, node);
    }
    internal void WriteSelectedResistance(int selectedResistance, bool hasMtpExtend, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.SelectedResistance].Clear();
        // Both bounds are checked after the table is cleared and before the write is queued, so a
        // rejected value is never sent.
        if (selectedResistance > 2) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Selected Resistance", "[0..1]"));
        if (selectedResistance < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Selected Resistance", "[0..1]"));
        QueueAction(() =>
        {
            SetRemoteMtpOutdoorSelectedResistanceRequest(selectedResistance, hasMtpExtend, node);
        }, Utility.FeatureSet.MtpOutdoor.SelectedResistance, ReadWriteStatus.Verify, node);
    }

    /// <summary>
    /// Arguments must follow the values table's column order; Rows.Add fails if a value cannot be
    /// stored in its int column.
    /// </summary>
    protected void AddValuesRow(int highTempPerc, int dimStart, int dimStop)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.Values].Rows.Add(highTempPerc, dimStart, dimStop);
    }
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.Enabled].Rows.Add(enabled);
    }
    protected void AddSelectedResistanceRow(int selectedResistance)
    {
        FeatureData[Utility.FeatureSet.MtpOutdoor.SelectedResistance].Rows.Add(selectedResistance);
    }

    /// <summary>
    /// These read requests run inside the lambdas queued by the Reset methods.
    /// </summary>
    protected abstract void ResetValuesOnNode(NetworkLayout.NetworkNode node);
    protected abstract void ReadRemoteMtpOutdoorEnabledRequest(NetworkLayout.NetworkNode node);
    protected abstract void ReadRemoteMtpOutdoorSelectedResistanceRequest(bool hasMtpExtend, NetworkLayout.NetworkNode node);

    /// <summary>
    /// These write requests run inside the Verify-tagged lambdas; WriteValues receives the
    /// already-scaled high-temperature value.
    /// </summary>
    protected abstract void WriteValues(int highTempPerc, int dimStart, int dimStop, NetworkLayout.NetworkNode node);
    protected abstract void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node);
    protected abstract void SetRemoteMtpOutdoorSelectedResistanceRequest(int selectedResistance, bool hasMtpExtend, NetworkLayout.NetworkNode node);

    /// <summary>
    /// Reply handling is left to subclasses, which can fill the tables through the Add*Row helpers.
    /// </summary>
    protected abstract void HandleValuesReply(CommunicationMessage message);
    protected abstract void HandleEnabledReply(CommunicationMessage message);
    protected abstract void HandleResistanceReply(CommunicationMessage message);
}
