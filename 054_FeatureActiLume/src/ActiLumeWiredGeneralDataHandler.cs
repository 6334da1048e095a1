/*
 * Moves this feature's general and night-mode settings between a view-model, a file record and the
 * feature script. GetFeatureData packs the committed Model into two one-row DataTables keyed by
 * item name, and SetFeatureData reads them back into a validated clone of Model. ReadConfiguration
 * and WriteConfiguration run one script call per settings group through ExecuteReadWriteFunction.
 * Values coming back from the script arrive through HandleFeatureDataReceived, which fills
 * TempModel rather than Model. ParseNightModeData is shared by the file-load and script-receive
 * paths, so both read the night-mode table the same way.
 */
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using System.Windows;
using Utility;

class ActiLumeWiredGeneralDataHandler : FeatureDataHandlerBase, IFileDataHandler
{

    #region Constructor

    /// <summary>
    /// Passes the view-model and the ActiLumeWiredGeneral feature set to the base class, which
    /// supplies Model, TempModel, Script and FeatureId to the members below.
    /// </summary>
    public ActiLumeWiredGeneralDataHandler(ActiLumeWiredGeneralViewModel viewModel)
        : base(viewModel, FeatureSet.ActiLumeWiredGeneral)
    {
    }
    
    #endregion

    #region Properties

    /// <summary>
    /// Typed view of the base model; the cast throws InvalidCastException if the base holds any
    /// other model type.
    /// </summary>
    private ActiLumeWiredGeneralViewModelData Model
    {
        get { return (ActiLumeWiredGeneralViewModelData)base.Model; }
    }


    /// <summary>
    /// Typed view of the base TempModel, the model that HandleFeatureDataReceived fills from script
    /// data.
    /// </summary>
    private ActiLumeWiredGeneralViewModelData TempModel
    {
        get { return (ActiLumeWiredGeneralViewModelData)base.TempModel; }
    }

    #endregion

    #region IFileDataHandler

    /// <summary>
    /// Uses the same IsValid flag that GetFeatureData checks, so a true result here means
    /// GetFeatureData will produce both item tables.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Created before the validity check, so an invalid model still yields a FeatureData with
        // id, extension and version but an empty ItemData, rather than null.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage);
            return data;
        }

        // Rows.Add assigns values by position, so the order of the Columns.Add calls must match
        // the order of the values passed to Rows.Add; adding a column means inserting its value at
        // the same index, while SetFeatureData reads by column name.
        FeatureItemData item = new FeatureItemData();
        {
            item.FeatureData = new DataTable(FeatureSet.ActiLumeWiredGeneral.Values);
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Configuration, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Mode, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.IrChannel, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.Region, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.OccupancySharing, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing, typeof(bool));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing, typeof(bool));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages, typeof(bool));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting, typeof(bool));

            item.FeatureData.Rows.Add(
                    Model.Configuration.Value,
                    Model.Mode.Value,
                    Model.IrChannel.Value,
                    Model.Region.Value,
                    Model.OccupancySharing.Value,
                    Model.LocalDaylightSensing.Value,
                    Model.LocalPresenceSensing.Value,
                    Model.PresenceSensorSensitivity.Value,
                    Model.SendHvacMessages.Value,
                    Model.DaliOccupancyReporting.Value
                    );
        }
        item.ItemName = FeatureSet.ActiLumeWiredGeneral.Values;
        // The table name and the item key are both the Values name, and SetFeatureData looks the
        // item up by this key.
        data.ItemData.Add(item.ItemName, item);

        // Night-mode settings go into a second one-row table under their own key, so the two
        // groups can be read and written independently.
        item = new FeatureItemData();
        {
            item.FeatureData = new DataTable(FeatureSet.ActiLumeWiredGeneral.NightModeValues);
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel, typeof(int));
            item.FeatureData.Columns.Add(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime, typeof(int));

            item.FeatureData.Rows.Add(
                    Model.NightModeHoldTime.Value,
                    Model.NightModeBackgroundLevel.Value,
                    Model.NightModeProlongTime.Value
                    );
        }
        item.ItemName = FeatureSet.ActiLumeWiredGeneral.NightModeValues;
        data.ItemData.Add(item.ItemName, item);

        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Only the Values item is checked; when it is missing, an error message is raised and null
        // is returned instead of a model.
        if (!data.ItemData.ContainsKey(FeatureSet.ActiLumeWiredGeneral.Values))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage);
            return null;
        }

        // Loaded values go into a clone, so the live Model is untouched and the caller decides
        // whether to adopt the returned model.
        ActiLumeWiredGeneralViewModelData model = (ActiLumeWiredGeneralViewModelData)Model.Clone();

        FeatureItemData item = data.ItemData[FeatureSet.ActiLumeWiredGeneral.Values];
        FeatureItemData nightModeItem = data.ItemData[FeatureSet.ActiLumeWiredGeneral.NightModeValues];

        // Only row 0 is read, matching the single row GetFeatureData writes; Field<int> throws
        // InvalidCastException if the cell holds DBNull, and Rows[0] throws
        // IndexOutOfRangeException on an empty table.
        model.Configuration.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Configuration);
        model.Mode.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Mode);
        model.IrChannel.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.IrChannel);
        model.Region.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Region);
        model.OccupancySharing.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.OccupancySharing);
        model.LocalDaylightSensing.Value = (bool)item.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing);
        model.LocalPresenceSensing.Value = (bool)item.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing);
        model.PresenceSensorSensitivity.Value = (int)item.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity);
        model.SendHvacMessages.Value = (bool)item.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages);
        model.DaliOccupancyReporting.Value = (bool)item.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting);
        ParseNightModeData(nightModeItem.FeatureData, model);
        // Validation runs after every field, night mode included, is set, so the result reflects
        // the combined values.
        model.Validate();

        return model;
    }

    #endregion

    #region FeatureDataHandlerBase

    public override void ReadConfiguration()
    {
        var actilumeScript = (ActiLumeWiredFeature)Script;
        // General values are requested before night-mode values; each script call is handed to
        // ExecuteReadWriteFunction together with the group name it concerns.
        ExecuteReadWriteFunction(delegate() { actilumeScript.ReadGeneralValues(ReadNode); }, FeatureSet.ActiLumeWiredGeneral.Values);
        ExecuteReadWriteFunction(delegate() { actilumeScript.ReadNightModeValues(ReadNode); }, FeatureSet.ActiLumeWiredGeneral.NightModeValues);
    }

    public override void WriteConfiguration()
    {
        var actilumeScript = (ActiLumeWiredFeature)Script;
        // GetValues and GetNightModeValues run inside the delegates, so they copy Model as it
        // stands when ExecuteReadWriteFunction invokes them.
        ExecuteReadWriteFunction(delegate() { actilumeScript.SetGeneralValues(GetValues(), WriteNode); }, FeatureSet.ActiLumeWiredGeneral.Values);
        ExecuteReadWriteFunction(delegate() { actilumeScript.SetNightModeValues(GetNightModeValues(), WriteNode); }, FeatureSet.ActiLumeWiredGeneral.NightModeValues);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // The table is fetched by the same name that selects the branch below.
        System.Data.DataTable table = Script.GetData(featureName);

        // Unlike the file format, this branch also reads CalibratedSetpoint, so the incoming table
        // must contain that column.
        if (featureName == FeatureSet.ActiLumeWiredGeneral.Values)
        {
            TempModel.Configuration.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Configuration);
            TempModel.Mode.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Mode);
            TempModel.IrChannel.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.IrChannel);
            TempModel.Region.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.Region);
            TempModel.OccupancySharing.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.OccupancySharing);
            TempModel.LocalDaylightSensing.Value = (bool)table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalDaylightSensing);
            TempModel.LocalPresenceSensing.Value = (bool)table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.LocalPresenceSensing);
            TempModel.PresenceSensorSensitivity.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.PresenceSensorSensitivity);
            TempModel.SendHvacMessages.Value = (bool)table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.SendHvacMessages);
            TempModel.CalibratedSetpoint.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.CalibratedSetpoint);
            TempModel.DaliOccupancyReporting.Value = (bool)table.Rows[0].Field<bool>(FeatureSet.ActiLumeWiredGeneral.DaliOccupancyReporting);
        }
        // Names other than the two groups match neither branch and leave TempModel unchanged.
        if (featureName == FeatureSet.ActiLumeWiredGeneral.NightModeValues)
        {
            ParseNightModeData(table, TempModel);
        }
    }

    #endregion

    /// <summary>
    /// Builds the script-side record from the committed Model, including CalibratedSetpoint, which
    /// the file tables in GetFeatureData do not carry.
    /// </summary>
    private ActiLumeWiredGeneralData GetValues()
    {
        ActiLumeWiredGeneralData actilumeData = new ActiLumeWiredGeneralData();

        actilumeData.Configuration = Model.Configuration.Value;
        actilumeData.Mode = Model.Mode.Value;
        actilumeData.IrChannel = Model.IrChannel.Value;
        actilumeData.Region = Model.Region.Value;
        actilumeData.OccupancySharing = Model.OccupancySharing.Value;
        actilumeData.LocalDaylightSensing = Model.LocalDaylightSensing.Value;
        actilumeData.CalibratedSetpoint = Model.CalibratedSetpoint.Value;
        actilumeData.LocalPresenceSensing = Model.LocalPresenceSensing.Value;
        actilumeData.PresenceSensorSensitivity = Model.PresenceSensorSensitivity.Value;
        actilumeData.SendHvacMessages = Model.SendHvacMessages.Value;
        actilumeData.DaliOccupancyReporting = Model.DaliOccupancyReporting.Value;

        return actilumeData;
    }

    /// <summary>
    /// Copies the three night-mode fields from Model into the record that SetNightModeValues
    /// receives.
    /// </summary>
    private ActiLumeWiredNightModeData GetNightModeValues()
    {
        ActiLumeWiredNightModeData actilumeData = new ActiLumeWiredNightModeData();

        actilumeData.NightModeHoldTime = Model.NightModeHoldTime.Value;
        actilumeData.NightModeBackgroundLevel = Model.NightModeBackgroundLevel.Value;
        actilumeData.NightModeProlongTime = Model.NightModeProlongTime.Value;

        return actilumeData;
    }

    /// <summary>
    /// Fills the given model from row 0 of the table. SetFeatureData passes its clone and
    /// HandleFeatureDataReceived passes TempModel, so a change to this column mapping affects both
    /// the file-load and script-receive paths.
    /// </summary>
    private void ParseNightModeData(DataTable table, ActiLumeWiredGeneralViewModelData model)
    {
        model.NightModeHoldTime.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeHoldTime);
        model.NightModeBackgroundLevel.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeBackgroundLevel);
        model.NightModeProlongTime.Value = (int)table.Rows[0].Field<int>(FeatureSet.ActiLumeWiredGeneral.NightModeProlongTime);
    }
}
