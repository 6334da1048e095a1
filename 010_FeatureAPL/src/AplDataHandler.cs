using System;
using System.Data;
using FeatureAPL;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Defines the file based data handler of APL Feature.
/// </summary>
internal class AplDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Gets the model which is set as current data model.
    /// </summary>
    private APLViewModelData _Model
    {
        // This cast throws if the base model is not an APLViewModelData, so every model assigned
        // to this handler must be of that type.
        get { return (APLViewModelData)Model; }
    }

    /// <summary>
    /// Gets the temporary model which is stored internally. This model is updated with latest values and propages
    /// it fields to field model primarly on handling feedback.
    /// </summary>
    private APLViewModelData _TempModel
    {
        // This is the copy that feedback writes into. It is kept apart from the model the user is
        // editing.
        get { return (APLViewModelData)TempModel; }
    }



    /// <summary>
    /// Initializes an instance of <see cref="AplDataHandler"/>.
    /// </summary>
    /// <param name="viewModel">The view model to be associated with data handler.</param>
    public AplDataHandler(APLViewModel viewModel)
        : base(viewModel, FeatureSet.Apl)
    {
    }

    /// <summary>
    /// Gets a value indicating whether the data is valid.
    /// </summary>
    /// <returns>True if data is valid else false.</returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Gets the feature data.
    /// </summary>
    /// <param name="allowSaving">An indicator if with the saving operation.</param>
    /// <returns>The feature data.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The feature data is built first so that the invalid path still returns an object, one
        // with no item data, rather than null.
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if(!_Model.IsValid)
        {
            // Saving is refused when the model fails validation, which this message ties to
            // negative values.
            string description = "Can't finish saving. Please enter values greater than or equal to zero.";
            InvokeErrorMessage(description);                
            return featureData;
        }
        if (allowSaving)
            {
                // The table, its single column and the item key all share the feature name.
                // SetFeatureData looks the item up by that key and reads the value from a column
                // of the same name.
                DataTable table = new DataTable(FeatureSet.Apl.Value);                    

                table.Columns.Add(FeatureSet.Apl.Value, typeof(int));

                // There is exactly one row. The loader reads only row zero.
                table.Rows.Add(_Model.APLValue.Value);                    

                FeatureItemData featureItemData = new FeatureItemData { ItemName = FeatureSet.Apl.Value, FeatureData = table };
                featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
            }
        return featureData;
    }

    /// <summary>
    /// Sets the feature data.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="allowLoadingEnabled">An indicator whether to load enabled state.</param>
    /// <param name="allowLoadingConfiguration">An indicator whether to load configuration state.</param>
    /// <returns>The view model with populated data.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A file without the APL item cannot be loaded. Callers get null rather than a model.
        if (!data.ItemData.ContainsKey(FeatureSet.Apl.Value))
        {
            string description = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);                
            InvokeErrorMessage(description);
            return null;
        }

        // The changes go into a clone, so the current model stays untouched until the caller takes
        // the returned one.
        APLViewModelData model = (APLViewModelData)_Model.Clone();
        if (allowLoadingConfiguration)
        {
            if ((data.ItemData.ContainsKey(FeatureSet.Apl.Value)))
            {
                FeatureItemData valueData = data.ItemData[FeatureSet.Apl.Value];

                // This assumes at least one row and an int cell. An empty table or a DBNull cell
                // throws here.
                model.APLValue.Value = (int)valueData.FeatureData.Rows[0][FeatureSet.Apl.Value];                    

            }                
        }

        // Validation runs even when the configuration was not loaded, so the returned model always
        // carries an up-to-date validity state.
        model.Validate();

        return model;
    }

    /// <summary>
    /// Calls methods on the script which loads configuration set manually.
    /// </summary>
    public override void ReadConfiguration()
    {
        AplScript APLScript = Script as AplScript;

        if (APLScript != null)
        {
            // If the script is not an AplScript, the read is silently skipped.
            ExecuteReadWriteFunction(new Action(() => APLScript.RequestNodeRead(this.ReadNode)), FeatureSet.Apl.Value);
        }
    }

    /// <summary>
    /// Calls methods on the script which writes configuration values manually.
    /// </summary>
    public override void WriteConfiguration()
    {
        AplScript script = Script as AplScript;
        if (script != null)
        {
            ExecuteReadWriteFunction(new Action(() => script.RequestNodeWrite(_Model.APLValue.Value, this.WriteNode)), FeatureSet.Apl.Value);
        }
    }

    /// <summary>
    /// Handles feature data which is received via feedback.
    /// </summary>
    /// <param name="featureName">The feature data is received for.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if(featureName == FeatureSet.Apl.Value)
        {
            // While a write is in progress, feedback is ignored so the value being written is not
            // overwritten by a stale device value.
            if(_TempModel.IsAPLWrite)
            {
                return ;
            }

            var modelData = Script.GetData(featureName);

            // This expects the script's table to hold a row. RequestNodeRead and RequestNodeWrite
            // clear it, so feedback that arrives before a row is appended would throw.
            _TempModel.APLValue.Value = (int)modelData.Rows[0][FeatureSet.Apl.Value];
        }
    }
}
