/*
 * Moves a line-switch feature's settings between its view model and three other forms: a
 * FeatureData file record made of named single-row DataTables, read and write requests sent
 * through the feature's script object, and data the script reports back. GetFeatureData builds the
 * tables for saving. SetFeatureData converts an older record with LineSwitchConversion, checks
 * that the required items are present, and fills a clone of the model, so the live model is left
 * untouched. The Read and Write methods send script calls one item at a time, and
 * HandleFeatureDataReceived stores the results in TempModel instead of Model. Which items exist
 * depends on the model's HasEnabled, HasFadeValues and HasSecondEnabled flags, and for device
 * access on the runtime type of Script.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using System.Data;
using Utility;
using FeatureGenerics;
using FeatureLineSwitch;
using System.Collections.Generic;
using System;

/// <summary>
/// Members used here but not declared here, such as Model, TempModel, Script, FeatureId,
/// ExecuteReadWriteFunction, ReadNode, WriteNode and InvokeErrorMessage, come from the base class.
/// </summary>
internal class LineSwitchDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// The base receives the model and the LineSwitch feature set and holds the model as Model.
    /// </summary>
    public LineSwitchDataHandler(LineSwitchViewModel model) : base(model, FeatureSet.LineSwitch)
    {

    }

    /// <summary>
    /// Typed view of Model; the cast throws InvalidCastException if Model is some other type. In
    /// SetFeatureData a local named vm hides this property, so that method reaches it as this.vm.
    /// </summary>
    private LineSwitchViewModelData vm
    {
        get { return (LineSwitchViewModelData)Model; }
    }

    /// <summary>
    /// Typed view of TempModel, which HandleFeatureDataReceived fills with values received from the
    /// script.
    /// </summary>
    private LineSwitchViewModelData vmTemp
    {
        get { return (LineSwitchViewModelData)TempModel; }
    }

    #region IFileFeatureDataHandler

    /// <summary>
    /// Whether saving is allowed depends only on the model's own validity flag.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// bool allowSaving valid for this feature
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The record is created before any checks, so the early returns still give the caller a
        // record with id, extension and version but no items, never null.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model reports an error and returns the empty record.
        if (vm.IsValid == false)
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(msg, null);
            return data;
        }

        if (allowSaving == false)
            return data;

        // Enabled
        if (vm.HasEnabled == true)
        {
            // Each item is a table with a single column of the same name and one row, which is
            // where SetFeatureData later reads it from (Rows[0]).
            DataTable dtEnabled = new DataTable(FeatureSet.LineSwitch.Enabled);
            dtEnabled.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));

            FeatureItemData enabledData = new FeatureItemData()
            {
                ItemName = FeatureSet.LineSwitch.Enabled,
                FeatureData = dtEnabled
            };

            dtEnabled.Rows.Add(vm.FeatureEnabled);
            data.ItemData.Add(enabledData.ItemName, enabledData);
        }

        // Values
        DataTable dtValues = new DataTable(FeatureSet.LineSwitch.Values);
        dtValues.Columns.Add(FeatureSet.LineSwitch.LowVoltageLevel, typeof(int));
        dtValues.Columns.Add(FeatureSet.LineSwitch.HighVoltageLevel, typeof(int));

        FeatureItemData valuesData = new FeatureItemData()
        {
            ItemName = FeatureSet.LineSwitch.Values,
            FeatureData = dtValues
        };

        dtValues.Rows.Add(vm.LowVoltageLevel.Value, vm.HighVoltageLevel.Value);
        data.ItemData.Add(valuesData.ItemName, valuesData);

        // Fade values
        if (vm.HasFadeValues == true)
        {
            DataTable dtFadeValues = new DataTable(FeatureSet.LineSwitch.FadeValues);
            dtFadeValues.Columns.Add(FeatureSet.LineSwitch.FadeOnTime, typeof(int));
            dtFadeValues.Columns.Add(FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
            dtFadeValues.Columns.Add(FeatureSet.LineSwitch.FadeOffTime, typeof(int));

            FeatureItemData fadeValuesData = new FeatureItemData()
            {
                ItemName = FeatureSet.LineSwitch.FadeValues,
                FeatureData = dtFadeValues
            };

            dtFadeValues.Rows.Add(vm.FadeOnTime.Value, vm.SwitchOffDelayTime.Value, vm.FadeOffTime.Value);
            data.ItemData.Add(fadeValuesData.ItemName, fadeValuesData);
        }

        // A model without a second level saves none of the three level-two items and the method
        // ends here.
        if (vm.HasSecondEnabled == false)
            return data;

        // Each level-two setting gets its own table and key, matching the separate ContainsKey
        // lookups in SetFeatureData.
        DataTable dtLTEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        dtLTEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));

        FeatureItemData ltEnabled = new FeatureItemData()
        {
            ItemName = FeatureSet.LineSwitch.LevelTwoEnabled,
            FeatureData = dtLTEnabled
        };

        dtLTEnabled.Rows.Add(vm.LevelTwoEnabled.Value);
        data.ItemData.Add(ltEnabled.ItemName, ltEnabled);

        DataTable dtLTDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        dtLTDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));

        FeatureItemData ltDelayTime = new FeatureItemData()
        {
            ItemName = FeatureSet.LineSwitch.LevelTwoDelayTime,
            FeatureData = dtLTDelayTime
        };

        dtLTDelayTime.Rows.Add(vm.LevelTwoSwitchOffDelayTime.Value);
        data.ItemData.Add(ltDelayTime.ItemName, ltDelayTime);

        DataTable dtLTValue = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        dtLTValue.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));

        FeatureItemData ltvalue = new FeatureItemData()
        {
            ItemName = FeatureSet.LineSwitch.LevelTwoValue,
            FeatureData = dtLTValue
        };

        dtLTValue.Rows.Add(vm.LevelTwo.Value);
        data.ItemData.Add(ltvalue.ItemName, ltvalue);

        return data;
    }

    /// <summary>
    /// Returns a new, validated view model built from the record, or null after reporting an error.
    /// No error leaves Model changed.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // The record is brought up to the current model's version.
        int version = Model.FeatureVersion;
        IFeatureConversion conversion = new LineSwitchConversion();

        // Loading goes on only when the conversion says it is possible. The record is read after
        // ConvertData, so whatever that call changes in it is what gets loaded.
        bool conversionPossible = conversion.ConversionPossible(data, version);
        if (conversionPossible == true)
        {
            // convert data from old version to new one
            List<string> addedChangedProperties = new List<string>();
            try
            {
                conversion.ConvertData(data, version, addedChangedProperties);
            }
            catch (Exception)
            {
                // An exception during conversion is reported as invalid loaded data and loading
                // stops.
                string msg = string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
                InvokeErrorMessage(msg, null);
                return null;
            }
        }
        else
        {
            // no conversion possible so the data can't be loaded
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                       data.FeatureId, data.FeatureVersion);
            InvokeErrorMessage(msg, null);
            return null;
        }

        // Values is required in every case, because GetFeatureData always writes it.
        if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.Values) == false)
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(msg, null);
            return null;
        }

        // Everything below fills the clone. The remaining checks all come before any value is
        // copied, so a rejected record leaves nothing half-loaded.
        LineSwitchViewModelData vm = (LineSwitchViewModelData)Model.Clone();

        // The fade item is required only when the model supports fade values.
        if (vm.HasFadeValues == true)
        {
            if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.FadeValues) == false)
            {
                string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(msg, null);
                return null;
            }
        }

        // The Enabled item is required whenever the model has it, even if allowLoadingEnabled is
        // false.
        if (Model.HasEnabled == true)
        {
            if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.Enabled) == false)
            {
                string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(msg, null);
                return null;
            }
        }

        // A model without a second level refuses a record whose LevelTwoEnabled is true, but
        // accepts one where it is false or missing. Example: HasSecondEnabled false and a stored
        // LevelTwoEnabled of true means an error and null.
        if (this.vm.HasSecondEnabled == false)
        {
            if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoEnabled) == true)
            {
                bool enabled = (bool)data.ItemData[FeatureSet.LineSwitch.LevelTwoEnabled].FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled];
                if (enabled == true)
                {
                    string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                    InvokeErrorMessage(msg, null);
                    return null;
                }
            }
            
        }

        // The enabled state is copied only when the model has it and the caller allows it;
        // otherwise the clone keeps its current value.
        if ((Model.HasEnabled == true) && (allowLoadingEnabled == true))
        {
            FeatureItemData enabled = data.ItemData[FeatureSet.LineSwitch.Enabled];
            vm.FeatureEnabled = (bool)enabled.FeatureData.Rows[0][FeatureSet.LineSwitch.Enabled];
        }

        // With allowLoadingConfiguration false, the clone keeps every configuration value it
        // already had.
        if (allowLoadingConfiguration == true)
        {
            FeatureItemData values = data.ItemData[FeatureSet.LineSwitch.Values];
            // MinDimLevel is not part of the file record, so the value in the live model is
            // carried over.
            vm.MinDimLevel.Value = this.vm.MinDimLevel.Value;
            // These casts unbox the cell, so the column must hold an int exactly; anything else
            // throws, and no exception here is caught.
            vm.HighVoltageLevel.Value = (int)values.FeatureData.Rows[0][FeatureSet.LineSwitch.HighVoltageLevel];
            vm.LowVoltageLevel.Value = (int)values.FeatureData.Rows[0][FeatureSet.LineSwitch.LowVoltageLevel];

            if (vm.HasFadeValues == true)
            {
                FeatureItemData fadeValues = data.ItemData[FeatureSet.LineSwitch.FadeValues];
                vm.SwitchOffDelayTime.Value = (int)fadeValues.FeatureData.Rows[0][FeatureSet.LineSwitch.SwitchOffDelayTime];
                vm.FadeOnTime.Value = (int)fadeValues.FeatureData.Rows[0][FeatureSet.LineSwitch.FadeOnTime];
                vm.FadeOffTime.Value = (int)fadeValues.FeatureData.Rows[0][FeatureSet.LineSwitch.FadeOffTime];
            }

            // Level-two items are optional here. A missing LevelTwoEnabled becomes false, while a
            // missing delay time or value keeps the clone's current value.
            if (vm.HasSecondEnabled == true)
            {
                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoEnabled) == true)
                {
                    FeatureItemData ltEnabled = data.ItemData[FeatureSet.LineSwitch.LevelTwoEnabled];
                    vm.LevelTwoEnabled.Value = (bool)ltEnabled.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled];
                }
                else
                    vm.LevelTwoEnabled.Value = false;
                

                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoDelayTime) == true)
                {
                    FeatureItemData ltDelayTime = data.ItemData[FeatureSet.LineSwitch.LevelTwoDelayTime];
                    vm.LevelTwoSwitchOffDelayTime.Value = (int)ltDelayTime.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoDelayTime];
                }

                if (data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoValue) == true)
                {
                    FeatureItemData ltValue = data.ItemData[FeatureSet.LineSwitch.LevelTwoValue];
                    vm.LevelTwo.Value = (int)ltValue.FeatureData.Rows[0][FeatureSet.LineSwitch.LevelTwoValue];
                }
            }
        }

        // The returned model's validity reflects the loaded values, and the caller decides what to
        // do with an invalid result.
        vm.Validate();
        return vm;
    }

    #endregion

    #region IFeatureDataHandler

    /// <summary>
    /// Each request is paired with a name that HandleFeatureDataReceived dispatches on. MinDimLevel
    /// and Values are requested for every script, and the cast throws if Script is not a
    /// LineSwitchScript.
    /// </summary>
    public override void ReadConfiguration()
    {
        var lineSwitchScript = (LineSwitchScript)Script;
        ExecuteReadWriteFunction(() => { lineSwitchScript.RefreshMinDimLevel(ReadNode); },
            FeatureSet.LineSwitch.MinDimLevel);
        ExecuteReadWriteFunction(() => { lineSwitchScript.RefreshValues(ReadNode); },
            FeatureSet.LineSwitch.Values);

        // Fade values are read only when the script is a FadeSwitchFeature.
        if (Script is FadeSwitchFeature lineSwitchScriptV2)
        {
            ExecuteReadWriteFunction(() => { lineSwitchScriptV2.RefreshFadeValues(ReadNode); },
                FeatureSet.LineSwitch.FadeValues);
        }

        // Level-two items are read only when the script is a LineSwitchFeature2, whatever the
        // model's HasSecondEnabled flag says.
        if (Script is LineSwitchFeature2 lineSwitchScriptV4)
        {
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.RefreshEnabled(ReadNode); },
                FeatureSet.LineSwitch.LevelTwoEnabled);
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.RefreshDelayTime(ReadNode); },
                FeatureSet.LineSwitch.LevelTwoDelayTime);
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.RefreshValue(ReadNode); },
                FeatureSet.LineSwitch.LevelTwoValue);
        }
    }

    /// <summary>
    /// A model without an enabled setting sends no request.
    /// </summary>
    public override void ReadEnabled()
    {
        if (Model.HasEnabled == false) return;

        // Here Script is cast to LineSwitchFeature, a different type from the one cast to in
        // ReadConfiguration and WriteConfiguration.
        var lineSwitchScript = (LineSwitchFeature)Script;

        ExecuteReadWriteFunction(() => { lineSwitchScript.RequestLineSwitchRead(ReadNode); }, 
            FeatureSet.LineSwitch.Enabled);
    }

    /// <summary>
    /// Values written come from Model. MinDimLevel is read but never written.
    /// </summary>
    public override void WriteConfiguration()
    {
        var lineSwitchScript = (LineSwitchScript)Script;
        // SetLevelRange takes high before low, the reverse of the column order in the saved Values
        // table.
        ExecuteReadWriteFunction(() => { lineSwitchScript.SetLevelRange(vm.HighVoltageLevel.Value, vm.LowVoltageLevel.Value, 
            WriteNode); }, FeatureSet.LineSwitch.Values);

        if (Script is FadeSwitchFeature lineSwitchScriptV2)
        {
            // Arguments are FadeOnTime, SwitchOffDelayTime, FadeOffTime.
            ExecuteReadWriteFunction(() => { lineSwitchScriptV2.QueueFadeWrite(vm.FadeOnTime.Value, vm.SwitchOffDelayTime.Value,
            vm.FadeOffTime.Value, WriteNode); }, FeatureSet.LineSwitch.FadeValues);
        }

        // As with reading, level-two writes depend only on the script type.
        if (Script is LineSwitchFeature2 lineSwitchScriptV4)
        {
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.SetEnabled(vm.LevelTwoEnabled.Value, WriteNode); },
                FeatureSet.LineSwitch.LevelTwoEnabled);
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.SetDelayTime(vm.LevelTwoSwitchOffDelayTime.Value, WriteNode); },
                FeatureSet.LineSwitch.LevelTwoDelayTime);
            ExecuteReadWriteFunction(() => { lineSwitchScriptV4.SetValue(vm.LevelTwo.Value, WriteNode); },
                FeatureSet.LineSwitch.LevelTwoValue);
        }
    }

    public override void WriteEnabled()
    {
        if (Model.HasEnabled == false) return;

        var lineSwitchScript = (LineSwitchFeature)Script;

        // The enabled state written comes from Model, not TempModel.
        ExecuteReadWriteFunction(() => { lineSwitchScript.QueueLineSwitchWrite(Model.FeatureEnabled, WriteNode); },
            FeatureSet.LineSwitch.Enabled);
    }

    #endregion

    /// <summary>
    /// Stores one received item in TempModel, chosen by name; a name matching no branch changes
    /// nothing. Every branch reads the first row, so the table must have at least one row and the
    /// named columns.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The table is fetched before the name is checked, so it is fetched even for names that
        // are then ignored.
        DataTable data = Script.GetData(featureName);

        if (featureName == FeatureSet.LineSwitch.Enabled)
        {
            bool val = (bool)data.Rows[0][FeatureSet.LineSwitch.Enabled];
            vmTemp.FeatureEnabled = val;
        }
        else if (featureName == FeatureSet.LineSwitch.MinDimLevel)
        {
            int val = (int)data.Rows[0][FeatureSet.LineSwitch.MinDimLevel];
            vmTemp.MinDimLevel.Value = val;
        }
        else if (featureName == FeatureSet.LineSwitch.Values)
        {
            // Both values are read before either is assigned.
            int lowVoltage = (int)data.Rows[0][FeatureSet.LineSwitch.LowVoltageLevel];
            int highVoltage = (int)data.Rows[0][FeatureSet.LineSwitch.HighVoltageLevel];
            vmTemp.LowVoltageLevel.Value = lowVoltage;
            vmTemp.HighVoltageLevel.Value = highVoltage;
        }
        else if (featureName == FeatureSet.LineSwitch.FadeValues)
        {
            // Columns are read by name, so the order of these reads and assignments does not
            // matter.
            int fadeOnTime = (int)data.Rows[0][FeatureSet.LineSwitch.FadeOnTime];
            int switchOffDelayTime = (int)data.Rows[0][FeatureSet.LineSwitch.SwitchOffDelayTime];
            int fadeOffTime = (int)data.Rows[0][FeatureSet.LineSwitch.FadeOffTime];
            vmTemp.FadeOnTime.Value = fadeOnTime;
            vmTemp.FadeOffTime.Value = fadeOffTime;
            vmTemp.SwitchOffDelayTime.Value = switchOffDelayTime;
        }
        else if(featureName == FeatureSet.LineSwitch.LevelTwoEnabled)
        {
            // A bool is unboxed here, matching the bool column in the saved LevelTwoEnabled table.
            bool val = (bool)data.Rows[0][FeatureSet.LineSwitch.LevelTwoEnabled];
            vmTemp.LevelTwoEnabled.Value = val;
        }
        else if (featureName == FeatureSet.LineSwitch.LevelTwoDelayTime)
        {
            int val = (int)data.Rows[0][FeatureSet.LineSwitch.LevelTwoDelayTime];
            vmTemp.LevelTwoSwitchOffDelayTime.Value = val;
        }
        else if (featureName == FeatureSet.LineSwitch.LevelTwoValue)
        {
            int val = (int)data.Rows[0][FeatureSet.LineSwitch.LevelTwoValue];
            vmTemp.LevelTwo.Value = val;
        }
    }
}
