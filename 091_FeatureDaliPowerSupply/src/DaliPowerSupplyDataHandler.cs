/*
 * Moves the power supply's enabled flag between a view model, a saved feature table and the device
 * script. GetFeatureData and SetFeatureData turn the model into a one-column table keyed by the
 * Enabled name and back again. ReadEnabled and WriteEnabled queue transfers on the
 * DaliPowerSupplyScript, and HandleFeatureDataReceived copies the rows that script reports into
 * the temporary model.
 */
using FeatureDaliPowerSupply;
using FeatureGenerics.DataHandler;
using Utility;

internal class DaliPowerSupplyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DaliPowerSupplyDataHandler(DaliPowerSupplyViewModel model)
        : base((FeatureGenerics.ViewModel.FeatureViewModel)model, FeatureSet.DaliPowerSupply)
    {
    }

    private DaliPowerSupplyViewModelData TargetData => (DaliPowerSupplyViewModelData)Model;

    /// <summary>
    /// Values received from the device land here rather than in Model.
    /// </summary>
    private DaliPowerSupplyViewModelData TempData => (DaliPowerSupplyViewModelData)TempModel;

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData feature;

        var settings = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports the error and yields settings with no items, so nothing gets
        // saved.
        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId));
            return settings;
        }

        var dataTable = new System.Data.DataTable();
        feature = new FeatureItemData()
        {
            ItemName = FeatureSet.DaliPowerSupply.Enabled,
            FeatureData = dataTable,
        };

        // With allowSaving false, the returned settings also carry no items, because the table is
        // built but never added.
        if (allowSaving)
        {
            dataTable.Columns.Add(FeatureSet.DaliPowerSupply.Enabled, typeof(bool));

            // One row holds the flag, for example true, and SetFeatureData reads it back from
            // Rows[0].
            dataTable.Rows.Add(new object[]
            {
                Model.FeatureEnabled
            });

            settings.ItemData.Add(feature.ItemName, feature);
        }

        return settings;
    }

    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        FeatureItemData dataTable;

        // A missing Enabled entry reports an error and returns null instead of a model.
        if (!data.ItemData.ContainsKey(FeatureSet.DaliPowerSupply.Enabled))
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return null;
        }

        // Works on a clone so the current model stays untouched. Clone returns the base data type,
        // not DaliPowerSupplyViewModel.
        var newPvWaveformReaderSettings = (DaliPowerSupplyViewModelData)TargetData.Clone();

        if (allowLoadingEnabled)
        {
            dataTable = data.ItemData[FeatureSet.DaliPowerSupply.Enabled];
            // Assumes the stored table has at least one row in the Enabled column.
            newPvWaveformReaderSettings.FeatureEnabled = (bool)dataTable.FeatureData.Rows[0][FeatureSet.DaliPowerSupply.Enabled];
        }

        // This feature has no configuration values, so loading configuration only revalidates the
        // clone.
        if (allowLoadingConfiguration)
        {
            newPvWaveformReaderSettings.Validate();
        }

        return newPvWaveformReaderSettings;
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(Read, FeatureSet.DaliPowerSupply.Enabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(Write, FeatureSet.DaliPowerSupply.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Notifications for any other feature name are ignored.
        if (featureName != FeatureSet.DaliPowerSupply.Enabled)
        {
            return;
        }

        var table = Script.GetData(featureName);
        // Takes the first row the script added and stores it in TempData, not Model.
        TempData.FeatureEnabled = (bool)table.Rows[0][FeatureSet.DaliPowerSupply.Enabled];
    }

    private void Read()
    {
        ((DaliPowerSupplyScript)Script).QueueReadEnabled(ReadNode);
    }

    private void Write()
    {
        ((DaliPowerSupplyScript)Script).QueueWriteEnabled(Model.FeatureEnabled, WriteNode);
    }
}
