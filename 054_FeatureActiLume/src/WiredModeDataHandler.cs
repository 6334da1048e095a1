/*
 * Moves a wired-mode lighting feature's settings between its view-model data, named DataTables
 * used for feature-file export and import, and device read/write requests queued on a script.
 * GetFeatureData packs the current model into items keyed by feature item names, and
 * SetFeatureData unpacks such items into a clone of the model and validates it. Read, Write and
 * ResetConfiguration queue one script request per item name, and HandleFeatureDataReceived routes
 * each returned table by that same name into the temporary model. An infinite prolong time is
 * stored as 255 in tables and write data and decoded back into a zero timer plus a flag.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class WiredModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Sentinel for the prolong timer: written in place of ProlongTimer whenever
    /// ProlongTimeInfinite is set, and recognised by SetValueFromTable when reading it back.
    /// </summary>
    private const int PROLONG_TIME_INFINITE_VALUE = 255;

    public WiredModeDataHandler(ActiLumeWiredModeViewModel viewModel) :
        base(viewModel, Utility.FeatureSet.ActiLumeWiredMode)
    {
    }
    /// <summary>
    /// Typed view of Model. The cast throws InvalidCastException if Model is some other type.
    /// </summary>
    private ActiLumeWiredModeViewModelData ViewModelData => (ActiLumeWiredModeViewModelData)Model;
    /// <summary>
    /// Typed view of TempModel, the model that HandleFeatureDataReceived fills with values read
    /// from the device.
    /// </summary>
    private ActiLumeWiredModeViewModelData ViewModelDataTemp => (ActiLumeWiredModeViewModelData)TempModel;

    /// <summary>
    /// Saving is allowed exactly when the current model reports itself valid.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Builds a FeatureData holding the general table, the group table and the group-based linking
    /// table, plus the mode-based linking table under full functionality. An invalid model gives an
    /// error message and a FeatureData with no items.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Model is cast here to the view-model type, which supplies the linking containers and the
        // FullFunctionality flag.
        var activeModel = (ActiLumeWiredModeViewModel)Model;

        var modeTable = GenerateFeatureGeneralDataTable(ViewModelData);
        var groupTable = GenerateGroupDataTable(ViewModelData);
        // The group-based linking table is built and exported whether or not HasGroupBasedLinking
        // is set; only import, read and write check that flag.
        var linkingValuesTable = GenerateTableFromParameterData(activeModel.GroupBasedLinkingValues);

        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // The tables above are already built, but an invalid model returns only the feature id,
        // extension and version, so no partial data is saved.
        if (Model.IsValid == false)
        {
            InvokeErrorMessage(ResourceStrings.GetString(27146), null);
            return featureData;
        }

        var modeFeatureItem = new FeatureItemData();
        modeFeatureItem.FeatureData = modeTable;
        modeFeatureItem.ItemName = FeatureSet.ActiLumeWiredMode.GeneralValues;
        // ItemData.Add throws on a duplicate key; each item name is added once to a fresh
        // FeatureData, so this cannot clash.
        featureData.ItemData.Add(modeFeatureItem.ItemName, modeFeatureItem);

        var groupFeatureItem = new FeatureItemData();
        groupFeatureItem.FeatureData = groupTable;
        groupFeatureItem.ItemName = FeatureSet.ActiLumeWiredMode.GroupValues;
        featureData.ItemData.Add(groupFeatureItem.ItemName, groupFeatureItem);

        var linkingFeatureItem = new FeatureItemData();
        linkingFeatureItem.FeatureData = linkingValuesTable;
        linkingFeatureItem.ItemName = FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        featureData.ItemData.Add(linkingFeatureItem.ItemName, linkingFeatureItem);

        // Mode-based linking is exported only under full functionality; HasModeBasedLinking is not
        // checked on export, unlike on import.
        if (activeModel.FullFunctionality == true)
        {
            var modeLinkingValuesTable = GenerateTableFromParameterData(activeModel.ModeBasedLinkingValues);
            var modeLinkingFeatureItem = new FeatureItemData();
            modeLinkingFeatureItem.FeatureData = modeLinkingValuesTable;
            modeLinkingFeatureItem.ItemName = FeatureSet.ActiLumeWiredMode.ModeBasedLinking;

            featureData.ItemData.Add(modeLinkingFeatureItem.ItemName, modeLinkingFeatureItem);
        }

        return featureData;
    }

    /// <summary>
    /// Returns a validated copy of the model filled from the file data, or null after an error
    /// message when the general or group item is missing. Linking items are optional and skipped
    /// when absent.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeWiredMode.GeneralValues) == false ||
            data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeWiredMode.GroupValues) == false)
        {
            var errorMsg = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMsg, null);
            return null;
        }

        // All values go into a clone, so the current Model keeps its values until the caller
        // adopts the returned model.
        var model = (ActiLumeWiredModeViewModelData)Model.Clone();

        var datatable = data.ItemData[FeatureSet.ActiLumeWiredMode.GeneralValues];
        SetValueFromTable(datatable.FeatureData, model);

        var groupTable = data.ItemData[FeatureSet.ActiLumeWiredMode.GroupValues];
        SetGroupDataParameters(groupTable.FeatureData, model);

        // The linking capability is taken from the current model, not from the clone, while the
        // linking item itself must be present in the data.
        if (ViewModelData.HasGroupBasedLinking == true &&
            data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.GroupBasedLinking) == true)
        {
            var linkTable = data.ItemData[FeatureSet.ActiLumeWiredMode.GroupBasedLinking];
            SetLinkDataParameters(linkTable.FeatureData, model);
        }

        // FullFunctionality is read from the clone, which SetValueFromTable has just filled, but
        // HasModeBasedLinking comes from the current model.
        if (model.FullFunctionality == true && ViewModelData.HasModeBasedLinking == true &&
            data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredMode.ModeBasedLinking))
        {
            var linkTable = data.ItemData[FeatureSet.ActiLumeWiredMode.ModeBasedLinking];
            SetModeLinkDataParameters(linkTable.FeatureData, model);
        }

        // Validation runs only after every table is applied, so the result reflects the imported
        // values as a whole.
        model.Validate();

        return model;
    }

    /// <summary>
    /// Queues the reset requests on WriteNode in the same item order as read and write: general,
    /// group, then the optional linking items. Each call pairs a script request with the item name
    /// that HandleFeatureDataReceived later dispatches on.
    /// </summary>
    public override void ResetConfiguration()
    {
        var modeScript = (ActiLumeWiredModeFeature)Script;
        ExecuteReadWriteFunction(() => modeScript.QueueGeneralSettingsRequests(ViewModelData.Mode, WriteNode),
            FeatureSet.ActiLumeWiredMode.GeneralValues);
        ExecuteReadWriteFunction(() => modeScript.QueueBasicControlRequests(ViewModelData.Mode, WriteNode),
            FeatureSet.ActiLumeWiredMode.GroupValues);
        if (ViewModelData.HasGroupBasedLinking == true)
        {
            ExecuteReadWriteFunction(() => modeScript.QueueGroupedModeRequests(ViewModelData.Mode, WriteNode),
                FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }
        if (ViewModelData.FullFunctionality == true)
        {
            if (ViewModelData.HasModeBasedLinking == true)
            {
                ExecuteReadWriteFunction(() => modeScript.QueueExtendedControlRequests(ViewModelData.Mode, WriteNode),
                    FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }

    /// <summary>
    /// Queues device reads on ReadNode. Results come back through HandleFeatureDataReceived into
    /// the temporary model, keyed by the item name passed with each request.
    /// </summary>
    public override void ReadConfiguration()
    {
        var modeScript = (ActiLumeWiredModeFeature)Script;
        ExecuteReadWriteFunction(() => modeScript.QueueModeSettingsRequests(
                ViewModelData.Mode, ReadNode),
            FeatureSet.ActiLumeWiredMode.GeneralValues);

        // The group read needs the group count, 4 or 5 depending on HasGroup5.
        var numberOfGroups = GetGroupCount(ViewModelData);

        ExecuteReadWriteFunction(() => modeScript.QueueChannelSettingsWrites(
                ViewModelData.Mode, numberOfGroups, ReadNode),
            FeatureSet.ActiLumeWiredMode.GroupValues);
        if (ViewModelData.HasGroupBasedLinking == true)
        {
            ExecuteReadWriteFunction(() => modeScript.QueueGroupLinkingRequests(ViewModelData.Mode, ReadNode),
                FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }
        if (ViewModelData.FullFunctionality == true)
        {
            if (ViewModelData.HasModeBasedLinking == true)
            {
                ExecuteReadWriteFunction(() => modeScript.QueueModeLinkingRequests(ViewModelData.Mode, ReadNode),
                    FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }

    /// <summary>
    /// Queues device writes built from the current model. The payload builders are called inside
    /// the lambdas, so they run when ExecuteReadWriteFunction invokes them and use the model values
    /// at that moment.
    /// </summary>
    public override void WriteConfiguration()
    {
        var modeScript = (ActiLumeWiredModeFeature)Script;

        ExecuteReadWriteFunction(() => modeScript.QueueGeneralValuesWrite(
                GenerateActiLumeWiredModeGeneralData(),
                ViewModelData.Mode, WriteNode),
            FeatureSet.ActiLumeWiredMode.GeneralValues);

        // Computed once here and captured by the lambda below as a fixed value, unlike the
        // payloads, which read the model later.
        var numberOfGroups = GetGroupCount(ViewModelData);

        ExecuteReadWriteFunction(() => modeScript.QueueGroupValuesWrite(
                GenerateActiLumeWiredModeGroupData(),
                ViewModelData.Mode, numberOfGroups, WriteNode),
            FeatureSet.ActiLumeWiredMode.GroupValues);
        if (ViewModelData.HasGroupBasedLinking == true)
        {
            // Linking values are sent as a plain int list in container order.
            ExecuteReadWriteFunction(() => modeScript.QueueGroupBasedLinkingWrite(
                    GenerateIntListFromParameterContainer(ViewModelData.GroupBasedLinkingValues),
                    ViewModelData.Mode, WriteNode),
                FeatureSet.ActiLumeWiredMode.GroupBasedLinking);
        }
        if (ViewModelData.FullFunctionality == true)
        {
            if (ViewModelData.HasModeBasedLinking == true)
            {
                ExecuteReadWriteFunction(() => modeScript.QueueModeBasedLinkingWrite(
                        GenerateIntListFromParameterContainer(ViewModelData.ModeBasedLinkingValues),
                        ViewModelData.Mode, WriteNode),
                    FeatureSet.ActiLumeWiredMode.ModeBasedLinking);
            }
        }
    }
    /// <summary>
    /// Fetches the table the script holds for featureName and applies it to the temporary model.
    /// Names other than the four item names are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = Script.GetData(featureName);
        var model = ViewModelDataTemp;
        if (featureName == FeatureSet.ActiLumeWiredMode.GeneralValues)
        {
            SetValueFromTable(data, model);
        }
        else if (featureName == FeatureSet.ActiLumeWiredMode.GroupValues)
        {
            SetGroupDataParameters(data, model);
        }
        else if (featureName == FeatureSet.ActiLumeWiredMode.GroupBasedLinking)
        {
            SetLinkDataParameters(data, model);
        }
        else if (featureName == FeatureSet.ActiLumeWiredMode.ModeBasedLinking)
        {
            SetModeLinkDataParameters(data, model);
        }
    }


    /// <summary>
    /// Copies the general values into the script's payload, mapping an infinite prolong time to
    /// 255. The grace timer, grace fading and retention time are set only under full functionality.
    /// </summary>
    private ActiLumeWiredModeGeneralData GenerateActiLumeWiredModeGeneralData()
    {
        var result = new ActiLumeWiredModeGeneralData();
        result.HoldTimer = ViewModelData.HoldTimer.Value;
        // For example, ProlongTimeInfinite true gives 255 whatever ProlongTimer holds; false with
        // ProlongTimer 30 gives 30.
        result.ProlongTimer = (ViewModelData.ProlongTimeInfinite.Value == true) ? PROLONG_TIME_INFINITE_VALUE :
            ViewModelData.ProlongTimer.Value;
        result.SmartTimer = ViewModelData.SmartTimer.Value;
        result.CalibratedSetpoint = ViewModelData.CalibratedSetpoint.Value;
        result.DwellTime = ViewModelData.DwellTime.Value;
        result.LightStatusOnPowerUp = ViewModelData.LightStatus.Value;
        result.BackgroundLevel = ViewModelData.BackgroundLevel.Value;
        result.DaylightRegulationCutoff = ViewModelData.DaylightRegulationCutoff.Value;
        if (ViewModelData.FullFunctionality == true)
        {
            result.GraceTimer = ViewModelData.GraceTimer.Value;
            result.GraceFading = ViewModelData.GraceFading.Value;
            result.RetentionTime = ViewModelData.RetentionTime.Value;
        }
        return result;
    }

    /// <summary>
    /// Builds one payload entry per group parameter, in container order. The list length follows
    /// GroupData.Parameters, while the group count sent alongside comes separately from
    /// GetGroupCount.
    /// </summary>
    private List<FeatureActiLume.Scripts.ActiLumeWiredModeGroupData> GenerateActiLumeWiredModeGroupData()
    {
        var result = new List<FeatureActiLume.Scripts.ActiLumeWiredModeGroupData>();
        foreach (var group in ViewModelData.GroupData.Parameters)
        {
            var tempGroup = new FeatureActiLume.Scripts.ActiLumeWiredModeGroupData();
            tempGroup.GroupOccupancyMode = group.OccupancyMode.Value;
            tempGroup.GroupDaylightOverride = group.DaylightOverride.Value;
            tempGroup.GroupDaylightSwitching = group.DaylightSwitching.Value;
            tempGroup.GroupDaylightRegulation = group.DaylightRegulation.Value;
            tempGroup.GroupDaylightOffset = group.DaylightOffset.Value;
            tempGroup.LocalOccSwitchOnLevel = group.SwitchOnLevel.Value;

            result.Add(tempGroup);
        }

        return result;
    }

    #region Device Related Methods

    /// <summary>
    /// Builds the single-row general table. Rows.Add assigns values by position, so the column
    /// order must match the argument order in both branches below.
    /// </summary>
    private DataTable GenerateFeatureGeneralDataTable(ActiLumeWiredModeViewModelData activeModel)
    {
        var result = new DataTable(FeatureSet.ActiLumeWiredMode.GeneralValues);
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.HoldTimer, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.ProlongTimer, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.SmartTimer, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.BackgroundLevel, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.DwellTime, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.CalibratedSetpoint, typeof(int));
        // Stored as byte, and SetValueFromTable reads it with Field<byte>; changing one type
        // without the other makes Field throw InvalidCastException on import.
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));
        // The column set depends on ViewModelData, while the values come from activeModel.
        // GetFeatureData passes ViewModelData itself, so the two agree there.
        if (ViewModelData.FullFunctionality == true)
        {
            result.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceTimer, typeof(int));
            result.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceFading, typeof(bool));
            result.Columns.Add(FeatureSet.ActiLumeWiredMode.RetentionTime, typeof(int));

            // Eleven values for eleven columns; the prolong value uses the same 255 mapping as the
            // write payload.
            result.Rows.Add(activeModel.HoldTimer.Value,
                (activeModel.ProlongTimeInfinite.Value == true) ? PROLONG_TIME_INFINITE_VALUE : activeModel.ProlongTimer.Value,
                activeModel.SmartTimer.Value,
                activeModel.LightStatus.Value,
                activeModel.BackgroundLevel.Value,
                activeModel.DwellTime.Value,
                activeModel.CalibratedSetpoint.Value,
                activeModel.DaylightRegulationCutoff.Value,
                activeModel.GraceTimer.Value,
                activeModel.GraceFading.Value,
                activeModel.RetentionTime.Value);
        }
        else
        {
            // Without full functionality the three grace-related columns are absent, and the row
            // carries eight values.
            result.Rows.Add(activeModel.HoldTimer.Value,
                (activeModel.ProlongTimeInfinite.Value == true) ? PROLONG_TIME_INFINITE_VALUE : activeModel.ProlongTimer.Value,
                activeModel.SmartTimer.Value,
                activeModel.LightStatus.Value,
                activeModel.BackgroundLevel.Value,
                activeModel.DwellTime.Value,
                activeModel.CalibratedSetpoint.Value,
                activeModel.DaylightRegulationCutoff.Value);
        }
        return result;
    }

    /// <summary>
    /// Builds one row per group in container order. On import, row i goes back to group parameter
    /// i, so the order is the link between the two.
    /// </summary>
    private DataTable GenerateGroupDataTable(ActiLumeWiredModeViewModelData activeModel)
    {
        var result = new DataTable();
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupOccupancyMode, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOverride, typeof(bool));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching, typeof(bool));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation, typeof(bool));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOffset, typeof(int));
        result.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel, typeof(int));
        foreach (var group in ViewModelData.GroupData.Parameters)
        {
            // Values follow the column order above; SetGroupDataParameters reads them by column
            // name.
            result.Rows.Add(group.OccupancyMode.Value, group.DaylightOverride.Value,
                group.DaylightSwitching.Value, group.DaylightRegulation.Value, group.DaylightOffset.Value,
                group.SwitchOnLevel.Value);
        }
        return result;
    }

    /// <summary>
    /// Reads only the first row, so an empty table throws. Prolong decoding: 255 gives timer 0 with
    /// the infinite flag set; any other value, such as 30, gives timer 30 with the flag cleared.
    /// </summary>
    private void SetValueFromTable(DataTable generalData, ActiLumeWiredModeViewModelData model)
    {
        model.HoldTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.HoldTimer);
        var prolongTimerValue = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.ProlongTimer);
        if (prolongTimerValue == PROLONG_TIME_INFINITE_VALUE)
        {
            model.ProlongTimer.Value = 0;
            model.ProlongTimeInfinite.Value = true;
        }
        else
        {
            model.ProlongTimer.Value = prolongTimerValue;
            model.ProlongTimeInfinite.Value = false;
        }
        model.SmartTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.SmartTimer);
        model.CalibratedSetpoint.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.CalibratedSetpoint);
        model.DaylightRegulationCutoff.Value = generalData.Rows[0].Field<byte>(FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff);
        model.BackgroundLevel.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.BackgroundLevel);
        model.DwellTime.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.DwellTime);
        model.LightStatus.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp);
        if (model.FullFunctionality == true)
        {
            // Under full functionality each grace value first comes from a column under the
            // ActiLumeMode name, or else from the device defaults for the current mode.
            model.GraceTimer.Value = (generalData.Columns.Contains(FeatureSet.ActiLumeMode.GraceTimer)) ? generalData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer) : model.DeviceRealDefaults.GetGraceTimer(model.Mode);
            model.GraceFading.Value = (generalData.Columns.Contains(FeatureSet.ActiLumeMode.GraceFading)) ? generalData.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading) : model.DeviceRealDefaults.GetGraceFading(model.Mode);
            model.RetentionTime.Value = (generalData.Columns.Contains(FeatureSet.ActiLumeMode.RetentionTime)) ? generalData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime) : model.DeviceRealDefaults.GetRetentionTime(model.Mode);
            // A column under the wired-mode name then overrides that value, so a table with either
            // naming is accepted, and the wired-mode name wins when both are present.
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.GraceTimer) == true)
            {
                model.GraceTimer.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.GraceTimer);
            }
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.GraceFading) == true)
            {
                model.GraceFading.Value = generalData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredMode.GraceFading);
            }
            if (generalData.Columns.Contains(FeatureSet.ActiLumeWiredMode.RetentionTime) == true)
            {
                model.RetentionTime.Value = generalData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredMode.RetentionTime);

            }
        }
    }

    /// <summary>
    /// Applies rows to groups by index. Fewer rows than groups leaves the remaining groups
    /// unchanged, and columns are read by name, so their order does not matter.
    /// </summary>
    private void SetGroupDataParameters(DataTable groupData, ActiLumeWiredModeViewModelData model)
    {
        for (int i = 0; i < groupData.Rows.Count; i++)
        {
            model.GroupData.Parameters[i].OccupancyMode.Value = groupData.Rows[i].Field<int>(
                FeatureSet.ActiLumeWiredMode.GroupOccupancyMode);
            model.GroupData.Parameters[i].DaylightSwitching.Value = groupData.Rows[i].Field<bool>(
                FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching);
            model.GroupData.Parameters[i].DaylightRegulation.Value = groupData.Rows[i].Field<bool>(
                FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation);
            model.GroupData.Parameters[i].SwitchOnLevel.Value = groupData.Rows[i].Field<int>(
                FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel);
            model.GroupData.Parameters[i].DaylightOffset.Value = groupData.Rows[i].Field<int>(
                FeatureSet.ActiLumeWiredMode.GroupDaylightOffset);
            model.GroupData.Parameters[i].DaylightOverride.Value = groupData.Rows[i].Field<bool>(
                FeatureSet.ActiLumeWiredMode.GroupDaylightOverride);
        }
    }

    /// <summary>
    /// One int column whose name comes from resource string 27188, with one row per linking value.
    /// Import reads the column by position, so its name does not affect loading.
    /// </summary>
    private DataTable GenerateTableFromParameterData(ContainerParameter<Parameter<int>> linkValues)
    {
        var result = new DataTable();
        result.Columns.Add(ResourceStrings.GetString(27188), typeof(int));
        foreach (var value in linkValues.Parameters)
        {
            result.Rows.Add(value.Value);
        }
        return result;
    }

    private List<int> GenerateIntListFromParameterContainer(ContainerParameter<Parameter<int>> linkValues)
    {
        // Keeps the container order, which the device write relies on to match values to their
        // slots.
        return linkValues.Parameters.Select(value => value.Value).ToList();
    }

    /// <summary>
    /// Writes row i into linking value i. The cast unboxes row[0] and throws unless the cell
    /// actually holds an int.
    /// </summary>
    private void SetLinkDataParameters(DataTable linkValues, ActiLumeWiredModeViewModelData model)
    {
        int i = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            model.GroupBasedLinkingValues.Parameters[i].Value = (int)row[0];
            i += 1;
        }
    }

    /// <summary>
    /// Same index-aligned, int-only transfer as SetLinkDataParameters, but into the mode-based
    /// linking values.
    /// </summary>
    private void SetModeLinkDataParameters(DataTable linkValues, ActiLumeWiredModeViewModelData model)
    {
        int i = 0;
        foreach (DataRow row in linkValues.Rows)
        {
            model.ModeBasedLinkingValues.Parameters[i].Value = (int)row[0];
            i += 1;
        }
    }
    #endregion




    #region Helper Methods

    /// <summary>
    /// Gives 4 groups without group 5 and 5 with it. Both the group read and the group write pass
    /// this count to the script.
    /// </summary>
    private int GetGroupCount(ActiLumeWiredModeViewModelData viewModel)
    {
        if (viewModel.HasGroup5 == false)
        {
            return 4;
        }
        return 5;
    }

    #endregion

}
