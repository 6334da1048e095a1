/*
 * Moves an MtpIndoor feature's settings between its view model, a saved FeatureData made of
 * DataTables, and the Script object. GetFeatureData flattens the live model into one Values row,
 * plus a separate LED table when the model has LED light engines. SetFeatureData converts loaded
 * data to the model's version and fills a clone of the model from that row. Read methods ask the
 * script for values, and HandleFeatureDataReceived copies each arriving table into the temporary
 * model; write methods push the live model's values through the script. Resistance choices are
 * NtcOptions in the model and the file but NtcSetting on the script side, and two private methods
 * convert between them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureMtpIndoor;
using Utility;

/// <summary>
/// Model and TempModel come from the base class: received values go into TempModel, while saving
/// and writing read from Model.
/// </summary>
internal class MtpIndoorFileDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region constructors and destructors

    public MtpIndoorFileDataHandler(MTPIndoorViewModel model, IFeatures featureset)
        : base(model, featureset)
    {
    }

    #endregion

    #region fields and properties

    /// <summary>
    /// Casts on every access, so Model must hold an MTPIndoorViewModelData or an
    /// InvalidCastException follows.
    /// </summary>
    private MTPIndoorViewModelData ModelData
    {
        get { return (MTPIndoorViewModelData)Model; }
    }

    /// <summary>
    /// Every value received in HandleFeatureDataReceived is written here rather than into
    /// ModelData.
    /// </summary>
    private MTPIndoorViewModelData ModelTempData
    {
        get { return (MTPIndoorViewModelData)TempModel; }
    }

    #endregion

    #region methods

    #region protected

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Always returns a FeatureData tagged with the feature id, extension and version. It gets
    /// items only when the model is valid and allowSaving is true, so a false allowSaving yields an
    /// empty result with no error.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (Model.IsValid)
        {
            if (allowSaving)
            {
                // Schema and fill are positional: GetValueTableSchema and FillDimValuesDataTable
                // must add columns and values in the same order, including the optional Enabled
                // column.
                var valuesTable = GetValueTableSchema();

                FillDimValuesDataTable(valuesTable);

                var item = new FeatureItemData { ItemName = FeatureSet.MtpIndoor.Values, FeatureData = valuesTable };
                featureData.ItemData.Add(item.ItemName, item);

                // The LED flag is stored in its own single-column, single-row table, not in the
                // Values row.
                if (ModelData.HasLedLightEngines)
                {
                    var ledTable = new DataTable(FeatureSet.MtpIndoor.LedLightEnginesEnabled);
                    ledTable.Columns.Add(FeatureSet.MtpIndoor.LedLightEnginesEnabled, typeof(bool));
                    ledTable.Rows.Add(ModelData.LightEnginesEnabled.Value);
                    item = new FeatureItemData();
                    item.ItemName = FeatureSet.MtpIndoor.LedLightEnginesEnabled;
                    item.FeatureData = ledTable;
                    featureData.ItemData.Add(item.ItemName, item);
                }
            }
        }
        else
        {
            // An invalid model only raises an error message; the caller still receives the
            // FeatureData, with no items.
            var msg = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(msg, null);
        }
        return featureData;
    }

    /// <summary>
    /// Returns a validated view model built from a clone of Model, or null in three cases:
    /// conversion is impossible, conversion throws, or the Values item is missing. Model itself is
    /// not reassigned here.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        var version = Model.FeatureVersion;

        IFeatureConversion converter = new FeatureDataConverter();
        // Data must be convertible to the model's current version, and ConvertData is called on
        // data before any value is read from it.
        if (converter.ConversionPossible(data, version))
        {
            var conversionErrors = new List<string>();
            try
            {
                converter.ConvertData(data, version, conversionErrors);
            }
            catch (Exception)
            {
                InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                return null;
            }
        }
        else
        {
            InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }

        // A missing Values item returns null without an error message, unlike the conversion
        // failures above.
        if (!data.ItemData.ContainsKey(FeatureSet.MtpIndoor.Values))
        {
            return null;
        }

        var viewModel = (MTPIndoorViewModelData)Model.Clone();
        var valuesTable = data.ItemData[FeatureSet.MtpIndoor.Values].FeatureData;

        // Enabled is loaded only when the caller allows it, the model supports it and the column
        // exists; otherwise the clone keeps its own value.
        if (allowLoadingEnabled && viewModel.HasEnabled && valuesTable.Columns.Contains(ResourceStrings.LookupString(33616)))
        {
            viewModel.FeatureEnabled = (bool)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33616)];
        }

        if (allowLoadingConfiguration)
        {
            // If the stored name falls back to a Custom entry that AvailableResistances lacks,
            // selectedResistance is null and IndexOf gives -1.
            var selectedResistance = CreateBetaAndResistanceValues(valuesTable);
            viewModel.SelectedResistanceIndex.Value = ModelData.AvailableResistances.IndexOf(selectedResistance);

            // The LED flag is read from its separate table only when that item exists, so data
            // without it leaves the clone's value.
            if (viewModel.HasLedLightEngines && data.ItemData.ContainsKey(FeatureSet.MtpIndoor.LedLightEnginesEnabled))
            {
                var ledItem = data.ItemData[FeatureSet.MtpIndoor.LedLightEnginesEnabled];
                viewModel.LightEnginesEnabled.Value = (bool)ledItem.FeatureData.Rows[StaticValues.TableIndex][FeatureSet.MtpIndoor.LedLightEnginesEnabled];
            }

            viewModel.BetaValue.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33608)];
            viewModel.ResistanceValue.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33607)];

            // Only the base MtpIndoor feature id derives schedule values from resistance. This
            // runs before the dim level and limits below are assigned, so those stored values win
            // over anything it sets on the same fields.
            if (FeatureId == FeatureSet.MtpIndoor.FeatureId)
            {
                MtpIndoorScheduleBuilder.ApplyResistanceToSchedule(viewModel.Schedule, MtpIndoorScheduleBuilder.BuildResistance(viewModel));
            }

            viewModel.Schedule.DimLevel.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33601)];
            viewModel.Schedule.RStartDim.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33644)];
            viewModel.Schedule.RStopDim.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33652)];

            // Without a turn-off point, the base feature reads RTurnOff from the same column as
            // RStopDim, so both end up equal; other feature ids leave RTurnOff as cloned.
            if (viewModel.HasTurnOffPoint.Value)
            {
                viewModel.Schedule.RTurnOff.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33639)];
            }
            else if (FeatureId == FeatureSet.MtpIndoor.FeatureId)
            {
                viewModel.Schedule.RTurnOff.Value = (int)valuesTable.Rows[StaticValues.TableIndex][ResourceStrings.LookupString(33652)];
            }
        }

        viewModel.Validate();
        return viewModel;
    }

    /// <summary>
    /// Only scripts implementing EnabledFeature support the flag; for any other script nothing is
    /// requested.
    /// </summary>
    public override void ReadEnabled()
    {
        var mtpScriptV3 = Script as EnabledFeature;
        if (mtpScriptV3 != null)
        {
            ExecuteReadWriteFunction(() => mtpScriptV3.RequestEnabled(ReadNode), FeatureSet.MtpIndoor.Enabled);
        }
    }

    /// <summary>
    /// A Script that is not an MtpIndoorFeatureScript throws InvalidCastException here. Each call
    /// passes one of the feature names that HandleFeatureDataReceived branches on.
    /// </summary>
    public override void ReadConfiguration()
    {
        var mtpScript = (MtpIndoorFeatureScript)Script;

        var mtpScriptV4 = mtpScript as NtcSettingsFeature;
        if (mtpScriptV4 != null)
        {
            // NTC settings and resistance are requested only when the script supports them; the
            // schedule and dim level are always requested, in that order.
            ExecuteReadWriteFunction(() => mtpScriptV4.ResetNtcSettings(ReadNode), FeatureSet.MtpIndoor.SelectedNtcSetting);
        }

        var mtpScriptV2 = mtpScript as ResistanceFeature;
        if (mtpScriptV2 != null)
        {
            ExecuteReadWriteFunction(() => mtpScriptV2.RequestResistance(ReadNode), FeatureSet.MtpIndoor.Resistance);
        }
        ExecuteReadWriteFunction(() => mtpScript.ApplyNodeSchedule(ReadNode), FeatureSet.MtpIndoor.TempValues);
        ExecuteReadWriteFunction(() => mtpScript.ReadDimLevel(ReadNode), FeatureSet.MtpIndoor.DimLevel);
    }

    /// <summary>
    /// Writes the live model's flag, not TempModel's.
    /// </summary>
    public override void WriteEnabled()
    {
        var mtpScriptV3 = Script as EnabledFeature;
        if (mtpScriptV3 != null)
        {
            ExecuteReadWriteFunction(() => mtpScriptV3.SetEnabled(ModelData.FeatureEnabled, WriteNode), FeatureSet.MtpIndoor.Enabled);
        }
    }

    /// <summary>
    /// The schedule is written with or without a switch-off point depending on HasTurnOffPoint. Dim
    /// level follows, then resistance and NTC setting when the script supports them.
    /// </summary>
    public override void WriteConfiguration()
    {
        var mtpScript = (MtpIndoorFeatureScript)Script;
        var dimStart = ModelData.Schedule.RStartDim.Value;
        var dimStop = ModelData.Schedule.RStopDim.Value;
        var switchOff = ModelData.Schedule.RTurnOff.Value;
        var dimLevel = ModelData.Schedule.DimLevel.Value;

        if (ModelData.HasTurnOffPoint.Value)
        {
            ExecuteReadWriteFunction(() => mtpScript.ApplyScheduleWithSwitch(dimStart, dimStop, switchOff, WriteNode), FeatureSet.MtpIndoor.TempValues);
        }
        else
        {
            ExecuteReadWriteFunction(() => mtpScript.ApplyScheduleRange(dimStart, dimStop, WriteNode), FeatureSet.MtpIndoor.TempValues);
        }

        ExecuteReadWriteFunction(() => mtpScript.ApplyDimLevel(dimLevel, WriteNode), FeatureSet.MtpIndoor.DimLevel);

        var mtpScriptV2 = Script as ResistanceFeature;
        if (mtpScriptV2 != null)
        {
            var resistance = ModelData.ResistanceValue.Value;
            var betaValue = ModelData.BetaValue.Value;
            ExecuteReadWriteFunction(() => mtpScriptV2.SetResistance(resistance, betaValue, WriteNode), FeatureSet.MtpIndoor.Resistance);
        }

        var mtpScriptV4 = mtpScript as NtcSettingsFeature;
        if (mtpScriptV4 != null)
        {
            List<MtpIndoorResistance> availableResistances = ModelData.AvailableResistances;

            // The index can equal AvailableResistances.Count after
            // GetSelectedOptionAndLightEnginesEnabled finds no match. That throws here, after the
            // schedule, dim level and resistance have already been written.
            if (ModelData.SelectedResistanceIndex.Value >= availableResistances.Count)
            {
                throw new ArgumentOutOfRangeException(Strings.ResourceString31);
            }

            MTPIndoorViewModelData.NtcOptions selectedOption = availableResistances[ModelData.SelectedResistanceIndex.Value].Name;
            // Enabled LED light engines override the chosen NTC option; see
            // GetSelectedSettingEnum.
            var selectedsetting = GetSelectedSettingEnum(selectedOption, ModelData.LightEnginesEnabled.Value);
            ExecuteReadWriteFunction(() => mtpScriptV4.ApplyNtcSetting(selectedsetting, WriteNode), FeatureSet.MtpIndoor.SelectedNtcSetting);
        }
    }

    /// <summary>
    /// Each branch reads row StaticValues.TableIndex of the script's table for featureName and
    /// stores the values in TempModel; names matching no branch are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        var data = Script.GetData(featureName);
        if (featureName == FeatureSet.MtpIndoor.TempValues)
        {
            ModelTempData.Schedule.RStartDim.Value = data.Rows[StaticValues.TableIndex]
                .Field<int>(FeatureSet.MtpIndoor.DimmingTemperatureLimit);
            ModelTempData.Schedule.RStopDim.Value = data.Rows[StaticValues.TableIndex]
                .Field<int>(FeatureSet.MtpIndoor.ReturnTemperatureLimit);

            // Mirrors SetFeatureData: without a turn-off point, the base feature copies the
            // return-temperature limit, which also fills RStopDim, into RTurnOff.
            if (ModelData.HasTurnOffPoint.Value)
            {
                ModelTempData.Schedule.RTurnOff.Value = data.Rows[StaticValues.TableIndex]
                    .Field<int>(FeatureSet.MtpIndoor.ReturnTemperatureTrigger);
            }
            else if (FeatureId == FeatureSet.MtpIndoor.FeatureId)
            {
                ModelTempData.Schedule.RTurnOff.Value = data.Rows[StaticValues.TableIndex]
                    .Field<int>(FeatureSet.MtpIndoor.ReturnTemperatureLimit);
            }
        }
        else if (featureName == FeatureSet.MtpIndoor.DimLevel)
        {
            ModelTempData.Schedule.DimLevel.Value = data.Rows[StaticValues.TableIndex].Field<int>(FeatureSet.MtpIndoor.DimmLevel);
        }
        else if (featureName == FeatureSet.MtpIndoor.Resistance)
        {
            // After resistance or NTC data arrives, the base feature rebuilds the temp schedule
            // from the new resistance values.
            ModelTempData.ResistanceValue.Value = data.Rows[StaticValues.TableIndex].Field<int>(FeatureSet.MtpIndoor.Resistance);
            ModelTempData.BetaValue.Value = data.Rows[StaticValues.TableIndex].Field<int>(FeatureSet.MtpIndoor.ResistanceBeta);

            if (FeatureId == FeatureSet.MtpIndoor.FeatureId)
            {
                MtpIndoorScheduleBuilder.ApplyResistanceToSchedule(ModelTempData.Schedule, MtpIndoorScheduleBuilder.BuildResistance(ModelTempData));
            }
        }
        else if (featureName == FeatureSet.MtpIndoor.Enabled)
        {
            ModelTempData.FeatureEnabled = data.Rows[StaticValues.TableIndex].Field<bool>(FeatureSet.MtpIndoor.Enabled);
        }
        else if (featureName == FeatureSet.MtpIndoor.SelectedNtcSetting)
        {
            NtcSetting selectedSetting = data.Rows[StaticValues.TableIndex].Field<NtcSetting>(FeatureSet.MtpIndoor.SelectedNtcSetting);

            // Sets the LED flag and the resistance index on the temp model. The lookup uses
            // ModelData's list, while the not-found fallback uses the temp model's count.
            GetSelectedOptionAndLightEnginesEnabled(selectedSetting, ModelTempData);

            if (FeatureId == FeatureSet.MtpIndoor.FeatureId)
            {
                MtpIndoorScheduleBuilder.ApplyResistanceToSchedule(ModelTempData.Schedule, MtpIndoorScheduleBuilder.BuildResistance(ModelTempData));
            }
        }
    }

    #endregion protected

    #region private

    /// <summary>
    /// Builds an empty table. The optional Enabled column sits before ResistanceSetting, so its
    /// presence shifts the last column's position.
    /// </summary>
    private DataTable GetValueTableSchema()
    {
        var dimValuesTable = new DataTable();
        dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.DimmLevelColumn, typeof(int));
        dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.DimmStart, typeof(int));
        dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.DimmStop, typeof(int));
        dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.SwitchOff, typeof(int));
        dimValuesTable.Columns.Add(ResourceStrings.LookupString(33475), typeof(int));
        dimValuesTable.Columns.Add(ResourceStrings.LookupString(33503), typeof(int));
        if (Model.HasEnabled)
        {
            dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.Enabled, typeof(bool));
        }
        dimValuesTable.Columns.Add(FeatureSet.MtpIndoor.ResistanceSetting, typeof(string));
        return dimValuesTable;
    }

    /// <summary>
    /// Example: with LED engines on, the fourth value is StaticValues.AlwaysOffValue whatever
    /// RTurnOff holds; with them off it is RTurnOff.
    /// </summary>
    private void FillDimValuesDataTable(DataTable table)
    {
        bool lightEnginesEnabled = ModelData.LightEnginesEnabled.Value;
        int switchOffValue = lightEnginesEnabled == true ? StaticValues.AlwaysOffValue : ModelData.Schedule.RTurnOff.Value;
        var valueRow = new List<object> { ModelData.Schedule.DimLevel.Value, ModelData.Schedule.RStartDim.Value, ModelData.Schedule.RStopDim.Value, switchOffValue };

        valueRow.Add(ModelData.ResistanceValue.Value);
        valueRow.Add(ModelData.BetaValue.Value);

        if (Model.HasEnabled)
        {
            valueRow.Add(ModelData.FeatureEnabled);
        }

        // Requires SelectedResistanceIndex to be within AvailableResistances. The option is stored
        // as its enum name string, which CreateBetaAndResistanceValues parses back.
        MTPIndoorViewModelData.NtcOptions selectedSetting = ModelData.AvailableResistances[ModelData.SelectedResistanceIndex.Value].Name;
        valueRow.Add(selectedSetting.ToString());
        table.Rows.Add(valueRow.ToArray());
    }

    /// <summary>
    /// Turns the stored ResistanceSetting string back into an entry of AvailableResistances,
    /// falling back to Custom with an error message.
    /// </summary>
    private MtpIndoorResistance CreateBetaAndResistanceValues(DataTable table)
    {
        MTPIndoorViewModelData.NtcOptions option;

        try
        {
            option = (MTPIndoorViewModelData.NtcOptions)Enum.Parse(typeof(MTPIndoorViewModelData.NtcOptions),
                (string)table.Rows[StaticValues.TableIndex][FeatureSet.MtpIndoor.ResistanceSetting]);
        }
        catch (ArgumentException)
        {
            // An ArgumentException from Enum.Parse means the text matched no NtcOptions name.
            InvokeErrorMessage(Strings.ResourceString01, null);
            option = MTPIndoorViewModelData.NtcOptions.Custom;
        }

        // SingleOrDefault throws InvalidOperationException if two entries share the name. When
        // none matches, a second error message is raised and the Custom entry is tried, which may
        // itself be null.
        var selectedResistance = ModelData.AvailableResistances.SingleOrDefault(x => x.Name == option);
        if (selectedResistance == null)
        {
            InvokeErrorMessage(Strings.ResourceString01, null);
            selectedResistance = ModelData.AvailableResistances.SingleOrDefault(x => x.Name == MTPIndoorViewModelData.NtcOptions.Custom);
        }

        return selectedResistance;
    }
    /// <summary>
    /// The LED flag takes precedence: when it is true the option is ignored and LedLightEnignes is
    /// returned. Any option other than the five listed throws.
    /// </summary>
    private NtcSetting GetSelectedSettingEnum(MTPIndoorViewModelData.NtcOptions selectedOption, bool ledLightEnginesEnabled)
    {
        if (ledLightEnginesEnabled)
        {
            return NtcSetting.LedLightEnignes;
        }

        switch (selectedOption)
        {
            case MTPIndoorViewModelData.NtcOptions.Custom:
                return NtcSetting.Custom;
            case MTPIndoorViewModelData.NtcOptions.Ntc1:
                return NtcSetting.Ntc1;
            case MTPIndoorViewModelData.NtcOptions.Ntc2:
                return NtcSetting.Ntc2;
            case MTPIndoorViewModelData.NtcOptions.Ntc3:
                return NtcSetting.Ntc3;
            case MTPIndoorViewModelData.NtcOptions.Ntc4:
                return NtcSetting.Ntc4;
        }

        throw new ArgumentOutOfRangeException(Strings.ResourceString09);
    }

    /// <summary>
    /// Reverse of GetSelectedSettingEnum. LedLightEnignes only sets the flag and returns, leaving
    /// SelectedResistanceIndex untouched; any other value clears the flag and picks an option, with
    /// Unknown treated as Custom.
    /// </summary>
    private void GetSelectedOptionAndLightEnginesEnabled(NtcSetting selectedSetting, MTPIndoorViewModelData model)
    {
        if (selectedSetting == NtcSetting.LedLightEnignes)
        {
            model.LightEnginesEnabled.Value = true;
            return;
        }

        model.LightEnginesEnabled.Value = false;

        MTPIndoorViewModelData.NtcOptions selectedOption;
        switch (selectedSetting)
        {
            case NtcSetting.Unknown:
            case NtcSetting.Custom:
                selectedOption = MTPIndoorViewModelData.NtcOptions.Custom;
                break;
            case NtcSetting.Ntc1:
                selectedOption = MTPIndoorViewModelData.NtcOptions.Ntc1;
                break;
            case NtcSetting.Ntc2:
                selectedOption = MTPIndoorViewModelData.NtcOptions.Ntc2;
                break;
            case NtcSetting.Ntc3:
                selectedOption = MTPIndoorViewModelData.NtcOptions.Ntc3;
                break;
            case NtcSetting.Ntc4:
                selectedOption = MTPIndoorViewModelData.NtcOptions.Ntc4;
                break;

            default:
                throw new ArgumentOutOfRangeException(Strings.ResourceString09);
        }

        var selectedResistance = ModelData.AvailableResistances.SingleOrDefault(x => x.Name == selectedOption);

        // Example: if AvailableResistances has four entries and none has the option's name, the
        // index becomes 4, one past the end, which WriteConfiguration rejects.
        model.SelectedResistanceIndex.Value = selectedResistance != null
            ? ModelData.AvailableResistances.IndexOf(selectedResistance)
            : model.AvailableResistances.Count;
    }

    #endregion private

    #endregion
}
