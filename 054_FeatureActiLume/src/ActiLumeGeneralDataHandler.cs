/*
 * Moves ActiLume general settings between the view model, a one-row DataTable used for saving and
 * loading, and the device script. GetFeatureData packs the current Model into a table stored under
 * the Values item name. SetFeatureData reads such a table into a clone of Model and returns the
 * clone, leaving Model itself untouched. ReadConfiguration and WriteConfiguration run script calls
 * through the base read/write wrapper, and values the script reports back land in TempModel
 * through HandleFeatureDataReceived. The FullFunctionality flag decides which fields are read from
 * a loaded table and whether a FadeTime column is written.
 */
using System;
using System.Data;
using FeatureActiLume.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using Utility;

using FeatureActiLume.Scripts;

internal class ActiLumeGeneralDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public ActiLumeGeneralDataHandler(ActiLumeGeneralViewModel viewModel) : base(viewModel, Utility.FeatureSet.ActiLumeGeneral)
	{
	}

    /// <summary>
    /// Typed view of the base model; the cast throws InvalidCastException if the base holds a
    /// different view-model type.
    /// </summary>
    private ActiLumeGeneralViewModelData Model => (ActiLumeGeneralViewModelData)base.Model;

    private ActiLumeGeneralViewModelData TempModel => (ActiLumeGeneralViewModelData)base.TempModel;

    /// <summary>
    /// Adds no check of its own and mirrors the base model's IsValid flag.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData featureData = new FeatureData(base.FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);
        // An invalid model still yields a FeatureData object, but no item is added to it after the
        // error message is raised.
        if (!base.Model.IsValid)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, base.FeatureId);
            string details = null;
            base.InvokeErrorMessage(message, details);

            return featureData;
        }

        FeatureItemData featureItemDatum = new FeatureItemData();

        featureItemDatum.ItemName = Utility.FeatureSet.ActiLumeGeneral.Values;
        featureItemDatum.FeatureData = MakeDataTable();

        featureData.ItemData.Add(featureItemDatum.ItemName, featureItemDatum);

        return featureData;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A file without the Values item raises an error and returns null before any model is
        // cloned or changed.
        if (!data.ItemData.ContainsKey(Utility.FeatureSet.ActiLumeGeneral.Values))
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, base.FeatureId);
            string details = null;
            base.InvokeErrorMessage(message, details);

            return null;
        }

        // Values are written into a clone, so an exception from Rows[0] (empty table) or Field<T>
        // (missing column or DBNull in a bool/int column) leaves Model unchanged.
        ActiLumeGeneralViewModelData cloneModel = (ActiLumeGeneralViewModelData)base.Model.Clone();

        FeatureItemData item = data.ItemData[Utility.FeatureSet.ActiLumeGeneral.Values];

        // WalkTest and SendHvacMessages are read in every case; all other fields are read only
        // when the clone, and hence the current model, has FullFunctionality set, whatever the
        // file holds.
        cloneModel.WalkTest.Value = item.FeatureData.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.WalkTest);
        cloneModel.SendHvacMessages.Value = item.FeatureData.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.SendHvacMessages);
        
        if (cloneModel.FullFunctionality)
        {
            cloneModel.Configuration.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.DaliConfig);
            cloneModel.BurnIn.Value = item.FeatureData.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.BurnIn);
            cloneModel.OccupancySharing.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.OccupancySharing);
            cloneModel.IrChannel.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.IrChannel);
            cloneModel.Region.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.Region);
            cloneModel.Mode.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.Mode);
            cloneModel.CalibratedSetpoint.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.CalibratedSetpoint);

            // FadeTime is optional, so tables saved without that column still load; the clone then
            // keeps FadeTime as cloned from Model.
            if (item.FeatureData.Columns.Contains(Utility.FeatureSet.ActiLumeGeneral.FadeTime))
            {
                cloneModel.FadeTime.Value = item.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.FadeTime);
            }
        }

        // The clone is validated before it is returned, so the caller gets its validity state
        // already computed.
        cloneModel.Validate();

        return cloneModel;
    }

    public override void ReadConfiguration()
    {
        ActiLumeGeneralScript actilumeScript = (ActiLumeGeneralScript)base.Script;
        base.ExecuteReadWriteFunction(delegate
        {
            // The script reads the device and passes results to ReadNode; the base wrapper runs
            // this under the Values item name.
            actilumeScript.ReadGeneralValues(ReadNode);
        }, Utility.FeatureSet.ActiLumeGeneral.Values);
    }

    public override void WriteConfiguration()
    {
        ActiLumeGeneralScript actilumeScript = (ActiLumeGeneralScript)base.Script;
        base.ExecuteReadWriteFunction(delegate
        {
            // MakeData runs inside the delegate, so the snapshot reflects Model when the wrapper
            // executes it, not when WriteConfiguration was called.
            actilumeScript.ValidateGeneralData(MakeData(), WriteNode);
        }, Utility.FeatureSet.ActiLumeGeneral.Values);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Data is fetched for every feature name, but only the Values name is copied into
        // TempModel; any other name is ignored.
        var table = base.Script.GetData(featureName);
        if (featureName == Utility.FeatureSet.ActiLumeGeneral.Values)
        {
            // All ten columns, FadeTime included, are read here regardless of FullFunctionality,
            // so the received table must contain every one of them.
            TempModel.Region.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.Region);
            TempModel.Configuration.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.DaliConfig);
            TempModel.WalkTest.Value = table.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.WalkTest);
            TempModel.Mode.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.Mode);
            TempModel.CalibratedSetpoint.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.CalibratedSetpoint);
            TempModel.BurnIn.Value = table.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.BurnIn);
            TempModel.IrChannel.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.IrChannel);
            TempModel.SendHvacMessages.Value = table.Rows[0].Field<bool>(Utility.FeatureSet.ActiLumeGeneral.SendHvacMessages);
            TempModel.OccupancySharing.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.OccupancySharing);
            TempModel.FadeTime.Value = table.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeGeneral.FadeTime);
        }
    }

    /// <summary>
    /// DataRowCollection.Add maps values by position, so the argument order in both Rows.Add calls
    /// must match the column order below: Region first, SendHvacMessages ninth.
    /// </summary>
    private DataTable MakeDataTable()
    {
        var table = new DataTable(Utility.FeatureSet.ActiLumeGeneral.Values);
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.Region, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.Mode, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.CalibratedSetpoint, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.DaliConfig, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.OccupancySharing, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.IrChannel, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.BurnIn, typeof(bool));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.WalkTest, typeof(bool));
        table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.SendHvacMessages, typeof(bool));

        // With FullFunctionality set, FadeTime becomes a tenth column and a tenth row value;
        // otherwise the table has 9 columns and 9 values, the layout SetFeatureData accepts
        // through its FadeTime column check.
        if (Model.FullFunctionality)
        {
            table.Columns.Add(Utility.FeatureSet.ActiLumeGeneral.FadeTime, typeof(int));
            table.Rows.Add
            (
                    Model.Region.Value,
                    Model.Mode.Value,
                    Model.CalibratedSetpoint.Value,
                    Model.Configuration.Value,
                    Model.OccupancySharing.Value,
                    Model.IrChannel.Value,
                    Model.BurnIn.Value,
                    Model.WalkTest.Value,
                    Model.SendHvacMessages.Value,
                    Model.FadeTime.Value
            );
        }
        else
        {
            table.Rows.Add
            (
                    Model.Region.Value,
                    Model.Mode.Value,
                    Model.CalibratedSetpoint.Value,
                    Model.Configuration.Value,
                    Model.OccupancySharing.Value,
                    Model.IrChannel.Value,
                    Model.BurnIn.Value,
                    Model.WalkTest.Value,
                    Model.SendHvacMessages.Value
            );
        }

        return table;
    }

    /// <summary>
    /// Every field is copied whatever FullFunctionality is, including FadeTime, and several names
    /// change on the way: Configuration becomes DaliConfig, IrChannel becomes IrGroupAddr and Mode
    /// becomes ApplicationMode.
    /// </summary>
    private ActiLumeGeneralData MakeData()
    {
        var content = new ActiLumeGeneralData();
        content.DaliConfig = Model.Configuration.Value;
        content.CalibratedSetpoint = Model.CalibratedSetpoint.Value;
        content.WalkTest = Model.WalkTest.Value;
        content.OccupancySharing = Model.OccupancySharing.Value;
        content.IrGroupAddr = Model.IrChannel.Value;
        content.BurnIn = Model.BurnIn.Value;
        content.SendHvacMessages = Model.SendHvacMessages.Value;
        content.Region = Model.Region.Value;
        content.ApplicationMode = Model.Mode.Value;
        content.FadeTime = Model.FadeTime.Value;

        return content;
    }
}
