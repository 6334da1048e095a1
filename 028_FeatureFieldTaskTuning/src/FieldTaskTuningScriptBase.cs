/*
 * Base for scripts that read and write the tuning value on a network node. The constructor
 * registers a one-column int table under the feature name. ReadValue and WriteValue clear that
 * table and queue the subclass's ReadFromNode or WriteToNode. Subclasses then refill the table
 * through AddDataRow as responses arrive.
 */
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics;
using NetworkLayout;

using System;
using System.Data;
using CommLayer;
using Utility;

internal abstract class FieldTaskTuningScriptBase : FeatureScript
{
    #region Constructors

    protected FieldTaskTuningScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // DataTable for FieldTaskTuningValue of type int
        DataTable fieldTaskTuningValueTable = new DataTable(FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
        fieldTaskTuningValueTable.Columns.Add(FeatureSet.FieldTaskTuning.FieldTaskTuningValue, typeof(int));

        FeatureData.Add(FeatureSet.FieldTaskTuning.FieldTaskTuningValue, fieldTaskTuningValueTable);
    }

    #endregion

    #region Feature Read

    internal void ReadValue(NetworkNode node)
    {
        // Cleared before queuing so that rows from an earlier request do not linger.
        FeatureData[FeatureSet.FieldTaskTuning.FieldTaskTuningValue].Clear();

        QueueAction(
            delegate {
                ReadFromNode(node);
            }, FeatureSet.FieldTaskTuning.FieldTaskTuningValue, ReadWriteStatus.Fetching, node);
    }

    protected abstract void ReadFromNode(NetworkNode node);

    #endregion # Feature Read

    #region Feature Write

    internal void WriteValue(int fieldTaskTuningValue, NetworkNode node)
    {
        FeatureData[FeatureSet.FieldTaskTuning.FieldTaskTuningValue].Clear();

        // Inclusive range: 20 and 25 are queued, while 19 or 26 throw at once and nothing is
        // queued, though the table has already been cleared.
        if (fieldTaskTuningValue >= 20 && fieldTaskTuningValue <= 25)
        {
            QueueAction(
                delegate
                {
                    WriteToNode(fieldTaskTuningValue, node);
                }, FeatureSet.FieldTaskTuning.FieldTaskTuningValue, ReadWriteStatus.Sending, node);
        }
        else
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FieldTaskTuningValue", "20-25"));
        }
    }

    protected abstract void WriteToNode(int fieldTaskTuningValue, NetworkNode node);

    #endregion # Feature Write

    #region Command Response Handling
    /// <summary>
    /// Appends one row; the data handler reads only the first row of the table it receives.
    /// </summary>
    protected void AddDataRow(int fieldTaskTuningValue)
    {
        FeatureData[FeatureSet.FieldTaskTuning.FieldTaskTuningValue].Rows.Add(fieldTaskTuningValue);
    }

    protected abstract void SendMessage(CommunicationMessage message);
    #endregion # Command Response Handling
}
