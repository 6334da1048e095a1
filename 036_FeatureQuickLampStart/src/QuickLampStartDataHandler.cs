using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureQuickLampStart;
using Utility;
using System.Data;

/// <summary>
/// Moves the enabled flag between the device script, the saved data files and the view model.
/// </summary>
internal class QuickLampStartDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    public QuickLampStartDataHandler(QuickLampStartViewModel viewModel)
        : base(viewModel, FeatureSet.QuickLampStart)
    {
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// A field representing the actual data of the feature as last saved to the device.
    /// </summary>
    private QuickLampStartViewModelData Model
    {
        get { return (QuickLampStartViewModelData)base.Model; }
    }

    /// <summary>
    /// A field representing the feature data as configured and indicated in the UI right now (may be different then
    /// the data directly stored on the device because it has not been saved yet)
    /// </summary>
    private QuickLampStartViewModelData TempModelQuickLampStart
    {
        get { return (QuickLampStartViewModelData)base.TempModel; }
    }

    #endregion

    #region Public Methods


    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    // This method parses the actual feature data after it was loaded, i.e., parsing the feature data as read from the
    // device to human readable data (wherever needed).
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // A file without the enabled item cannot be loaded; the error is reported and null is
        // returned instead of a model.
        if (!data.ItemData.ContainsKey(FeatureSet.QuickLampStart.QuickLampStartEnabled))
        {
            string msg =
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId);
            string details = null; // nothing specific here (since the message is already informative enough). 
            InvokeErrorMessage(msg, details);
            return null;
        }

        // Works on a clone so the saved model stays unchanged if the caller rejects the result.
        var model = (QuickLampStartViewModelData)Model.Clone();
        // When enabling is not allowed to load, the clone keeps the current enabled state and only
        // validation runs.
        if (allowLoadingEnabled)
            model.FeatureEnabled =
                (bool)data.ItemData[FeatureSet.QuickLampStart.QuickLampStartEnabled].FeatureData.Rows[0][
                    FeatureSet.QuickLampStart.QuickLampStartEnabled];

        model.Validate();
        return model;
    }

    #endregion

    /// <summary>
    /// For each feature we want to save we create a new FeatureItemData instance (has its own columns) and add the data into it.
    ///
    /// In this feature, we create a new data table with one column controlling whether the feature is
    /// enabled on the device or not. Note that here the naming of the column is crucial! When the data is loaded,
    /// the corresponding name is used to find the value.
    /// </summary>
    /// <param name="allowSaving">true if the final save to file is to the logger, false if it is to the backup file that allways saves to the disk after every parsing function</param>
    /// <returns></returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData featureItemData;

        FeatureData data =
            new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model still returns a FeatureData, but with no items, so a later load of it
        // fails the enabled-item check.
        if (!Model.IsValid)
        {
            string msg =
                string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId);
            string details =
                null; // nothing specific here (since the message is already informative enough). 
            InvokeErrorMessage(msg, details);
            return data;
        }

        // With saving off, only the empty header is produced and no enabled value is stored.
        if (allowSaving)
        {
            // Table name, column name and item name must all equal the enabled key, since
            // SetFeatureData looks the value up by that key.
            var dtQuickLampStart =
                new DataTable(FeatureSet.QuickLampStart.QuickLampStartEnabled);
            dtQuickLampStart.Columns.Add(FeatureSet.QuickLampStart.QuickLampStartEnabled,
                typeof (bool));
            dtQuickLampStart.Rows.Add(Model.FeatureEnabled);
            featureItemData = new FeatureItemData();
            featureItemData.ItemName = FeatureSet.QuickLampStart.QuickLampStartEnabled;
            featureItemData.FeatureData = dtQuickLampStart;
            data.ItemData.Add(featureItemData.ItemName, featureItemData);
        }
        return data;
    }


 public override void ReadEnabled()
    {
         ExecuteReadWriteFunction(ReadEnabledFunc, FeatureSet.QuickLampStart.QuickLampStartEnabled);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledFunc, FeatureSet.QuickLampStart.QuickLampStartEnabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The received value goes to the temporary model, so the UI shows it before it is saved.
        var table = Script.GetData(featureName);
        switch (featureName)
        {
            case string name when name == FeatureSet.QuickLampStart.QuickLampStartEnabled:
                TempModelQuickLampStart.FeatureEnabled =
                    table.Rows[0].Field<bool>(FeatureSet.QuickLampStart.QuickLampStartEnabled);
                break;
        }
    }


    private void ReadEnabledFunc()
    {
        ((QuickLampStartScriptBase)Script).QueueReadEnabled(ReadNode);
    }

    /// <summary>
    /// Writes the last saved model's value, not the value currently shown in the UI.
    /// </summary>
    private void WriteEnabledFunc()
    {
        ((QuickLampStartScriptBase)Script).QueueWriteEnabled(Model.FeatureEnabled, WriteNode);
    }

 
}
