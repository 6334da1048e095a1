using System;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor.Lite;
using Utility;

/// <summary>
/// Moves the one MTP-Lite enabled flag between the view model, the phone script and saved feature
/// files, always as a one-column, one-row table keyed by the enabled item name.
/// </summary>
class MtpLiteDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor
    public MtpLiteDataHandler(MTPLiteViewModel model) : base(model, FeatureSet.MtpLite) { }
    #endregion

    #region Private Properties
    /// <summary>
    /// The live model as the base class exposes it, cast so incoming script data can be written
    /// straight into it.
    /// </summary>
    private MTPLiteViewModelData data => (MTPLiteViewModelData)this.TempModel;
    #endregion

    #region Public Methods
    /// <summary>
    /// Checks the viewmodel is valid for saving.
    /// </summary>
    /// <returns>return true if viewmodel is valid for saving otherwise false.</returns>
    public bool IsDataValidForSaving()
    {
        //if model is valid then only allow saving feature data
        return this.Model.IsValid;
    }

    /// <summary>
    /// This method fetches the feature data from the viewmodel.
    /// </summary>
    /// <param name="allowSaving">Flag telling whether the feature should be saved or not.</param>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still returns a FeatureData, but with no items, so callers always get
        // an object back.
        if (Model.IsValid)
        {
            // When saving is not allowed, the result holds only the feature identity and version.
            if (allowSaving)
            {
                DataTable dt = GetDataTable();
                FeatureItemData itemData = new FeatureItemData();                    

                itemData.ItemName = FeatureSet.MtpLite.Enabled;
                itemData.FeatureData = dt;
                data.ItemData.Add(itemData.ItemName, itemData);
            }
        }
        else
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            this.InvokeErrorMessage(message, null);
        }

        return data;
    }

    /// <summary>
    /// This method fills the data model from the passed feature data if valid for a feature
    /// </summary>
    /// <param name="data">FeatureData retrieved from the phone/log file</param>
    /// <param name="allowLoadingEnabled">Flag for whether to load/ignore Feature Enabled or not: true = load, false = ignore</param>
    /// <param name="allowLoadingConfiguration">Flag for whether to load/ignore Feature's other configuration or not: true = load, false = ignore</param>
    /// <returns>Viewmodel with the feature data loaded in it or null if data is not valid for feature</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Without the enabled item, the data is treated as belonging to another feature and null
        // is returned.
        if (data.ItemData.ContainsKey(FeatureSet.MtpLite.Enabled))
        {
            // The clone is filled and returned, so the current model stays unchanged until the
            // caller applies the result.
            MTPLiteViewModelData model = (MTPLiteViewModelData)this.Model.Clone();

            if (allowLoadingEnabled)
            {
                DataTable dt = data.ItemData[FeatureSet.MtpLite.Enabled].FeatureData;
                ExtractDataTable(dt, model);
            }
            // Validation runs even when loading the enabled flag is skipped, so the returned clone
            // always carries a fresh validity state.
            model.Validate();
            return model;
        }

        string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
        this.InvokeErrorMessage(message, null);
        return null;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Returns a clear data table of the MTP-Lite enabled setting
    /// </summary>
    private DataTable GetDataTable()
    {
        // Table, column and item names all match so that ExtractDataTable and the script's table
        // read the same column.
        DataTable returnDataTable = new DataTable(FeatureSet.MtpLite.Enabled);
        returnDataTable.Columns.Add(FeatureSet.MtpLite.Enabled, typeof(bool));
        returnDataTable.Rows.Add(Model.FeatureEnabled);
        return returnDataTable;
    }

    /// <summary>
    /// Fills the model with the values retrieved from the feature data
    /// </summary>
    /// <param name="table">Data table retrieved from the feature data</param>
    /// <param name="model">Model to fill with values</param>
    private void ExtractDataTable(DataTable table, MTPLiteViewModelData model)
    {
        if (table.Columns.Contains(FeatureSet.MtpLite.Enabled))
        {
            // Any row count other than one, including an empty table, leaves the model's flag
            // unchanged.
            if (table.Rows.Count == 1)
            {
                // The cast fails if the cell holds DBNull or a non-bool value.
                model.FeatureEnabled = (bool)table.Rows[0][FeatureSet.MtpLite.Enabled];
            }
        }
    }
    #endregion

    #region Reading and Writing Scripts
    public override void ReadEnabled()
    {
        MtpLiteScript mtpLiteScript = (MtpLiteScript)this.Script;
        this.ExecuteReadWriteFunction(() => mtpLiteScript.ReadEnabledFromNode(ReadNode), FeatureSet.MtpLite.Enabled);
    }

    public override void WriteEnabled()
    {
        MtpLiteScript mtpLiteScript = (MtpLiteScript)this.Script;
        this.ExecuteReadWriteFunction(() => mtpLiteScript.WriteEnabledToNode(Model.FeatureEnabled, WriteNode), FeatureSet.MtpLite.Enabled);
    }
    #endregion

    #region Handling other messages
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable dt = Script.GetData(featureName);

        // Only the enabled item is handled, and the received table is written into the live model
        // rather than a clone.
        if (featureName == FeatureSet.MtpLite.Enabled)
        {
            DataTable table = dt;
            ExtractDataTable(table, this.data);
        }
    }
    #endregion
}
