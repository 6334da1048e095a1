/*
 * Converts one adjustable startup fade time value between the view model and a FeatureData record,
 * and moves it to and from the configuration through the feature script. GetFeatureData and
 * SetFeatureData pack and unpack a one-row, one-column int table keyed by StartUpFadeTimeLevel.
 * ReadConfiguration queues a node read whose result arrives later through
 * HandleFeatureDataReceived and lands in the temporary model, while WriteConfiguration sends the
 * live model's value.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureStartFadeUpTime;
using Utility;

internal class StartupTimeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public StartupTimeDataHandler(AdjustableStartupTimeViewModel viewModel) : base(viewModel, FeatureSet.StartUpFadeTime)
    {
    }

    private AdjustableStartupTimeViewModelData ModelData => (AdjustableStartupTimeViewModelData) base.Model;

    private AdjustableStartupTimeViewModelData TempModelData => (AdjustableStartupTimeViewModelData) base.TempModel;

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
        // An invalid model is reported and returns a FeatureData with no items, not null, so
        // callers get an empty record.
        if (!ModelData.IsValid)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, (object) base.FeatureId);
            base.InvokeErrorMessage(message, null);
            return featureData;
        }
        DataTable table = new DataTable();
        table.Columns.Add(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, typeof(int));
        // The table holds exactly one row; SetFeatureData reads row 0 back from it.
        table.Rows.Add(ModelData.AstValue.Value);
        FeatureItemData itemData = new FeatureItemData();
        itemData.FeatureData = table;
        itemData.ItemName = FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel;
        featureData.ItemData.Add(itemData.ItemName, itemData);
        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, (object) base.FeatureId);
            base.InvokeErrorMessage(message, null);
            return null;
        }
        // Works on a clone, so the live Model stays unchanged; the caller receives the validated
        // copy.
        AdjustableStartupTimeViewModelData modelData = (AdjustableStartupTimeViewModelData) base.Model.Clone();
        DataTable table = data.ItemData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].FeatureData;
        // A table with no rows throws here, and the unboxing cast requires the cell to hold an
        // int.
        modelData.AstValue.Value = (int) table.Rows[0][FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel];
        modelData.Validate();
        return modelData;
    }

    public override void ReadConfiguration()
    {
        StartFadeUpTimeScriptBase astScript = (StartFadeUpTimeScriptBase) base.Script;
        base.ExecuteReadWriteFunction(delegate
        {
            astScript.QueueNodeProcessing(ReadNode);
        }, FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
    }

    public override void WriteConfiguration()
    {
        StartFadeUpTimeScriptBase astScript = (StartFadeUpTimeScriptBase) base.Script;
        base.ExecuteReadWriteFunction(delegate { astScript.QueueNodeValueProcessing(ModelData.AstValue.Value, WriteNode); },
            FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = base.Script.GetData(featureName);
        if (featureName == FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel)
        {
            // Writes into TempModel rather than Model; any other feature name is fetched but
            // ignored.
            TempModelData.AstValue.Value = data.Rows[0].Field<int>(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
        }
    }
}
