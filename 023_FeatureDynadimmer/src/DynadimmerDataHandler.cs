using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using static FeatureDynadimmer.DynadimmerViewModelData;

internal class DynadimmerDataHandler : FeatureGenerics.DataHandler.FeatureDataHandlerBase, IFileDataHandler
{
    #region CONSTRUCTORS

    public DynadimmerDataHandler(DynadimmerViewModel viewModel) : base(viewModel, FeatureSet.Dynadim)
    {
        viewModel.DemoPowerLevelChanged += ViewModel_DemoPowerLevelChanged;
    }

    #endregion

    #region PROPERTIES

    private DynadimmerViewModelData DynadimData
    {
        get
        {
            return (DynadimmerViewModelData)Model;
        }
    }

    private DynadimmerViewModelData DynadimTempData
    {
        get
        {
            return (DynadimmerViewModelData)TempModel;
        }
    }

    #endregion

    #region INTERFACE IMPLEMENTATION IFileDataHandler
    #region METHOD IsDataValidForSaving

    /// <summary>
    /// Returns true if current configuration is valid and can be saved to file.
    /// </summary>
    /// <returns>True if the current configuration can be written to file.</returns>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    #endregion

    #region METHOD GetFeatureData
    /// <summary>
    /// Reads current configuration and returns it as FeatureData object. This object can be saved to file.
    /// </summary>
    /// <returns>FeatureData organized object holding current configuration data for this feature.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still gives back a FeatureData with only its id and version, together
        // with an error message, so callers always get an object and never null.
        if(!DynadimData.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
            return data;
        }

        // With saving not allowed, the returned data holds only the header and no item tables.
        if (allowSaving)
        {
            if (DynadimData.HasEnabled)
            {
                DataTable EnabledTable = new DataTable(FeatureSet.Dynadim.Enabled);
                // The row is added before the column exists. DataTable extends existing rows when
                // a column is added, so setting the cell at index 0 works.
                EnabledTable.Rows.Add();
                EnabledTable.Columns.Add(FeatureSet.Dynadim.Enabled, typeof(bool));
                EnabledTable.Rows[0][FeatureSet.Dynadim.Enabled] = DynadimData.FeatureEnabled;
                FeatureItemData ItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.Dynadim.Enabled,
                    FeatureData = EnabledTable
                };
                data.ItemData.Add(ItemData.ItemName, ItemData);
            }

            DataTable ScenesTable = DynadimToDataTable(DynadimData);
            FeatureItemData ScenesItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Dynadim.Scenes,
                FeatureData = ScenesTable
            };
            data.ItemData.Add(ScenesItemData.ItemName, ScenesItemData);

            DataTable TimeBasedTable = new DataTable(FeatureSet.Dynadim.TimeBased);
            TimeBasedTable.Rows.Add();
            TimeBasedTable.Columns.Add(FeatureSet.Dynadim.TimeBased, typeof(bool));
            TimeBasedTable.Rows[0][FeatureSet.Dynadim.TimeBased] = DynadimData.TimeBased.Value;
            FeatureItemData TimeBasedItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Dynadim.TimeBased,
                FeatureData = TimeBasedTable
            };
            data.ItemData.Add(TimeBasedItemData.ItemName, TimeBasedItemData);

            DataTable MidnightLineTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
            MidnightLineTable.Rows.Add();
            MidnightLineTable.Columns.Add(FeatureSet.Dynadim.MidnightLine, typeof(int));
            MidnightLineTable.Rows[0][FeatureSet.Dynadim.MidnightLine] = DynadimData.MidnightOffset.Value;
            FeatureItemData MidnightItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Dynadim.MidnightLine,
                FeatureData = MidnightLineTable
            };
            data.ItemData.Add(MidnightItemData.ItemName, MidnightItemData);

            if (DynadimData.HasOverride)
            {
                DataTable OverrideTable = new DataTable(FeatureSet.Dynadim.Override);
                OverrideTable.Rows.Add();
                OverrideTable.Columns.Add(FeatureSet.Dynadim.Override, typeof(bool));
                OverrideTable.Rows[0][FeatureSet.Dynadim.Override] = DynadimData.OverrideEnabled.Value;
                FeatureItemData OverrideItemData = new FeatureItemData
                {
                    ItemName = FeatureSet.Dynadim.Override,
                    FeatureData = OverrideTable
                };
                data.ItemData.Add(OverrideItemData.ItemName, OverrideItemData);
            }
        }

        return data;
    }
    #endregion

    #region METHOD SetFeatureData
    /// <summary>
    /// Loades given FeatureData into this feature's model.
    /// </summary>
    /// <param name="data">FeatureData holding new loaded configuration.</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // check version for possible conversion
        if (!ConvertDataIfNecessary(data, Model.FeatureVersion))
        {
            // No conversion success, do not continue
            return null;
        }
        
        if(!ValidateDynadimValues(data))
        {
            // Presence of required table(s) not validated, do not continue
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Clone current values into temporary data container. We work only on temporary set and in sub methods 
        // and only commit to actual model after validating everything. This ensures no partially valid values
        // make into model.
        DynadimmerViewModelData tempModel = (DynadimmerViewModelData)Model.Clone();

        // Convert data to temporary model.
        // Validate enable state table and values validity.
        if (!ValidateEnableValues(data, tempModel)
            || !ValidateOverrideValues(data, tempModel))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return null;
        }

        // Check time based values and apply enabled state
        if (!ConvertTimeBasedData(data, tempModel)
            || !ConvertEnabledData(allowLoadingEnabled, data, tempModel))
        {
            // Enable state loading not allowed or data is not valid, do not continue
            return null;
        }

        // Check and apply rest of date from file and set current configuration as valid
        ConvertConfigurationData(allowLoadingConfiguration, data, tempModel);
        // InitTimeBasedValue runs after TimeBased and the schedule are set, so anything derived
        // from them is computed from the loaded values. Validate then sets the validity of the
        // returned model.
        tempModel.InitTimeBasedValue();
        tempModel.Validate();

        return tempModel;
    }
    #endregion

    #endregion
    #region INTERFACE IMPLEMENTATION IFeatureDataHandler
    #region METHOD ReadConfiguration

    /// <summary>
    /// Method for reading current configuration from device.
    /// Result (values from device) is put to this feature's model.
    /// </summary>
    public override void ReadConfiguration()
    {
        DynadimScript dynadimScript = (DynadimScript)Script;
        ExecuteReadWriteFunction(() => dynadimScript.RefreshMinDimLevel(ReadNode), FeatureSet.Dynadim.MinDimLevel);
        ExecuteReadWriteFunction(() => dynadimScript.RefreshMidnightLine(ReadNode), FeatureSet.Dynadim.MidnightLine);
        ExecuteReadWriteFunction(() => dynadimScript.RefreshScenes(ReadNode, DynadimData.MaxNumberOfScenes), FeatureSet.Dynadim.Scenes);
        if (DynadimData.TimeBasedType == DynadimTimeBased.Offset)
        {
            ExecuteReadWriteFunction(() => dynadimScript.RefreshTimeBased(ReadNode), FeatureSet.Dynadim.TimeBased);
        }

        // Override is handled only when the model reports it. The script must then be the
        // override-capable type, and a mismatch throws rather than skipping quietly.
        if(DynadimData.HasOverride) // If override is not available, it can't be read
        {
            if (!(dynadimScript is DynadimOverrideHandler scriptV2))
            {
                throw new InvalidCastException(string.Format(Strings.LocalizedString11, typeof(DynadimOverrideHandler)));
            }
            ExecuteReadWriteFunction(() => scriptV2.RequestOverrideRead(ReadNode), FeatureSet.Dynadim.Override);
        }
    }
    #endregion

    #region METHOD ReadEnabled

    /// <summary>
    /// Method for reading current configuration from device.
    /// Result (values from device) is put to this feature's model.
    /// </summary>
    public override void ReadEnabled()
    {
        if(DynadimData.HasEnabled)
        {
            // Unlike WriteEnabled, a script of another type makes this return quietly instead of
            // throwing.
            if (!(Script is DynadimFeature scriptV1))
            {
                return;
            }
            ExecuteReadWriteFunction(() => scriptV1.ResetEnabledState(ReadNode), FeatureSet.Dynadim.Enabled);
        }
    }

    #endregion

    #region METHOD WriteConfiguration

    /// <summary>
    /// Method for writing current configuration into device.
    /// Configuration to be written resides in model of this feature.
    /// </summary>
    public override void WriteConfiguration()
    {
        DynadimScript dynadimScript = (DynadimScript)Script;
        ExecuteReadWriteFunction(() => dynadimScript.SetMidnightLine(DynadimData.MidnightOffset.Value, WriteNode), FeatureSet.Dynadim.MidnightLine);
        ExecuteReadWriteFunction(() => dynadimScript.ApplySceneLevels(ConvertScenesToScript(DynadimData), WriteNode, DynadimData.MaxNumberOfScenes), FeatureSet.Dynadim.Scenes);
        if(DynadimData.TimeBasedType == DynadimTimeBased.Offset)
        {
            ExecuteReadWriteFunction(() => dynadimScript.SetTimeBased(DynadimData.TimeBased.Value, WriteNode), FeatureSet.Dynadim.TimeBased);
        }

        if(DynadimData.HasOverride) // If override is not available, it can't be written
        {
            if (!(dynadimScript is DynadimOverrideHandler scriptV2))
            {
                throw new InvalidCastException(string.Format(Strings.LocalizedString11, typeof(DynadimOverrideHandler)));
            }
            ExecuteReadWriteFunction(() => scriptV2.SetOverrideState(DynadimData.OverrideEnabled.Value, WriteNode), FeatureSet.Dynadim.Override);
        }
    }
    #endregion

    #region METHOD WriteEnabled

    /// <summary>
    /// Method for writing current configuration into device.
    /// Configuration to be written resides in model of this feature.
    /// </summary>
    public override void WriteEnabled()
    {
        if(DynadimData.HasEnabled)
        {
            DynadimFeature scriptV1 = (DynadimFeature)Script;
            ExecuteReadWriteFunction(() => scriptV1.WriteEnabledState(DynadimData.FeatureEnabled, WriteNode), FeatureSet.Dynadim.Enabled);
        }
    }
    #endregion

    #region METHOD HandleFeatureDataReceived
    /// <summary>
    /// Method called when external source is trying to write data to feature data model.
    /// </summary>
    /// <param name="featureName"></param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Values received from the device go into TempModel, not Model.
        DataTable data = Script.GetData(featureName);

        if (featureName == FeatureSet.Dynadim.Enabled)
        {
            DynadimTempData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.Dynadim.Enabled];
        }
        else if (featureName == FeatureSet.Dynadim.MidnightLine)
        {
            DynadimTempData.MidnightOffset.Value = data.Rows[0].Field<int>(FeatureSet.Dynadim.MidnightLine);
        }
        else if (featureName == FeatureSet.Dynadim.MinDimLevel)
        {
            DynadimTempData.MinDimLevel.Value = data.Rows[0].Field<int>(FeatureSet.Dynadim.MinDimLevel);
        }
        else if (featureName == FeatureSet.Dynadim.Scenes)
        {
            DataTable ScenesTable = data.Copy();
            ScenesTable.TableName = FeatureSet.Dynadim.Scenes;

            DynadimTempData.Schedule.Copy(DataTableToDynadim(ScenesTable));

            // A single invalid row marks the read as a recoverable error; the scenes are still
            // applied.
            RecoverableErrorDetectedDuringRead = !IsScenesTableValid(ScenesTable);

            ValidateScenes();

            // For Offset devices the time-based value is read from the device on its own. For
            // other types it is derived from the scenes, so it is recomputed after they change.
            if (DynadimData.TimeBasedType != DynadimTimeBased.Offset)
            {
                DynadimTempData.InitTimeBasedValue();
            }
            data = Script.GetData(FeatureSet.Dynadim.NumberOfScenes);
            if ((data != null) && (data.Rows.Count > 0))
            {
                // No need to validate again, validation is done when scenes are applied to data
                DynadimTempData.NumberOfScenes = data.Rows[0].Field<int>(FeatureSet.Dynadim.NumberOfScenes);
            }
        }
        else if (featureName == FeatureSet.Dynadim.TimeBased)
        {
            DynadimTempData.TimeBased.Value = data.Rows[0].Field<bool>(FeatureSet.Dynadim.TimeBased);
            DynadimTempData.InitTimeBasedValue();
        }
        else if (featureName == FeatureSet.Dynadim.Override)
        {
            DynadimTempData.OverrideEnabled.Value = data.Rows[0].Field<bool>(FeatureSet.Dynadim.Override);
        }
    }

    private void ValidateScenes()
    {
        // Scenes are put in order by hour, then minute, and compared place by place with the order
        // as received. If any place differs, CopyFlag is set and the temporary schedule is
        // emptied, so a device list that is not in time order never reaches the model as it
        // stands.
        List<DynadimScene> sorted = ((ParameterList<DynadimScene>)DynadimTempData.Schedule.Parameters)
            .OrderBy(x => x.Time.Value.Hour)
            .ThenBy(x => x.Time.Value.Minute)
            .ToList();
        List<DynadimScene> original = DynadimTempData.Schedule.Parameters.ToList();
        bool ret = false;

        // Indexing original by the index of sorted holds only because both lists come from the
        // same Parameters collection and so have the same count.
        for (int i = 0; i < sorted.Count; i++)
        {
            ret |= !sorted[i].Equals(original[i]);
        }

        DynadimTempData.CopyFlag = ret;

        if (DynadimTempData.CopyFlag)
        {
            ((ParameterList<DynadimScene>)DynadimTempData.Schedule.Parameters).Clear();
        }
    }

    private bool ConvertDataIfNecessary(FeatureData data, int targetVersion)
    {
        IFeatureConversion converter = new FeatureVersionConverter();
        if (!converter.ConversionPossible(data, targetVersion))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
            return false;
        }

        List<string> messages = new List<string>();
        try
        {
            // Files at version 4 or lower are refused when the target is version 5, and version 5
            // files are refused when the target is 4 or lower. The converter is never asked to
            // cross that boundary in either direction, even when ConversionPossible said yes.
            if (data.FeatureVersion <= 4
                && targetVersion == 5)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                return false; // we do not want to convert
            }
            else if (data.FeatureVersion == 5
                && targetVersion <= 4)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                return false; // we do not want to convert, to downgrade

            }
            // Messages gathered by the converter are not shown; only an exception turns into the
            // loaded-data-invalid error.
            converter.ConvertData(data, targetVersion, messages);

            return true;
        }
        catch (Exception)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return false;
        }
    }

    /// <summary>
    /// Check if we have required tables in dynadim data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool ValidateDynadimValues(FeatureData data)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Dynadim.TimeBased))
        {
            if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Scenes))
            {
                if (data.ItemData.ContainsKey(FeatureSet.Dynadim.MidnightLine))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool ValidateEnableValues(FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Enabled))
        {
            // New data includes enabled value, and it should be saved
            // No further checks needed
            return true;
        }
        else
        {
            // Old files does not have this part, so we use current value
            return tempModel.HasEnabled;
        }
    }

    private bool ValidateOverrideValues(FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (data.ItemData.ContainsKey(FeatureSet.Dynadim.Override))
        {
            // New data includes override value, and it should be saved
            // No further checks needed
            return true;
        }
        else
        {
            // Old files do not have this part, so we use current value
            return true;
        }
    }

    private bool ConvertEnabledData(bool allow, FeatureData data, DynadimmerViewModelData tempModel)
    {
        // When loading the enabled state is not allowed, or the device has no enabled state, this
        // returns success and keeps the current value.
        if (!allow || !Model.HasEnabled)
        {
            return true;
        }

        if (!data.ItemData.ContainsKey(FeatureSet.Dynadim.Enabled))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return false;
        }

        FeatureItemData EnabledData = data.ItemData[FeatureSet.Dynadim.Enabled];
        tempModel.FeatureEnabled = (bool)EnabledData.FeatureData.Rows[0][FeatureSet.Dynadim.Enabled];
        return true;
    }

    private bool ConvertTimeBasedData(FeatureData data, DynadimmerViewModelData tempModel)
    {
        // Time based header settings
        FeatureItemData TimeBasedData = data.ItemData[FeatureSet.Dynadim.TimeBased];
        bool TimeBased = (bool)TimeBasedData.FeatureData.Rows[0][FeatureSet.Dynadim.TimeBased];
        // A file that asks for time-based mode is refused on a device whose type is None, and a
        // file without it is refused on a device whose type is Maximum. For other types either
        // value is accepted.
        if((TimeBased && (tempModel.TimeBasedType == DynadimTimeBased.None))
            || (!TimeBased && (tempModel.TimeBasedType == DynadimTimeBased.Maximum)))
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return false;
        }

        if(data.ItemData[FeatureSet.Dynadim.Scenes].FeatureData.Rows.Count > tempModel.MaxNumberOfScenes)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);
            return false;
        }

        return true;
    }

    private void ConvertConfigurationData(bool allow, FeatureData data, DynadimmerViewModelData tempModel)
    {
        if (allow)
        {
            FeatureItemData TimeBasedData = data.ItemData[FeatureSet.Dynadim.TimeBased];
            tempModel.TimeBased.Value = (bool)TimeBasedData.FeatureData.Rows[0][FeatureSet.Dynadim.TimeBased];

            ContainerParameter<DynadimScene> scenes = DataTableToDynadim(data.ItemData[FeatureSet.Dynadim.Scenes].FeatureData);
            tempModel.Schedule.Copy(scenes);

            FeatureItemData MidnightData = data.ItemData[FeatureSet.Dynadim.MidnightLine];
            tempModel.MidnightOffset.Value = (int)MidnightData.FeatureData.Rows[0][FeatureSet.Dynadim.MidnightLine];

            if(data.ItemData.ContainsKey(FeatureSet.Dynadim.Override))
            {
                FeatureItemData OverrideData = data.ItemData[FeatureSet.Dynadim.Override];
                tempModel.OverrideEnabled.Value = (bool)OverrideData.FeatureData.Rows[0][FeatureSet.Dynadim.Override];
            }
        }
    }

    private ContainerParameter<DynadimScene> DataTableToDynadim(DataTable data)
    {
        DynadimmerViewModel model = (DynadimmerViewModel)Model;
        // The schedule is cloned and emptied rather than created new, so the container keeps
        // whatever settings it holds apart from its scenes.
        ContainerParameter<DynadimScene> data2 = (ContainerParameter<DynadimScene>)model.Schedule.Clone();
        data2.Parameters.Clear();

        foreach (DataRow row in data.Rows)
        {
            DynadimScene tmp = new DynadimScene(model.TwBasedType, model.HasExtendedFadeTime);

            try
            {
                // Only the hour and minute matter here. A fixed date from the config is used so
                // that times can be compared and stored the same way every time.
                tmp.Time.Value = new DateTime(ConfigValues.vc(7), 1, 1,
                    (int)row[FeatureSet.Dynadim.Hour], (int)row[FeatureSet.Dynadim.Minute], 0);
            }
            catch (Exception)
            {
                // Invalid time in file, default time is used instead
                tmp.Time.Value = new DateTime(ConfigValues.vc(7), 1, ConfigValues.vc(8),
                    ConfigValues.vc(8), ConfigValues.vc(8), 0);
            }

            tmp.DimLevel.Value = (int)row[FeatureSet.Dynadim.DimLevel];
            tmp.FadeTime.Value = (int)row[FeatureSet.Dynadim.Fade];

            // The Cct column is read only when the device uses per-value tunable white; tables
            // from other device types have no such column.
            if (DynadimData.TwBasedType == DynadimTwBased.Value)
            {
                tmp.CctPower.Value = (int)row[FeatureSet.Dynadim.Cct];
                // The stored marker value is turned back into -1 so the scene carries the stop
                // parameter symbol again; this mirrors the conversion done when the scenes table
                // is built for saving.
                if (tmp.CctPower.Value == ConfigValues.vc(5))
                {
                    // Stored marker value stands for -1, the symbol of stop parameter
                    tmp.CctPower.Value = -1;
                }
            }
            data2.Parameters.Add(tmp);
        }

        return data2;
    }

    private bool IsScenesTableValid(DataTable table)
    {
        bool ret = true;

        foreach (DataRow row in table.Rows)
        {
            ret &= (bool)row[FeatureSet.Dynadim.Valid];
        }

        return ret;
    }

    /// <summary>
    /// Converts dynadim data to simplified scenes table
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    private DataTable DynadimToDataTable(DynadimmerViewModelData model)
    {
        DataTable FeatureTable = new DataTable(FeatureSet.Dynadim.Scenes);

        FeatureTable.Columns.Add(FeatureSet.Dynadim.Hour, typeof(int));
        FeatureTable.Columns.Add(FeatureSet.Dynadim.Minute, typeof(int));
        FeatureTable.Columns.Add(FeatureSet.Dynadim.DimLevel, typeof(int));
        FeatureTable.Columns.Add(FeatureSet.Dynadim.Fade, typeof(int));
        if (DynadimData.TwBasedType == DynadimTwBased.Value)
        {
            FeatureTable.Columns.Add(FeatureSet.Dynadim.Cct, typeof(int));

            foreach (DynadimScene scene in model.Schedule.Parameters)
            {
                // The marker is written only to the saved row; the scene in the live model keeps -1.
                int cctValue = scene.CctPower.Value;
                if (cctValue == -1)
                {
                    // -1 is the symbol of stop parameter, a marker value is stored in its place
                    cctValue = ConfigValues.vc(5);
                }

                FeatureTable.Rows.Add(scene.Time.Value.Hour, scene.Time.Value.Minute, scene.DimLevel.Value, scene.FadeTime.Value, cctValue);
            }
        }
        else
        {
            foreach (DynadimScene scene in model.Schedule.Parameters)
            {
                FeatureTable.Rows.Add(scene.Time.Value.Hour, scene.Time.Value.Minute, scene.DimLevel.Value, scene.FadeTime.Value);
            }
        }

        return FeatureTable;
    }

    /// <summary>
    /// Converts model scenes to script scenes
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    private List<DynadimScriptScene> ConvertScenesToScript(DynadimmerViewModelData model)
    {
        List<DynadimScriptScene> scenes = new List<DynadimScriptScene>();

        // If any scene carries a CctPower parameter, every scene is sent in the extended form with
        // its CCT value.
        if (model.Schedule.Parameters.Any(p => p.CctPower != null))
        {
            foreach (DynadimScene scene in model.Schedule.Parameters)
            {
                scenes.Add(new DynadimScriptScene(scene.FadeTime.Value, scene.DimLevel.Value, scene.Time.Value.Hour, scene.Time.Value.Minute, scene.CctPower.Value, 0));
            }
        }
        else
        {
            foreach (DynadimScene scene in model.Schedule.Parameters)
            {
                scenes.Add(new DynadimScriptScene(scene.FadeTime.Value, scene.DimLevel.Value, scene.Time.Value.Hour, scene.Time.Value.Minute));
            }
        }

        return scenes;
    }

    #endregion
    #endregion

    #region DEMO
    
    private void ViewModel_DemoPowerLevelChanged(object sender, DemoEventArgs e)
    {
        State = ReadWriteStatus.Idle;
        // Demo levels go out only when the write target is the base unit. For any other node, or
        // none, the event only sets the state to Idle.
        if (WriteNode != null && WriteNode.Type == NetworkNodeType.BaseUnit)
        {
            // Demo and commissioning works only to Base Unit level.
            DynadimScript dynadimScript = (DynadimScript)Script;
            // The demo light level is converted to DALI arc power before sending; the cast to byte
            // takes that value to the one-byte level sent to the device.
            dynadimScript.SetLightLevel((byte)Dali.LightLevelToArcPower(e.LightLevel), WriteNode);
        }
    }
    #endregion
}
