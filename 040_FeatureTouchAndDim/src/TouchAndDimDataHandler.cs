/*
 * Moves the touch-and-dim settings between a view model, a versioned set of single-row DataTables
 * used for files, and the device script. GetFeatureData turns Model into one table per item, and
 * each higher feature version adds more items. SetFeatureData checks and converts loaded data,
 * copies it onto a clone of Model, and validates the clone. ReadConfiguration and
 * WriteConfiguration queue requests on whichever script interfaces Script implements, and
 * HandleFeatureDataReceived copies the replies into TempModel. Brown-out level and power-on CCT
 * both depend on the same UseLastKnownLevel flag, which swaps the stored number for a reserved
 * value.
 */
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureTouchAndDim;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

class TouchAndDimDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Reserved value stored as BrownOutLevel when UseLastKnownLevel is true. When this value is
    /// read back from a file or the device, the flag is set and the numeric level is left as it
    /// was.
    /// </summary>
    private const int BrownOutLevel_LastKnown = 6;
    /// <summary>
    /// Reserved value stored as PowerOnCCT when UseLastKnownLevel is true. When it is read back,
    /// SetFeatureData leaves PowerOnCCT unchanged and does not use it to set the flag.
    /// </summary>
    private const int PowerOnCCT_LastKnown = 7;

    public TouchAndDimDataHandler(TouchAndDimViewModel viewModel) : base(viewModel, FeatureSet.TouchAndDim)
    {
    }

    /// <summary>
    /// Casts the base model, so the base must hold a TouchAndDimViewModelData or an
    /// InvalidCastException is thrown on first use.
    /// </summary>
    private TouchAndDimViewModelData Model => ((TouchAndDimViewModelData)base.Model);
    private TouchAndDimViewModelData TempModel => ((TouchAndDimViewModelData)base.TempModel);

    /// <summary>
    /// Saving is allowed only when the current Model reports itself valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Always returns a FeatureData with header fields set. When the model is invalid, or
    /// allowSaving is false, ItemData stays empty.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        // An invalid model raises an error message but still returns the header-only object rather
        // than null.
        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string description = null;
            InvokeErrorMessage(errorMessage, description);
            return data;
        }

        // The nesting makes each version a superset of the one before. Version 1 writes
        // BrownOutLevel, version 2 adds IgnoreToggleLimits, version 3 adds Enabled, and version 4
        // or higher adds PowerOnCCT and TWEnabled.
        if (allowSaving)
        {
            {
                DataTable Featuretouchanddim_ConfigurationTable_BrownOutLevel_Table = new DataTable();
                DataColumn Featuretouchanddim_ConfigurationTable_BrownOutLevel_Column = Featuretouchanddim_ConfigurationTable_BrownOutLevel_Table.Columns.Add(FeatureSet.TouchAndDim.BrownOutLevel, typeof(int));
                // For example, with UseLastKnownLevel true and BrownOutLevel 3, the row holds 6.
                // With the flag false, it holds 3.
                Featuretouchanddim_ConfigurationTable_BrownOutLevel_Table.Rows.Add(Model.UseLastKnownLevel.Value ? BrownOutLevel_LastKnown : Model.BrownOutLevel.Value);
                FeatureItemData Featuretouchanddim_ConfigurationTable_BrownOutLevel_Item = new FeatureItemData { ItemName = FeatureSet.TouchAndDim.BrownOutLevel, FeatureData = Featuretouchanddim_ConfigurationTable_BrownOutLevel_Table };
                data.ItemData.Add(Featuretouchanddim_ConfigurationTable_BrownOutLevel_Item.ItemName, Featuretouchanddim_ConfigurationTable_BrownOutLevel_Item);
            }
            if (Model.FeatureVersion > 1)
            {
                {
                    DataTable Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Table = new DataTable();
                    DataColumn Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Column = Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Table.Columns.Add(FeatureSet.TouchAndDim.IgnoreToggleLimits, typeof(bool));
                    Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Table.Rows.Add(Model.IgnoreToggleLimits.Value);
                    FeatureItemData Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Item = new FeatureItemData { ItemName = FeatureSet.TouchAndDim.IgnoreToggleLimits, FeatureData = Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Table };
                    data.ItemData.Add(Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Item.ItemName, Featuretouchanddim_ConfigurationTable_IgnoreToggleLimits_Item);
                }
                if (Model.FeatureVersion > 2)
                {
                    {
                        DataTable Featuretouchanddim_ConfigurationTable_Enabled_Table = new DataTable();
                        DataColumn Featuretouchanddim_ConfigurationTable_Enabled_Column = Featuretouchanddim_ConfigurationTable_Enabled_Table.Columns.Add(FeatureSet.TouchAndDim.Enabled, typeof(bool));
                        // FeatureEnabled is a plain property, unlike the other items, which are
                        // read through .Value.
                        Featuretouchanddim_ConfigurationTable_Enabled_Table.Rows.Add(Model.FeatureEnabled);
                        FeatureItemData Featuretouchanddim_ConfigurationTable_Enabled_Item = new FeatureItemData { ItemName = FeatureSet.TouchAndDim.Enabled, FeatureData = Featuretouchanddim_ConfigurationTable_Enabled_Table };
                        data.ItemData.Add(Featuretouchanddim_ConfigurationTable_Enabled_Item.ItemName, Featuretouchanddim_ConfigurationTable_Enabled_Item);
                    }
                    if (Model.FeatureVersion > 3)
                    {
                        {
                            DataTable Featuretouchanddim_ConfigurationTable_PowerOnCCT_Table = new DataTable();
                            DataColumn Featuretouchanddim_ConfigurationTable_PowerOnCCT_Column = Featuretouchanddim_ConfigurationTable_PowerOnCCT_Table.Columns.Add(FeatureSet.TouchAndDim.PowerOnCCT, typeof(int));
                            // Uses the brown-out UseLastKnownLevel flag, so setting that flag also
                            // writes the PowerOnCCT reserved value of 7.
                            Featuretouchanddim_ConfigurationTable_PowerOnCCT_Table.Rows.Add(Model.UseLastKnownLevel.Value ? PowerOnCCT_LastKnown : Model.PowerOnCCT.Value);
                            FeatureItemData Featuretouchanddim_ConfigurationTable_PowerOnCCT_Item = new FeatureItemData { ItemName = FeatureSet.TouchAndDim.PowerOnCCT, FeatureData = Featuretouchanddim_ConfigurationTable_PowerOnCCT_Table };
                            data.ItemData.Add(Featuretouchanddim_ConfigurationTable_PowerOnCCT_Item.ItemName, Featuretouchanddim_ConfigurationTable_PowerOnCCT_Item);
                        }
                        {
                            DataTable Featuretouchanddim_ConfigurationTable_TWEnabled_Table = new DataTable();
                            DataColumn Featuretouchanddim_ConfigurationTable_TWEnabled_Column = Featuretouchanddim_ConfigurationTable_TWEnabled_Table.Columns.Add(FeatureSet.TouchAndDim.TWEnabled, typeof(bool));
                            Featuretouchanddim_ConfigurationTable_TWEnabled_Table.Rows.Add(Model.TouchAndDimTWEnabled.Value);
                            FeatureItemData Featuretouchanddim_ConfigurationTable_TWEnabled_Item = new FeatureItemData { ItemName = FeatureSet.TouchAndDim.TWEnabled, FeatureData = Featuretouchanddim_ConfigurationTable_TWEnabled_Table };
                            data.ItemData.Add(Featuretouchanddim_ConfigurationTable_TWEnabled_Item.ItemName, Featuretouchanddim_ConfigurationTable_TWEnabled_Item);
                        }
                    }
                }
            }
        }
        return data;
    }

    /// <summary>
    /// Returns a validated clone of Model filled from data, or null after raising an error message.
    /// The two flags decide whether the Enabled item and the configuration items are applied.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        TouchAndDimViewModelData targetModel;

        // BrownOutLevel is required for every version, so its absence rejects the data before any
        // version handling.
        if (!data.ItemData.ContainsKey(FeatureSet.TouchAndDim.BrownOutLevel))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string description = null;
            InvokeErrorMessage(errorMessage, description);
            return null;
        }

        // When the data comes from a newer version than the model, a TWEnabled item whose first
        // row is true rejects the load. A false value or a missing item continues to conversion.
        if (data.FeatureVersion > base.Model.FeatureVersion)
        {
            if (data.ItemData.ContainsKey(FeatureSet.TouchAndDim.TWEnabled))
            {
                DataTable FeatuerTouchAndDim_ConfigurationTable_TWEnabled_Table = data.ItemData[FeatureSet.TouchAndDim.TWEnabled].FeatureData as DataTable;
                var newTWEnabled = (bool)FeatuerTouchAndDim_ConfigurationTable_TWEnabled_Table.Rows[0][FeatureSet.TouchAndDim.TWEnabled];
                if (newTWEnabled)
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                    return null;
                }
            }
        }

        // Brings data to the model's version through TouchAndDimConversion. This step must run
        // before the key checks and reads below, which assume the model's item layout.
        if (!CheckVersionAndPerformDataConversion(data, base.Model.FeatureVersion))
        {
            return null;
        }

        targetModel = (TouchAndDimViewModelData)Model.Clone();

        // Confirms that the items required by the clone's version are present, so the Enabled and
        // IgnoreToggleLimits lookups below can index ItemData directly.
        if (!CheckVersionAndPerformDataConversion(data, targetModel))
        {
            return null;
        }

        // Enabled exists only from version 3 on, which is why older models skip it even when
        // allowLoadingEnabled is set.
        if ((allowLoadingEnabled) && (targetModel.FeatureVersion > 2))
        {
            {
                DataTable FeatureTouchAndDim_ConfigurationTable_Enabled_Table = data.ItemData[FeatureSet.TouchAndDim.Enabled].FeatureData as DataTable;
                targetModel.FeatureEnabled = (bool)FeatureTouchAndDim_ConfigurationTable_Enabled_Table.Rows[0][FeatureSet.TouchAndDim.Enabled];
            }
        }

        if (allowLoadingConfiguration)
        {
            {
                DataTable FeatureTouchAndDim_ConfigurationTable_BrownOutLevel_Table = data.ItemData[FeatureSet.TouchAndDim.BrownOutLevel].FeatureData as DataTable;
                int targetValue = (int)FeatureTouchAndDim_ConfigurationTable_BrownOutLevel_Table.Rows[0][FeatureSet.TouchAndDim.BrownOutLevel];
                // For example, a stored 6 keeps the cloned BrownOutLevel and sets
                // UseLastKnownLevel to true. A stored 4 sets the level to 4 and the flag to false.
                if (targetValue != BrownOutLevel_LastKnown)
                {
                    targetModel.BrownOutLevel.Value = targetValue;
                }
                targetModel.UseLastKnownLevel.Value = (targetValue == BrownOutLevel_LastKnown);
            }
            if (targetModel.FeatureVersion > 1)
            {
                {
                    DataTable FeatureTouchAndDim_ConfigurationTable_IgnoreToggleLimits_Table = data.ItemData[FeatureSet.TouchAndDim.IgnoreToggleLimits].FeatureData as DataTable;
                    bool targetValue = (bool)FeatureTouchAndDim_ConfigurationTable_IgnoreToggleLimits_Table.Rows[0][FeatureSet.TouchAndDim.IgnoreToggleLimits];
                    targetModel.IgnoreToggleLimits.Value = targetValue;
                }
            }
            // TWEnabled and PowerOnCCT are read by key without the presence check used for the
            // other items.
            if (targetModel.FeatureVersion > 3)
            {
                {
                    DataTable FeatureTouchAndDim_ConfigurationTable_TWEnabled_Table = data.ItemData[FeatureSet.TouchAndDim.TWEnabled].FeatureData as DataTable;
                    bool targetValue = (bool)FeatureTouchAndDim_ConfigurationTable_TWEnabled_Table.Rows[0][FeatureSet.TouchAndDim.TWEnabled];
                    targetModel.TouchAndDimTWEnabled.Value = targetValue;
                }
                {
                    DataTable FeatureTouchAndDim_ConfigurationTable_PowerOnCCT_Table = data.ItemData[FeatureSet.TouchAndDim.PowerOnCCT].FeatureData as DataTable;
                    int targetValue = (int)FeatureTouchAndDim_ConfigurationTable_PowerOnCCT_Table.Rows[0][FeatureSet.TouchAndDim.PowerOnCCT];
                    // A stored 7 keeps the cloned PowerOnCCT. The last-known flag comes only from
                    // the brown-out value handled above.
                    if (targetValue != PowerOnCCT_LastKnown)
                    {
                        targetModel.PowerOnCCT.Value = targetValue;
                    }
                }
            }
        }

        //Validate the new values
        targetModel.Validate();
        return targetModel;
    }

    /// <summary>
    /// Does nothing unless Script is a TouchAndDimFeature.
    /// </summary>
    public override void ReadEnabled()
    {
        TouchAndDimFeature script = Script as TouchAndDimFeature;
        if (script != null)
        {
            // The item name passed with each request is the same one HandleFeatureDataReceived
            // later uses to tell the replies apart.
            ExecuteReadWriteFunction(() => script.QueueRead(ReadNode), FeatureSet.TouchAndDim.Enabled);
        }
    }

    /// <summary>
    /// The brown-out read is always queued through a direct cast, so a Script that is not a
    /// BrownOutScriptBase throws here. The later reads depend on separate type checks, and each one
    /// can be skipped on its own.
    /// </summary>
    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(() => ((BrownOutScriptBase)Script).RequestBrownOutRead(ReadNode), FeatureSet.TouchAndDim.BrownOutLevel);

        IgnoreToggleLimitsScript touchAndDimScriptV2 = Script as IgnoreToggleLimitsScript;
        if (touchAndDimScriptV2 != null)
        {
            ExecuteReadWriteFunction(() => touchAndDimScriptV2.RequestIgnoreToggleRead(ReadNode), FeatureSet.TouchAndDim.IgnoreToggleLimits);
        }

        // The TW-enabled and power-on CCT reads are queued only when Script also implements
        // TouchAndDimNetworkFeature.
        TouchAndDimNetworkFeature touchAndDimScriptV4 = Script as TouchAndDimNetworkFeature;
        if (touchAndDimScriptV4 != null)
        {
            ExecuteReadWriteFunction(() => touchAndDimScriptV4.RequestTwEnabled(ReadNode), FeatureSet.TouchAndDim.TWEnabled);
            ExecuteReadWriteFunction(() => touchAndDimScriptV4.RequestPowerOnCct(ReadNode), FeatureSet.TouchAndDim.PowerOnCCT);
        }
    }

    public override void WriteEnabled()
    {
        TouchAndDimFeature script = Script as TouchAndDimFeature;
        if (script != null)
        {
            ExecuteReadWriteFunction(() => script.QueueWrite(Model.FeatureEnabled, WriteNode), FeatureSet.TouchAndDim.Enabled);
        }
    }

    /// <summary>
    /// Mirrors ReadConfiguration: the brown-out write is unconditional, and the other writes depend
    /// on the script's type.
    /// </summary>
    public override void WriteConfiguration()
    {
        BrownOutScriptBase script = (BrownOutScriptBase)Script;
        // For example, with UseLastKnownLevel false and BrownOutLevel 2, the device receives 2.
        // With the flag true, it receives 6.
        ExecuteReadWriteFunction(() => script.RequestBrownOutWrite((!Model.UseLastKnownLevel.Value) ? Model.BrownOutLevel.Value : BrownOutLevel_LastKnown, WriteNode), FeatureSet.TouchAndDim.BrownOutLevel);

        IgnoreToggleLimitsScript touchAndDimScriptV2 = Script as IgnoreToggleLimitsScript;
        if (touchAndDimScriptV2 != null)
        {
            ExecuteReadWriteFunction(() => touchAndDimScriptV2.RequestIgnoreToggleWrite(Model.IgnoreToggleLimits.Value, WriteNode), FeatureSet.TouchAndDim.IgnoreToggleLimits);
        }

        TouchAndDimNetworkFeature touchAndDimScriptV4 = Script as TouchAndDimNetworkFeature;
        if (touchAndDimScriptV4 != null)
        {
            ExecuteReadWriteFunction(() => touchAndDimScriptV4.QueueTwEnabledWrite(Model.TouchAndDimTWEnabled.Value, WriteNode), FeatureSet.TouchAndDim.TWEnabled);
            // Power-on CCT follows the same brown-out flag: a true flag sends 7 whatever
            // PowerOnCCT holds.
            ExecuteReadWriteFunction(() => touchAndDimScriptV4.QueuePowerOnCctWrite((!Model.UseLastKnownLevel.Value) ? Model.PowerOnCCT.Value : PowerOnCCT_LastKnown, WriteNode), FeatureSet.TouchAndDim.PowerOnCCT);
        }
    }

    /// <summary>
    /// Routes a completed device read to the matching TempModel field by item name. Names that
    /// match none of the five items are ignored. Each branch reads only the first row of the table
    /// returned by Script.GetData.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.TouchAndDim.BrownOutLevel)
        {
            DataTable table = Script.GetData(featureName);

            int value = (int)DataRowExtensions.Field<int>(table.Rows[0], FeatureSet.TouchAndDim.BrownOutLevel);
            // Uses the same reserved-value rule as SetFeatureData, so a device reply of 6 sets the
            // flag instead of the level.
            if (value != BrownOutLevel_LastKnown)
            {
                TempModel.BrownOutLevel.Value = value;
            }
            TempModel.UseLastKnownLevel.Value = (value == BrownOutLevel_LastKnown);
        }
        else if (featureName == FeatureSet.TouchAndDim.IgnoreToggleLimits)
        {
            DataTable table = Script.GetData(featureName);

            bool value = (bool)DataRowExtensions.Field<bool>(table.Rows[0], FeatureSet.TouchAndDim.IgnoreToggleLimits);
            TempModel.IgnoreToggleLimits.Value = value;
        }
        else if (featureName == FeatureSet.TouchAndDim.Enabled)
        {
            DataTable table = Script.GetData(featureName);

            TempModel.FeatureEnabled = (bool)DataRowExtensions.Field<bool>(table.Rows[0], FeatureSet.TouchAndDim.Enabled);
        }
        else if (featureName == FeatureSet.TouchAndDim.PowerOnCCT)
        {
            DataTable table = Script.GetData(featureName);

            // Unlike the brown-out branch, there is no reserved-value check here, so a reply of 7
            // is stored as the CCT value itself.
            TempModel.PowerOnCCT.Value = (int)DataRowExtensions.Field<int>(table.Rows[0], FeatureSet.TouchAndDim.PowerOnCCT);
        }
        else if (featureName == FeatureSet.TouchAndDim.TWEnabled)
        {
            DataTable table = Script.GetData(featureName);

            bool value = (bool)DataRowExtensions.Field<bool>(table.Rows[0], FeatureSet.TouchAndDim.TWEnabled);
            TempModel.TouchAndDimTWEnabled.Value = value;
        }

    }

    /// <summary>
    /// Returns false after raising an error message when TouchAndDimConversion cannot convert data
    /// to targetVersion, or when ConvertData throws. Otherwise it returns true.
    /// </summary>
    private bool CheckVersionAndPerformDataConversion(FeatureData data, int targetVersion)
    {
        IFeatureConversion converter = new TouchAndDimConversion();

        if (converter.ConversionPossible(data, targetVersion))
        {
            List<string> errors = new List<string>();

            try
            {
                // The errors list is filled by the converter but not inspected afterwards; only an
                // exception counts as failure here.
                converter.ConvertData(data, targetVersion, errors);
            }
            catch (Exception)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return false;
            }
        }
        else
        {
            // Passes the data's version as a second format argument, which the other messages in
            // this class do not supply.
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks that the items needed by the model's version are present: IgnoreToggleLimits from
    /// version 2 and Enabled from version 3. Items added in version 4 are not checked here.
    /// </summary>
    private bool CheckVersionAndPerformDataConversion(FeatureData data, TouchAndDimViewModelData tempModelData)
    {
        if (tempModelData.FeatureVersion > 1)
        {
            if (!data.ItemData.ContainsKey(FeatureSet.TouchAndDim.IgnoreToggleLimits))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                return false;
            }
        }
        if (tempModelData.FeatureVersion > 2)
        {
            if (!data.ItemData.ContainsKey(FeatureSet.TouchAndDim.Enabled))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
                return false;
            }
        }

        return true;
    }
}
