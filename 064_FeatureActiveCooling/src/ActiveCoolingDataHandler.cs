/*
 * Moves active cooling settings between the view model, a file format of three one-row tables and
 * a device script. GetFeatureData turns the current model into "Values", "Beta" and "Resistance"
 * tables, and SetFeatureData reads those same tables back into a validated clone, leaving the live
 * model alone. ReadConfiguration and WriteConfiguration run one script call per item.
 * HandleFeatureDataReceived takes script results by item name and stores them in TempModel, not
 * Model. The column names below are shared by the save and load paths.
 */
using FeatureActiveCooling;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System.Data;
using Utility;

class ActiveCoolingDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Column names of the Values table. Both FillValuesData and SetFeatureData use them, so a file
    /// saved under one name is only readable while the other side uses the same name.
    /// </summary>
    const string FAN_MIN_LEVEL = "FanMinLevel";
    const string FAN_START_LEVEL = "FanStartLevel";
    const string FAN_MAX_LEVEL = "FanMaxLevel";
    const string FAN_START_TEMPERATURE = "FanStartTemperature";
    const string FAN_MAX_TEMPERATURE = "FanMaxTemperature";
    public ActiveCoolingDataHandler(ActiveCoolingViewModel model) : base(model, FeatureSet.ActiveCooling) { }
    /// <summary>
    /// These casts throw InvalidCastException if Model or TempModel is not
    /// ActiveCoolingViewModelData. The Fill methods separately cast Model to
    /// ActiveCoolingViewModel, so the model must satisfy both casts.
    /// </summary>
    private ActiveCoolingViewModelData Data => (ActiveCoolingViewModelData)Model;
    private ActiveCoolingViewModelData TempData => (ActiveCoolingViewModelData)TempModel;
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Feature id, extension and version are set first. If the model is invalid, the caller
        // still gets this object, but with no item tables, after an error message is raised.
        FeatureData configData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (Model.IsValid == false)
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message);
            return configData;
        }
        // Each table is built with its columns and then filled with exactly one row from Model.
        // Each item name is added to ItemData once here, matching the three keys SetFeatureData
        // requires.
        DataTable valuesTable = GetValuesDataTable();
        FillValuesData(valuesTable);
        FeatureItemData values = new FeatureItemData { ItemName = FeatureSet.ActiveCooling.Values, FeatureData = valuesTable };
        configData.ItemData.Add(values.ItemName, values);
        DataTable betaTable = GetBetaDataTable();
        FillBetaData(betaTable);
        FeatureItemData beta = new FeatureItemData { ItemName = FeatureSet.ActiveCooling.Beta, FeatureData = betaTable };
        configData.ItemData.Add(beta.ItemName, beta);
        DataTable rTable = GetResistanceDataTable();
        FillResistanceData(rTable);
        FeatureItemData resistance = new FeatureItemData { ItemName = FeatureSet.ActiveCooling.Resistance, FeatureData = rTable };
        configData.ItemData.Add(resistance.ItemName, resistance);
        return configData;
    }
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All three items must be present. If any is missing, null is returned without an error
        // message, so callers must check for null.
        if (data.ItemData.ContainsKey(FeatureSet.ActiveCooling.Values) == false)
        {
            return null;
        }
        if (data.ItemData.ContainsKey(FeatureSet.ActiveCooling.Resistance) == false)
        {
            return null;
        }
        if (data.ItemData.ContainsKey(FeatureSet.ActiveCooling.Beta) == false)
        {
            return null;
        }
        // Values go into a clone, so a load that throws partway leaves the displayed model
        // unchanged. Each cell is read from row 0 with an (int) unbox. An empty table throws
        // IndexOutOfRangeException, and a DBNull or non-int cell throws InvalidCastException.
        ActiveCoolingViewModelData tempModel = (ActiveCoolingViewModelData)Data.Clone();
        {
            var valueData = data.ItemData[FeatureSet.ActiveCooling.Values].FeatureData;
            tempModel.Schedule.RFanMaxTemperature.Value = (int)valueData.Rows[0][FAN_MAX_TEMPERATURE];
            tempModel.Schedule.FanMinLevel.Value = (int)valueData.Rows[0][FAN_MIN_LEVEL];
            tempModel.Schedule.RFanStartTemperature.Value = (int)valueData.Rows[0][FAN_START_TEMPERATURE];
            tempModel.Schedule.FanMaxLevel.Value = (int)valueData.Rows[0][FAN_MAX_LEVEL];
            tempModel.Schedule.FanStartLevel.Value = (int)valueData.Rows[0][FAN_START_LEVEL];
        }
        {
            var betaData = data.ItemData[FeatureSet.ActiveCooling.Beta].FeatureData;
            tempModel.BetaValue.Value = (int)betaData.Rows[0][FeatureSet.ActiveCooling.Beta];
        }
        {
            var rData = data.ItemData[FeatureSet.ActiveCooling.Resistance].FeatureData;
            tempModel.ResistanceValue.Value = (int)rData.Rows[0][FeatureSet.ActiveCooling.Resistance];
        }
        // The clone is validated and then returned whatever the outcome, so the caller sees its
        // validity state.
        tempModel.Validate();
        return tempModel;
    }
    public override void ReadConfiguration()
    {
        var activeCoolingScript = (ActiveCoolingScript)Script;
        // Each item is read in its own call and tagged with its item name. These are the same five
        // names that HandleFeatureDataReceived distinguishes.
        ExecuteReadWriteFunction(() => { activeCoolingScript.GetBetaData(ReadNode); }, FeatureSet.ActiveCooling.Beta);
        ExecuteReadWriteFunction(() => { activeCoolingScript.GetResistanceData(ReadNode); }, FeatureSet.ActiveCooling.Resistance);
        ExecuteReadWriteFunction(() => { activeCoolingScript.GetStartPointData(ReadNode); }, FeatureSet.ActiveCooling.StartPoint);
        ExecuteReadWriteFunction(() => { activeCoolingScript.GetMaxPointData(ReadNode); }, FeatureSet.ActiveCooling.MaxPoint);
        ExecuteReadWriteFunction(() => { activeCoolingScript.GetMinLevelData(ReadNode); }, FeatureSet.ActiveCooling.MinLevel);
    }
    public override void WriteConfiguration()
    {
        var activeCoolingScript = (ActiveCoolingScript)Script;
        // Values are copied into locals before the lambdas, so each call sends the value as it was
        // when the call was set up. Only the start point, max point and min level are written;
        // beta and resistance are read but never sent here.
        var fanRStartTemp = Data.Schedule.RFanStartTemperature.Value;
        var fanStartLevel = Data.Schedule.FanStartLevel.Value;
        ExecuteReadWriteFunction(() => { activeCoolingScript.SetStartPointData(fanRStartTemp, fanStartLevel, WriteNode); }, FeatureSet.ActiveCooling.StartPoint);
        var fanRMaxTemp = Data.Schedule.RFanMaxTemperature.Value;
        var fanMaxLevel = Data.Schedule.FanMaxLevel.Value;
        ExecuteReadWriteFunction(() => { activeCoolingScript.SetMaxPointData(fanRMaxTemp, fanMaxLevel, WriteNode); }, FeatureSet.ActiveCooling.MaxPoint);
        var fanMinLevel = Data.Schedule.FanMinLevel.Value;
        ExecuteReadWriteFunction(() => { activeCoolingScript.SetMinLevelData(fanMinLevel, WriteNode); }, FeatureSet.ActiveCooling.MinLevel);
    }
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only row 0 of the returned table is used. Start and max points share the FanTemp and
        // FanLevel columns, while min level, beta and resistance use a column named after the item
        // itself. Unmatched names are ignored.
        var dataBack = Script.GetData(featureName);
        if (featureName == FeatureSet.ActiveCooling.StartPoint)
        {
            TempData.Schedule.RFanStartTemperature.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.FanTemp];
            TempData.Schedule.FanStartLevel.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.FanLevel];
        }
        else if (featureName == FeatureSet.ActiveCooling.MaxPoint)
        {
            TempData.Schedule.FanMaxLevel.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.FanLevel];
            TempData.Schedule.RFanMaxTemperature.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.FanTemp];
        }
        else if (featureName == FeatureSet.ActiveCooling.MinLevel)
        {
            TempData.Schedule.FanMinLevel.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.MinLevel];
        }
        else if (featureName == FeatureSet.ActiveCooling.Beta)
        {
            TempData.BetaValue.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.Beta];
        }
        else if (featureName == FeatureSet.ActiveCooling.Resistance)
        {
            TempData.ResistanceValue.Value = (int)dataBack.Rows[0][FeatureSet.ActiveCooling.Resistance];
        }
    }
    //--------------------------------------------------------------------------//
    //                         Private Helper Methods                           //
    //--------------------------------------------------------------------------//
    private DataTable GetValuesDataTable()
    {
        // Column order matters because FillValuesData adds its row by position: min level, start
        // level, max level, start temperature, max temperature. For example, Rows.Add(20, 30, 100,
        // 40, 70) puts 40 under FanStartTemperature and 70 under FanMaxTemperature.
        DataTable table = new DataTable();
        table.Columns.Add(FAN_MIN_LEVEL, typeof(int));
        table.Columns.Add(FAN_START_LEVEL, typeof(int));
        table.Columns.Add(FAN_MAX_LEVEL, typeof(int));
        table.Columns.Add(FAN_START_TEMPERATURE, typeof(int));
        table.Columns.Add(FAN_MAX_TEMPERATURE, typeof(int));
        return table;
    }
    private DataTable GetBetaDataTable()
    {
        DataTable table = new DataTable();
        // The single column is named after the item, which is the same name SetFeatureData reads
        // back.
        table.Columns.Add(FeatureSet.ActiveCooling.Beta, typeof(int));
        return table;
    }
    private DataTable GetResistanceDataTable()
    {
        DataTable table = new DataTable();
        table.Columns.Add(FeatureSet.ActiveCooling.Resistance, typeof(int));
        return table;
    }
    private void FillValuesData(DataTable table)
    {
        ActiveCoolingViewModel modelData = (ActiveCoolingViewModel)Model;
        int fanMinLevel = modelData.Schedule.FanMinLevel.Value;
        int fanStartLevel = modelData.Schedule.FanStartLevel.Value;
        int fanMaxLevel = modelData.Schedule.FanMaxLevel.Value;
        int fanStartTemperature = modelData.Schedule.RFanStartTemperature.Value;
        int fanMaxTemperature = modelData.Schedule.RFanMaxTemperature.Value;
        // The argument order must follow the column order of GetValuesDataTable, since values are
        // matched to columns by position, not by name.
        table.Rows.Add(fanMinLevel, fanStartLevel, fanMaxLevel, fanStartTemperature, fanMaxTemperature);
    }
    private void FillBetaData(DataTable beta)
    {
        ActiveCoolingViewModel modelData = (ActiveCoolingViewModel)Model;
        // One row holding the current beta value. SetFeatureData reads only this first row.
        beta.Rows.Add(modelData.BetaValue.Value);
    }
    private void FillResistanceData(DataTable resistance)
    {
        ActiveCoolingViewModel modelData = (ActiveCoolingViewModel)Model;
        // One row holding the resistance value, read back from row 0 when loading.
        resistance.Rows.Add(modelData.ResistanceValue.Value);
    }
}
