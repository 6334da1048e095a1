using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;

/// <summary>
/// Base script for the end-of-life feature: the family-specific subclasses do the device I/O, and
/// this class keeps the two feature tables and queues their read and write actions.
/// </summary>
internal abstract class EolFeatureScript : FeatureScript
{
    #region Property key constants

    /// <summary>
    /// Granularity of the EOL value; ApplyEolValue rejects any value that is not a whole multiple
    /// of it.
    /// </summary>
    private const int VALUE_MULTIPLY_FACTOR = 500;

    #endregion

    #region Abstract property delegate methods

    /// <summary>
    /// Only defined in specific implementations, this method
    /// is executed by the action queued in <see cref="ClearEnabledAndReset"/>
    /// </summary>
    /// <param name="node">The device for which the action should be executed</param>
    protected abstract void ResetNode(NetworkNode node);

    /// <summary>
    /// Only defined in specific implementations, this method
    /// is executed by the action queued in <see cref="RefreshValueNode"/>
    /// </summary>
    /// <param name="node">The device for which the action should be executed</param>
    protected abstract void RefreshNode(NetworkNode node);

    /// <summary>
    /// Only defined in specific implementations, this method
    /// is executed by the action queued in <see cref="ApplyEnabledToNode"/>
    /// </summary>
    /// <param name="enabled">The enable flag</param>
    /// <param name="node">The device for which the write should be executed</param>
    protected abstract void SetNodeEnabled(bool enabled, NetworkNode node);

    /// <summary>
    /// Only defined in specific implementations, this method
    /// is executed by the action queued in <see cref="ApplyEolValue"/>
    /// </summary>
    /// <param name="value">The EOL value to be written</param>
    /// <param name="node">The device for which the write should be executed</param>
    protected abstract void SetNodeEolValue(int value, NetworkNode node);

    protected abstract void HandleMessage(CommunicationMessage message);

    protected abstract void HandleMessageError(CommunicationMessage message);
    #endregion

    protected EolFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Add Device Read/Write status data to feature data dictionary
        {
            // Data table containing the feature 'EOLEnabled'
            var dataTableEOLEnabled = new DataTable(Utility.FeatureSet.Eol.Enabled);
            // Each table has one column named after its own feature key, so a row holds exactly
            // one value of that type.
            dataTableEOLEnabled.Columns.Add(Utility.FeatureSet.Eol.Enabled, typeof(bool));
            FeatureData.Add(Utility.FeatureSet.Eol.Enabled, dataTableEOLEnabled);
            // Data table containing the feature 'EOLValue'
            var dataTableEOLValue = new DataTable(Utility.FeatureSet.Eol.Value);
            dataTableEOLValue.Columns.Add(Utility.FeatureSet.Eol.Value, typeof(int));
            FeatureData.Add(Utility.FeatureSet.Eol.Value, dataTableEOLValue);
        }
    }

    /// <summary>
    /// Written values must be multiples of this, e.g. 1500 passes and 1250 is rejected.
    /// </summary>
    protected int StepSize => VALUE_MULTIPLY_FACTOR;

    internal void ClearEnabledAndReset(NetworkNode node)
    {
        // The old result is cleared before the action is queued, so a stale row is never read as
        // the result of this request.
        FeatureData[Utility.FeatureSet.Eol.Enabled].Clear();
        QueueAction(() => ResetNode(node), Utility.FeatureSet.Eol.Enabled, ReadWriteStatus.Read, node);
    }

    internal void ApplyEnabledToNode(bool enabled, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.Eol.Enabled].Clear();
        QueueAction(() => SetNodeEnabled(enabled, node), Utility.FeatureSet.Eol.Enabled, ReadWriteStatus.Write, node);
    }

    internal void RefreshValueNode(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.Eol.Value].Clear();
        QueueAction(() => RefreshNode(node), Utility.FeatureSet.Eol.Value, ReadWriteStatus.Read, node);
    }

    internal void ApplyEolValue(int eolValue, NetworkNode node)
    {
        // The range check runs before the step check, so a negative or too-large value reports the
        // range message even when it is also misaligned.
        if (eolValue < 0 || eolValue > IntegerLookup.lt(5))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringResources.LookupString(19282), StringResources.LookupString(19289) + IntegerLookup.lt(5)));
        }

        // Zero passes this check, since 0 % StepSize is 0.
        if (eolValue % StepSize != 0)
        {
            throw new ArgumentException(string.Format(FeatureEol.Strings.ValueFormatExceptionString, StepSize));
        }

        // The table is cleared only after both checks pass, so a rejected value leaves the
        // previous row in place.
        FeatureData[Utility.FeatureSet.Eol.Value].Clear();
        QueueAction(() => SetNodeEolValue(eolValue, node), Utility.FeatureSet.Eol.Value, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Presumably called by subclasses when a device reply arrives; the row fills the table that
    /// RefreshValueNode and ApplyEolValue clear.
    /// </summary>
    protected void AddEolValueRow(int eolValue)
    {
        FeatureData[Utility.FeatureSet.Eol.Value].Rows.Add(new object[] { eolValue });
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.Eol.Enabled].Rows.Add(new object[] { enabled });
    }
}
