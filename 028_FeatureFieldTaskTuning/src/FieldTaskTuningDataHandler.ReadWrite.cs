/*
 * Moves the tuning value between the handler's models and the device script. Reads and writes go
 * through ExecuteReadWriteFunction under the FieldTaskTuningValue name, and received data is
 * copied into TempModel. The helper builds the one-row table that GetFeatureData saves.
 */
using FeatureFieldTaskTuning;
using FeatureGenerics.Scripts;
using System.Data;
using Utility;

internal partial class FieldTaskTuningDataHandler
{
    #region "Properties"
    private FieldTaskTuningViewModelData Model
    {
        get { return (FieldTaskTuningViewModelData)base.Model; }
    }

    private FieldTaskTuningViewModelData TempModel
    {
        get { return (FieldTaskTuningViewModelData)base.TempModel; }
    }
    #endregion

    #region Read/ Write Device

    public override void ReadConfiguration()
    {
        // Script must be a TuningValueWriter; any other script type makes this cast throw.
        TuningValueWriter scriptV1 = (TuningValueWriter)Script;
        ExecuteReadWriteFunction(() => { scriptV1.ReadValue(ReadNode); }, FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
    }

    public override void WriteConfiguration()
    {
        TuningValueWriter scriptV1 = (TuningValueWriter)Script;
        // The value written comes from Model, not from TempModel, where device reads land.
        ExecuteReadWriteFunction(() => { scriptV1.WriteValue(Model.FieldTaskTuningValue.Value, WriteNode); }, FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable featureTable = Script.GetData(featureName);
        switch (featureName)
        {
            case var _ when featureName == FeatureSet.FieldTaskTuning.FieldTaskTuningValue:
                // Only the first row is taken, so an empty table here would throw; any other
                // feature name is ignored.
                TempModel.FieldTaskTuningValue.Value = featureTable.Rows[0].Field<int>(FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
                break;
        }
    }
    #endregion

    #region Helper Functions
    private DataTable GetFieldTaskTuningValueData()
    {
        DataTable FieldTaskTuningValue = new DataTable(FeatureSet.FieldTaskTuning.FieldTaskTuningValue);
        FieldTaskTuningValue.Columns.Add(FeatureSet.FieldTaskTuning.FieldTaskTuningValue, typeof(int));
        // One row holding Model's current value, so a value of 22 gives a single-cell table.
        FieldTaskTuningValue.Rows.Add(Model.FieldTaskTuningValue.Value);
        return FieldTaskTuningValue;

    }
    #endregion
}
