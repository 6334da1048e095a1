/*
 * Moves the outdoor temperature-protection settings between the view model, saved feature data and
 * the device script. GetFeatureData packs the enabled flag, the three schedule values and the
 * selected resistance into three single-row tables, each stored under its item name.
 * SetFeatureData reads those same item names and columns back onto a clone of Model. The Read and
 * Write methods pass script calls to ExecuteReadWriteFunction, each tagged with the matching item
 * name. HandleFeatureDataReceived copies script results into TempModel, not Model.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor.Outdoor;
using System.Data;
using Utility;

/// <inheritdoc />
internal partial class MtpOutdoorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <inheritdoc />
    public MtpOutdoorDataHandler(MTPOutdoorViewModel model)
        : base(model, FeatureSet.MtpOutdoor)
    {
        // Do nothing.
    }

    /// <summary>
    /// The model as outdoor temperature protection data.
    /// </summary>
    private MTPOutdoorViewModelData MTPOutdoorModel
    {
        // The cast runs on every access, so a Model of another type throws InvalidCastException
        // here rather than at construction.
        get { return (MTPOutdoorViewModelData)Model; }
    }

    /// <summary>
    /// The temporary model as outdoor temperature protection data.
    /// </summary>
    private MTPOutdoorViewModelData MTPOutdoorModelData
    {
        // TempModel is the target for values reported by the script in HandleFeatureDataReceived,
        // which keeps them apart from the values in Model.
        get { return (MTPOutdoorViewModelData)TempModel; }
    }

    #region IFileDataHandler Implementation

    /// <inheritdoc />
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <inheritdoc />
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData with its id, extension and version but no
        // items. The error is reported and null is not returned.
        if (!MTPOutdoorModel.IsValid)
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            InvokeErrorMessage(message);

            return featureData;
        }

        // With allowSaving false, the result carries only the identifying fields. SetFeatureData
        // rejects such data because all three items are missing.
        if (allowSaving)
        {
            // Table for MTPOutdoor.Enabled.
            var enabledTable = BuildEnabledTable();

            var enabledItem = new FeatureItemData
            {
                ItemName = FeatureSet.MtpOutdoor.Enabled,
                FeatureData = enabledTable
            };

            // Items are stored under the same names that SetFeatureData checks for, so renaming
            // one side breaks loading.
            featureData.ItemData.Add(enabledItem.ItemName, enabledItem);

            // Table for MTPOutdoor.Values.
            var valuesTable = BuildValuesTable();

            var valuesItem = new FeatureItemData
            {
                ItemName = FeatureSet.MtpOutdoor.Values,
                FeatureData = valuesTable
            };

            featureData.ItemData.Add(valuesItem.ItemName, valuesItem);

            // Table for selected resistance.
            var resistanceTable = BuildResistanceTable();
            
            var resistanceItem = new FeatureItemData
            {
                ItemName = FeatureSet.MtpOutdoor.SelectedResistance, 
                FeatureData = resistanceTable
            };
            
            featureData.ItemData.Add(resistanceItem.ItemName, resistanceItem);
        }

        return featureData;
    }

    /// <inheritdoc />
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All three items must be present even when only the enabled flag is to be loaded. If any
        // one is absent, loading stops with an error and null.
        if (!data.ItemData.ContainsKey(FeatureSet.MtpOutdoor.Values) || 
            !data.ItemData.ContainsKey(FeatureSet.MtpOutdoor.Enabled) || 
            !data.ItemData.ContainsKey(FeatureSet.MtpOutdoor.SelectedResistance))
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);

            InvokeErrorMessage(message);

            return null;
        }

        // Changes go to a clone, so Model stays untouched. The caller receives the loaded state as
        // the returned view model.
        var feature = (MTPOutdoorViewModelData)Model.Clone();

        if (allowLoadingEnabled)
        {
            // Set enabled value.
            var enabledItem = data.ItemData[FeatureSet.MtpOutdoor.Enabled];
            // Only row 0 is read, matching the single row BuildEnabledTable writes. The unboxing
            // cast requires the column to hold a bool.
            bool value = (bool)enabledItem.FeatureData.Rows[0][FeatureSet.MtpOutdoor.Enabled];
            feature.FeatureEnabled = value;
        }

        if (allowLoadingConfiguration)
        {
            var valuesItem = data.ItemData[FeatureSet.MtpOutdoor.Values];
            var valuesTable = valuesItem.FeatureData;
            
            //set the selected resistance table
            var selectedResistanceItem = data.ItemData[FeatureSet.MtpOutdoor.SelectedResistance];
            var selectedResistanceTable = selectedResistanceItem.FeatureData;

            // Set the dim temperature.
            int tempStartDimValue = (int)valuesTable.Rows[0][MTPOutdoorParameters.TempStartDim];
            // Columns are looked up by the same parameter names BuildValuesTable uses. Each cast
            // requires an int, so a table stored with another numeric type throws.
            feature.Schedule.TempStartDim.Value = tempStartDimValue;

            // Set the temperature to stop dimming.
            int stopDimminTemp = (int)valuesTable.Rows[0][MTPOutdoorParameters.TempStopDim];
            feature.Schedule.TempStopDim.Value = stopDimminTemp;

            // Set the dim temperature at lowest level.
            int dimLevel = (int)valuesTable.Rows[0][MTPOutdoorParameters.DimLevel];
            feature.Schedule.DimLevel.Value = dimLevel;

            // read MTP selected resistance    
            var selectedResistanceValue = (int)selectedResistanceTable.Rows[0][FeatureSet.MtpOutdoor.SelectedResistance];
            // InitSelectedResistance runs only after the value is assigned, the same order
            // HandleFeatureDataReceived follows.
            feature.SelectedResistance.Value = selectedResistanceValue;
            //Init selected resistance
            feature.InitSelectedResistance();
        }

        // Validation runs even when neither flag allowed loading, so the clone's validity reflects
        // whichever values it ended up with.
        feature.Validate();

        return feature;
    }
    #endregion IFileDataHandler Implementation

    #region IDataHandler Implementation

    /// <inheritdoc />
    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadMTPEnabled, FeatureSet.MtpOutdoor.Enabled);
    }

    /// <inheritdoc />
    public override void ReadConfiguration()
    {
        var mtpScript = (MtpOutdoorFeatureScript)Script;
        // Values and selected resistance are read as two separate operations, each tagged with its
        // own item name. The resistance read also depends on HasMTPExtend.
        ExecuteReadWriteFunction(() => mtpScript.ResetValues(ReadNode), FeatureSet.MtpOutdoor.Values);

        //read selected resistance
        ExecuteReadWriteFunction(() => mtpScript.ResetSelectedResistance(MTPOutdoorModel.HasMTPExtend, ReadNode),
            FeatureSet.MtpOutdoor.SelectedResistance);
    }
    

    /// <inheritdoc />
    public override void WriteEnabled()
    {
        //Write MTP enabled and disabled
        var script = (MtpOutdoorFeatureScript)Script;
        // Model.FeatureEnabled is read when the lambda runs, not when WriteEnabled is called.
        ExecuteReadWriteFunction(() => script.WriteEnabled2(Model.FeatureEnabled, WriteNode), FeatureSet.MtpOutdoor.Enabled);
    }

    /// <inheritdoc />
    public override void WriteConfiguration()
    {
        //Write MTP configuration with the 3 values
        var highTempPerc = MTPOutdoorModel.Schedule.DimLevel.Value;
        // The schedule values are copied into locals before the lambda is built, so the write uses
        // their values as of this call. The resistance lambda below reads SelectedResistance and
        // HasMTPExtend only when it is invoked.
        var dimStart = MTPOutdoorModel.Schedule.TempStartDim.Value;
        var dimStop = MTPOutdoorModel.Schedule.TempStopDim.Value;
        var script = (MtpOutdoorFeatureScript)Script;
        ExecuteReadWriteFunction(() => script.WriteValues2(highTempPerc, dimStart, dimStop, WriteNode), FeatureSet.MtpOutdoor.Values);

        //Write MTP selected resistance
        ExecuteReadWriteFunction(() => script.WriteSelectedResistance(MTPOutdoorModel.SelectedResistance.Value, 
            MTPOutdoorModel.HasMTPExtend, WriteNode), FeatureSet.MtpOutdoor.SelectedResistance);

    }


    /// <inheritdoc />
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The feature name selects which part of TempModel to update. Names that match none of the
        // three items are ignored.
        if (featureName == FeatureSet.MtpOutdoor.Values)
        {
            var data = Script.GetData(featureName);

            // Each value comes from row 0 under its parameter column and must unbox as int.
            MTPOutdoorModelData.Schedule.DimLevel.Value = (int)data.Rows[0][MTPOutdoorParameters.DimLevel];
            MTPOutdoorModelData.Schedule.TempStartDim.Value = (int)data.Rows[0][MTPOutdoorParameters.TempStartDim];
            MTPOutdoorModelData.Schedule.TempStopDim.Value = (int)data.Rows[0][MTPOutdoorParameters.TempStopDim];
        }
        else if (featureName == FeatureSet.MtpOutdoor.Enabled)
        {
            var data = Script.GetData(featureName);

            MTPOutdoorModelData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.MtpOutdoor.Enabled];
        }
        else if (featureName == FeatureSet.MtpOutdoor.SelectedResistance)
        {
            var data = Script.GetData(featureName);

            MTPOutdoorModelData.SelectedResistance.Value =
                (int)data.Rows[0][FeatureSet.MtpOutdoor.SelectedResistance];
            // As in SetFeatureData, InitSelectedResistance follows the assignment so that it works
            // from the newly received value.
            MTPOutdoorModelData.InitSelectedResistance();
        }
    }
    #endregion IDataHandler Implementation

    #region Private Methods

    /// <summary> 
    /// Wrapper to the script function that reads the enabled state.
    /// </summary>
    private void ReadMTPEnabled()
    {
        ((MtpOutdoorFeatureScript)Script).ResetEnabled(ReadNode);
    }
    #endregion Private Methods
}
