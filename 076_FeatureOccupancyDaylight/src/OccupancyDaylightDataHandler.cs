/*
 * Moves occupancy and daylight settings between a saved FeatureData file, the view model and the
 * device script. SetFeatureData converts loaded data to the saved feature version. It then copies
 * the one-row Values table, and the OccupancyMode and EcoLevel tables when the model has script V2
 * values, into a clone of the model, which it validates and returns. GetFeatureData builds the
 * same tables from Model. ReadConfiguration and WriteConfiguration queue script operations per
 * item, and HandleFeatureDataReceived copies returned tables into TempModel. Prolong time is an
 * int on file and device, where 255 means infinite, but in the model it is a flag plus a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using Utility;

/// <summary>
/// Data handler for occupancy & daylight feature
/// </summary>
internal class OccupancyDaylightDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constants
    /// <summary>
    /// Sentinel for infinite prolong time in file rows and script calls; the model holds this as
    /// ProlongTimeInfinite instead of in ProlongTime.
    /// </summary>
    private const int INFINITE_VALUE = 255;
    /// <summary>
    /// Numeric prolong time given to the model when a loaded file says infinite, so clearing the
    /// flag starts from this value.
    /// </summary>
    private const int MAX_PROLONG_TIME = 150;
    #endregion

    #region Constructors
    public OccupancyDaylightDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.OccupancyDaylight)
    {
    }
    #endregion

    #region Private Properties
    /// <summary>
    /// Hides the base property with a typed view; the cast throws InvalidCastException if the base
    /// model is of another type.
    /// </summary>
    private new OccupancyDaylightViewModelData Model
    {
        get { return (OccupancyDaylightViewModelData)base.Model; }
    }

    private new OccupancyDaylightViewModelData TempModel
    {
        get { return (OccupancyDaylightViewModelData)base.TempModel; }
    }
    #endregion

    #region IFileDataHandler implementation
    /// <summary>
    /// Reads the validation state the model currently holds; it does not validate here.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return (Model.IsValid);
    }

    /// <summary>
    /// Returns null after raising an error message on any failure; otherwise returns a validated
    /// clone, leaving Model itself unchanged.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        int prolongTime;
        var savedFeatureVersion = Model.FeatureVersion;
        IFeatureConversion conversion = new OccupancyDaylightConverter();
        // Loading continues only when the converter reports that it can bring the data to the
        // saved version; otherwise the version error is raised and null returned.
        var needConversion = conversion.ConversionPossible(data, savedFeatureVersion);

        if (needConversion)
        {
            var notConvertedItems = new List<string>();
            try
            {
                // Any exception from conversion aborts loading and is reported as invalid loaded
                // data.
                conversion.ConvertData(data, savedFeatureVersion, notConvertedItems);
            }
            catch (Exception)
            {
                InvokeErrorMessage(
                    String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                return (null);
            }
        }
        else
        {
            InvokeErrorMessage(
                String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId,
                    data.FeatureVersion));
            return (null);
        }

        // The Values item is mandatory; without it nothing is copied.
        if (!data.ItemData.ContainsKey(FeatureSet.OccupancyDaylight.Values))
        {
            InvokeErrorMessage(
                String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId));
            return (null);
        }

        // Values are written into a clone so Model keeps its state if the caller discards the
        // result.
        var modelData = (OccupancyDaylightViewModelData) Model.Clone();
        FeatureItemData featureValues = data.ItemData[FeatureSet.OccupancyDaylight.Values];
        // Only the first row is read; Field<int> throws if the column is missing, null or of
        // another type.
        modelData.HoldTime.Value =
            featureValues.FeatureData.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.HoldTime);
        prolongTime =
            featureValues.FeatureData.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.ProlongTime);
        // Example: a stored 255 gives infinite true and ProlongTime 150; a stored 30 gives
        // infinite false and ProlongTime 30.
        modelData.ProlongTimeInfinite = (prolongTime == INFINITE_VALUE);
        modelData.ProlongTime.Value = prolongTime != INFINITE_VALUE ? prolongTime : MAX_PROLONG_TIME;
        modelData.BackgroundLightLevel.Value =
            featureValues.FeatureData.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.BackgroundLightLevel);
        modelData.GraceFading.Value =
            featureValues.FeatureData.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.GraceFading);
        modelData.LedIndicator.Value =
            featureValues.FeatureData.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.LedIndicator);
        modelData.Occupancy.Value =
            featureValues.FeatureData.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.Occupancy);
        modelData.DaylightBasedControl.Value =
            featureValues.FeatureData.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.DaylightBasedControl);
        // Whether the V2 items are read depends on the current model, not on the file, so a V2
        // model expects both items to be present.
        if (modelData.HasScriptV2Values)
        {
            FeatureItemData modeValue = data.ItemData[FeatureSet.OccupancyDaylight.OccupancyMode];
            modelData.OccupancyMode.Value =
                modeValue.FeatureData.Rows[0].Field<byte>(FeatureSet.OccupancyDaylight.OccupancyMode);
            FeatureItemData ecoLevel = data.ItemData[FeatureSet.OccupancyDaylight.EcoLevel];
            modelData.EcoLevel.Value =
                ecoLevel.FeatureData.Rows[0].Field<byte>(FeatureSet.OccupancyDaylight.EcoLevel);
        }
        // Validates after every field is set, so the returned clone's IsValid reflects the loaded
        // values.
        modelData.Validate();

        return (modelData);
    }

    /// <summary>
    /// On an invalid model this returns a FeatureData with no items, not null, after raising an
    /// error message.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            var errorMessage = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                FeatureId);
            InvokeErrorMessage(errorMessage);
            return (featureData);
        }

        // Add all items to the received Feature Data
        var item = new FeatureItemData();
        item.ItemName = FeatureSet.OccupancyDaylight.Values;
        item.FeatureData = createFeatureValues();
        // Keyed by item name, the same key SetFeatureData uses to look the table up.
        featureData.ItemData.Add(item.ItemName, item);

        // Each V2 value gets its own one-column byte table, named after its item, mirroring what
        // SetFeatureData reads back.
        if (Model.HasScriptV2Values)
        {
            var modeValue = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
            modeValue.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode,
                typeof(byte));
            modeValue.Rows.Add(Model.OccupancyMode.Value);

            item = new FeatureItemData();
            item.ItemName = FeatureSet.OccupancyDaylight.OccupancyMode;
            item.FeatureData = modeValue;
            featureData.ItemData.Add(item.ItemName, item);

            var ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
            ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
            ecoLevel.Rows.Add(Model.EcoLevel.Value);

            item = new FeatureItemData();
            item.ItemName = FeatureSet.OccupancyDaylight.EcoLevel;
            item.FeatureData = ecoLevel;
            featureData.ItemData.Add(item.ItemName, item);
        }

        return (featureData);
    }
    #endregion

    #region Callbacks
    public override void ReadConfiguration()
    {
        // The script must be an OccupancyConfigurator or the cast throws; V2 reads are added only
        // when it is also an OccupancyEcoController.
        var scriptV1 = (OccupancyConfigurator)Script;
        // Each operation is tagged with the item name that HandleFeatureDataReceived later
        // switches on.
        ExecuteReadWriteFunction(() => scriptV1.QueueNodeApply(ReadNode), FeatureSet.OccupancyDaylight.Values);

        var scriptV2 = Script as OccupancyEcoController;
        if (scriptV2 != null)
        {
            ExecuteReadWriteFunction(() => scriptV2.ScheduleOccupancyRead(ReadNode), FeatureSet.OccupancyDaylight.OccupancyMode);
            ExecuteReadWriteFunction(() => scriptV2.ScheduleEcoLevelRead(ReadNode), FeatureSet.OccupancyDaylight.EcoLevel);
        }
    }

    public override void WriteConfiguration()
    {
        var scriptV1 = (OccupancyConfigurator)Script;
        // Infinite is sent as 255, the same encoding used in the file table.
        ExecuteReadWriteFunction(() =>
            scriptV1.QueueSettingsApply(Model.HoldTime.Value,
                Model.ProlongTimeInfinite ? INFINITE_VALUE : Model.ProlongTime.Value,
                Model.GraceFading.Value,
                Model.BackgroundLightLevel.Value,
                Model.LedIndicator.Value,
                Model.Occupancy.Value,
                Model.DaylightBasedControl.Value,
                WriteNode),
            FeatureSet.OccupancyDaylight.Values);
        var scriptV2 = Script as OccupancyEcoController;
        if (scriptV2 != null)
        {
            ExecuteReadWriteFunction(() => scriptV2.ScheduleOccupancyWrite(Model.OccupancyMode.Value, WriteNode), FeatureSet.OccupancyDaylight.OccupancyMode);
            ExecuteReadWriteFunction(() => scriptV2.ScheduleEcoLevelWrite(Model.EcoLevel.Value, WriteNode), FeatureSet.OccupancyDaylight.EcoLevel);
        }
    }

    /// <summary>
    /// Received values go into TempModel, not Model. Names other than the three items are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        int prolongTime;
        var table = Script.GetData(featureName);
        switch (featureName)
        {
            // Only this case validates, because only this table carries the range-checked values.
            case var _ when featureName == FeatureSet.OccupancyDaylight.Values:
                TempModel.HoldTime.Value =
                    table.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.HoldTime);
                prolongTime =
                    table.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.ProlongTime);
                // An infinite reading leaves the previous ProlongTime untouched, unlike
                // SetFeatureData, which sets it to 150.
                if (prolongTime != INFINITE_VALUE)
                {
                    TempModel.ProlongTime.Value = prolongTime;
                }
                TempModel.ProlongTimeInfinite = (prolongTime == INFINITE_VALUE);
                TempModel.GraceFading.Value =
                    table.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.GraceFading);
                TempModel.BackgroundLightLevel.Value =
                    table.Rows[0].Field<int>(FeatureSet.OccupancyDaylight.BackgroundLightLevel);
                TempModel.LedIndicator.Value =
                    table.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.LedIndicator);
                TempModel.Occupancy.Value =
                    table.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.Occupancy);
                TempModel.DaylightBasedControl.Value =
                    table.Rows[0].Field<bool>(FeatureSet.OccupancyDaylight.DaylightBasedControl);
                TempModel.Validate();
                break;
            case var _ when featureName == FeatureSet.OccupancyDaylight.OccupancyMode:
                TempModel.OccupancyMode.Value =
                    table.Rows[0].Field<byte>(FeatureSet.OccupancyDaylight.OccupancyMode);
                break;
            case var _ when featureName == FeatureSet.OccupancyDaylight.EcoLevel:
                TempModel.EcoLevel.Value =
                    table.Rows[0].Field<byte>(FeatureSet.OccupancyDaylight.EcoLevel);
                break;
        }
    }
    #endregion

    #region Feature Item Data Creation
    /// <summary>
    /// Builds the single-row Values table; Rows.Add is positional, so its argument order must match
    /// the column order above it.
    /// </summary>
    private DataTable createFeatureValues()
    {
        var featureValues = new DataTable(FeatureSet.OccupancyDaylight.Values);

        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.HoldTime, typeof(int));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.ProlongTime, typeof(int));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.GraceFading, typeof(int));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.BackgroundLightLevel, typeof(int));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.LedIndicator, typeof(bool));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.Occupancy, typeof(bool));
        featureValues.Columns.Add(FeatureSet.OccupancyDaylight.DaylightBasedControl, typeof(bool));
        featureValues.Rows.Add(Model.HoldTime.Value,
            Model.ProlongTimeInfinite ? INFINITE_VALUE : Model.ProlongTime.Value,
            Model.GraceFading.Value,
            Model.BackgroundLightLevel.Value,
            Model.LedIndicator.Value,
            Model.Occupancy.Value,
            Model.DaylightBasedControl.Value);

        return (featureValues);
    }
    #endregion
}
