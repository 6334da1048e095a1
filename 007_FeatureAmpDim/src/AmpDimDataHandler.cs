using FeatureAmpDim;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

// ############################################################################
class AmpDimDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    // ----------------------------------------------------------------------------
    public AmpDimDataHandler(AmpDimViewModel model)
                  : base(model, FeatureSet.AmpDim)
    {
    }

    // ----------------------------------------------------------------------------
    private AmpDimViewModelData DerivedModel
    {
        get { return (AmpDimViewModelData)Model; }
    }


    private AmpDimViewModelData DerivedTempModel
    {
        get { return (AmpDimViewModelData)TempModel; }
    }

    // ----------------------------------------------------------------------------
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    // ----------------------------------------------------------------------------
    public FeatureData GetFeatureData(bool allowSaving)
    {
        if (!DerivedModel.IsValid)
        {
            // Should NOT happen => all inputs have been checked when entering the values
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId),
                null);

            // An empty FeatureData with no items is returned instead of null, so callers still get
            // the id, extension and version.
            return new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        }

        // Get the feature data values
        FeatureData featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);


        #region Save enabled state

        // With saving disabled, only the header with the id, extension and version is returned.
        if (allowSaving)
        {
            if (Model.HasEnabled)
            {
                DataTable dataTable = new DataTable(FeatureSet.AmpDim.Enabled);
                dataTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
                dataTable.Rows.Add(Model.FeatureEnabled);

                FeatureItemData itemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.AmpDim.Enabled,
                    FeatureData = dataTable
                };

                featureData.ItemData.Add(itemData.ItemName, itemData);
            }
        }

        #endregion


        #region Save Values

        if (allowSaving)
        {
            // ------------------------------------------------------------------------
            DataTable dataTable = new DataTable(FeatureSet.AmpDim.Values);
            // Column names, not positions, are what SetFeatureData and HandleFeatureDataReceived
            // read back, so the column order here only has to match the argument order of the
            // Rows.Add call below.
            dataTable.Columns.Add(FeatureSet.AmpDim.StopLevel, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StopVoltage, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StartLevel, typeof(int));
            dataTable.Columns.Add(FeatureSet.AmpDim.StartVoltage, typeof(int));

            // Arguments map to the columns by position: stop level, stop voltage, start level,
            // start voltage. Swapping two of them stores each value under the other's name.
            dataTable.Rows.Add(DerivedModel.Values.StopLevel.Value,
                               DerivedModel.Values.StopVoltage.Value,
                               DerivedModel.Values.StartLevel.Value,
                               DerivedModel.Values.StartVoltage.Value);


            FeatureItemData itemData = new FeatureItemData()
            {
                ItemName = FeatureSet.AmpDim.Values,
                FeatureData = dataTable
            };

            featureData.ItemData.Add(itemData.ItemName, itemData);
        }

        #endregion

        return featureData;
    }


    // ----------------------------------------------------------------------------
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The Values item is required even when only the enabled flag is loaded, so a file without
        // it is rejected completely.
        if (!data.ItemData.ContainsKey(FeatureSet.AmpDim.Values))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Loading works on a clone, so the live model stays untouched until the caller takes the
        // returned view model.
        AmpDimViewModelData loadedVM = (AmpDimViewModelData)Model.Clone();


        if (allowLoadingEnabled)
        {
            if (Model.HasEnabled)
            {
                if (data.ItemData.ContainsKey(FeatureSet.AmpDim.Enabled))
                {
                    FeatureItemData featureItemEnabled = data.ItemData[FeatureSet.AmpDim.Enabled];
                    // Any row count other than one leaves the cloned enabled state unchanged.
                    if (featureItemEnabled.FeatureData.Rows.Count == 1)
                    {
                        loadedVM.FeatureEnabled = (bool)featureItemEnabled.FeatureData.Rows[0][FeatureSet.AmpDim.Enabled];
                    }
                }
            }
        }


        if (allowLoadingConfiguration)
        {
            // The indexer cannot throw here, because the method has already returned null when the
            // Values item is missing.
            FeatureItemData featureItemValues = data.ItemData[FeatureSet.AmpDim.Values];

            {
                // A table with zero or several rows is ignored, and the clone keeps the current
                // values for all four settings.
                if (featureItemValues.FeatureData.Rows.Count == 1)
                {
                    // The unboxing casts need the stored column type to be int exactly; a long or
                    // a DBNull cell throws InvalidCastException.
                    int stopLevel = (int)featureItemValues.FeatureData.Rows[0][FeatureSet.AmpDim.StopLevel];
                    int stopVoltage = (int)featureItemValues.FeatureData.Rows[0][FeatureSet.AmpDim.StopVoltage];
                    int startLevel = (int)featureItemValues.FeatureData.Rows[0][FeatureSet.AmpDim.StartLevel];
                    int startVoltage = (int)featureItemValues.FeatureData.Rows[0][FeatureSet.AmpDim.StartVoltage];

                    loadedVM.Values.StopLevel.Value = stopLevel;
                    loadedVM.Values.StopVoltage.Value = stopVoltage;
                    loadedVM.Values.StartLevel.Value = startLevel;
                    loadedVM.Values.StartVoltage.Value = startVoltage;
                }
            }
        }


        // The clone is validated after the values are set, so the caller can check IsValid on the
        // loaded result.
        loadedVM.Validate();

        return loadedVM;
    }







    #region IFeatureDataHandler



    // ----------------------------------------------------------------------------
    /// <summary>
    /// Reads on all ACMs the "AmpDim:Enabled" values. The IAmpDimScript::ReadEnabled
    /// functions has to be called (parameter boolean == true) in this process.
    /// Before (if necessary) further other operations could be performed
    /// (e.g. scripting::clear to clear the first array parameters) via a child
    /// class of FeatureGenericAsyncStartCommand.
    /// </summary>
    public override void ReadEnabled()
    {
        // Features without an enabled flag skip the device read entirely, which matches the save
        // and load paths.
        if (!Model.HasEnabled)
            return;

        AmpDimFeature2 ampdimScript = (AmpDimFeature2)Script;


        ExecuteReadWriteFunction((System.Action)(() =>
        {
            ampdimScript.GetAmpDimStatus(ReadNode);
        }), FeatureSet.AmpDim.Enabled);
    }


    // ----------------------------------------------------------------------------
    /// <summary>
    /// Reads on all ACMs the "AmpDim:Values..." values. The IAmpDimScript::ReadValues
    /// functions has to be called in this process.
    /// Before (if necessary) further other operations could be performed
    /// (e.g. scripting::clear to clear the first array parameters) via a child
    /// class of FeatureGenericAsyncStartCommand.
    /// </summary>
    public override void ReadConfiguration()
    {
        AmpDimFeature2 ampdimScript = (AmpDimFeature2)Script;


        ExecuteReadWriteFunction((System.Action)(() =>
        {
            ampdimScript.Amp_Dim_Behavior(ReadNode);
        }), FeatureSet.AmpDim.Values);
    }


    // ----------------------------------------------------------------------------
    /// <summary>
    /// Writes on all ACMs the "AmpDim:Enabled" values. The IAmpDimScript::WriteEnabled
    /// functions has to be called in this process.
    /// Before (if necessary) further other operations could be performed
    /// (e.g. scripting::clear to clear the first array parameters) via a child
    /// class of FeatureGenericAsyncStartCommand.
    /// </summary>
    public override void WriteEnabled()
    {
        if (!Model.HasEnabled)
            return;

        // The values are copied into locals before the delegate is built, so the write sends the
        // model state from the moment of the call.
        bool enabled = Model.FeatureEnabled;
        AmpDimFeature2 ampdimScript = (AmpDimFeature2)Script;


        ExecuteReadWriteFunction((System.Action)(() =>
       {
           ampdimScript.SetAmpDimStatus(enabled, WriteNode);
       }), FeatureSet.AmpDim.Enabled);
    }





    // ----------------------------------------------------------------------------
    /// <summary>
    /// Write on all ACMs the "AmpDim:Values..." values. The IAmpDimScript::ApplyAmpDimSettings
    /// functions has to be called in this process.
    /// Before (if necessary) further other operations could be performed
    /// (e.g. scripting::clear to clear the first array parameters) via a child
    /// class of FeatureGenericAsyncStartCommand.
    /// </summary>
    public override void WriteConfiguration()
    {
        // All four values are captured before the delegate runs. Note the argument order for
        // ApplyAmpDimSettings: start voltage, stop voltage, start level, stop level, which differs
        // from the column order in the saved file.
        int startVoltage = DerivedModel.Values.StartVoltage.Value;
        int stopvoltage = DerivedModel.Values.StopVoltage.Value;
        int startLevel = DerivedModel.Values.StartLevel.Value;
        int stopLevel = DerivedModel.Values.StopLevel.Value;
        AmpDimFeature2 ampdimScript = (AmpDimFeature2)Script;

        ExecuteReadWriteFunction(
            (System.Action)(() =>
            {
                ampdimScript.ApplyAmpDimSettings(startVoltage, stopvoltage, startLevel, stopLevel, WriteNode);
            }), FeatureSet.AmpDim.Values);
    }





    // ----------------------------------------------------------------------------
    /// <summary>
    /// Handles the reading of values (DataSetEntry) of the given feature.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Received device data goes into TempModel, not Model, so it is kept apart from the edited
        // settings.
        DataTable values = Script.GetData(featureName);


        #region AmpDim:Enabled

        if (featureName == FeatureSet.AmpDim.Enabled)
        {
            // Only the first row is read; an empty table throws IndexOutOfRangeException.
            DerivedTempModel.FeatureEnabled = (bool)values.Rows[0][FeatureSet.AmpDim.Enabled];
        }
        #endregion


        #region AmpDim:Values

        else if (featureName == FeatureSet.AmpDim.Values)
        {
            // The same int unboxing rule as for the file data applies to the table returned by the
            // device script.
            int stopLevel = (int)values.Rows[0][FeatureSet.AmpDim.StopLevel];
            int stopVoltage = (int)values.Rows[0][FeatureSet.AmpDim.StopVoltage];
            int startLevel = (int)values.Rows[0][FeatureSet.AmpDim.StartLevel];
            int startVoltage = (int)values.Rows[0][FeatureSet.AmpDim.StartVoltage];

            DerivedTempModel.Values.StopLevel.Value = stopLevel;
            DerivedTempModel.Values.StopVoltage.Value = stopVoltage;
            DerivedTempModel.Values.StartLevel.Value = startLevel;
            DerivedTempModel.Values.StartVoltage.Value = startVoltage;

        }
        #endregion
    }
    #endregion
}
