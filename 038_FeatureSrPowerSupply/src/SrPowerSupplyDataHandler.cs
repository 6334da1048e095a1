/*
 * Moves a power-supply feature's settings between a view model, a file format of one-row
 * DataTables keyed by item name, and device reads and writes queued through a script.
 * GetFeatureData turns the view model into those tables, and SetFeatureData converts loaded data
 * to the current feature version before reading it into a copy of the view model. The Read and
 * Write methods only queue script work; HandleFeatureDataReceived later copies the returned tables
 * into TempModel, never into Model. Version 1 carries only the enabled flag, and higher versions
 * add four boolean settings.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureSrPowerSupply;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using static Utility.FeatureSet;

internal class SrPowerSupplyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public SrPowerSupplyDataHandler(SrPowerSupplyViewModel model) : base(model, FeatureSet.SrPowerSupply)
    {
    }

    /// <summary>
    /// Both accessors cast the base class's models on every access, so the base must hold
    /// SrPowerSupplyViewModelData instances or the cast throws InvalidCastException.
    /// </summary>
    private SrPowerSupplyViewModelData ViewModel { get { return (SrPowerSupplyViewModelData)this.Model; } }
    private SrPowerSupplyViewModelData TempViewModel { get { return (SrPowerSupplyViewModelData)this.TempModel; } }

    #region IFileDataHandler
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // When the model is invalid, this object is still returned after the error is raised,
        // carrying only the feature id, extension and version with no items, so callers receive an
        // empty result rather than null.
        FeatureData result = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        if (!this.Model.IsValid)
        {
            string strError = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            this.InvokeErrorMessage(strError);
            return result;
        }

        FeatureItemData itemData;

        // The enabled item is written for every version and is the only item SetFeatureData checks
        // for before loading.
        DataTable dataTableEnabled = new DataTable();
        dataTableEnabled.Columns.Add(FeatureSet.SrPowerSupply.Enabled, typeof(bool));
        dataTableEnabled.Rows.Add(this.Model.FeatureEnabled);
        itemData = new FeatureItemData() { ItemName = FeatureSet.SrPowerSupply.Enabled, FeatureData = dataTableEnabled };
        result.ItemData.Add(itemData.ItemName, itemData);

        // Version 1 or lower stops here, so such files hold just the enabled flag.
        if (this.Model.FeatureVersion <= 1)
            return result;

        // Each optional setting is added only when its Has flag is set, so a saved file can lack
        // any of the four items.
        if (this.ViewModel.HasCurrentSelect)
        {
            DataTable dataTableSrPsuCurrentSelect = new DataTable(FeatureSet.SrPowerSupply.SrPsuCurrentSelect);
            dataTableSrPsuCurrentSelect.Columns.Add(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, typeof(bool));
            dataTableSrPsuCurrentSelect.Rows.Add(this.ViewModel.CurrentSelect.Value);
            itemData = new FeatureItemData() { ItemName = FeatureSet.SrPowerSupply.SrPsuCurrentSelect, FeatureData = dataTableSrPsuCurrentSelect };
            result.ItemData.Add(itemData.ItemName, itemData);
        }

        if (this.ViewModel.HasAutoDisable)
        {
            DataTable dataTableSrPsuAutoDisable = new DataTable(FeatureSet.SrPowerSupply.SrPsuAutoDisable);
            dataTableSrPsuAutoDisable.Columns.Add(FeatureSet.SrPowerSupply.SrPsuAutoDisable, typeof(bool));
            dataTableSrPsuAutoDisable.Rows.Add(this.ViewModel.AutoDisable.Value);
            itemData = new FeatureItemData() { ItemName = FeatureSet.SrPowerSupply.SrPsuAutoDisable, FeatureData = dataTableSrPsuAutoDisable };
            result.ItemData.Add(itemData.ItemName, itemData);
        }

        if (this.ViewModel.HasHeartBeat)
        {
            DataTable dataTableSrPsuHeartBeat = new DataTable(FeatureSet.SrPowerSupply.SrPsuHeartBeat);
            dataTableSrPsuHeartBeat.Columns.Add(FeatureSet.SrPowerSupply.SrPsuHeartBeat, typeof(bool));
            dataTableSrPsuHeartBeat.Rows.Add(this.ViewModel.HeartBeat.Value);
            itemData = new FeatureItemData() { ItemName = FeatureSet.SrPowerSupply.SrPsuHeartBeat, FeatureData = dataTableSrPsuHeartBeat };
            result.ItemData.Add(itemData.ItemName, itemData);
        }

        if (this.ViewModel.HasLastGasp)
        {
            DataTable dataTableSrPsuLastGasp = new DataTable(FeatureSet.SrPowerSupply.SrPsuLastGasp);
            dataTableSrPsuLastGasp.Columns.Add(FeatureSet.SrPowerSupply.SrPsuLastGasp, typeof(bool));
            dataTableSrPsuLastGasp.Rows.Add(this.ViewModel.LastGasp.Value);
            itemData = new FeatureItemData() { ItemName = FeatureSet.SrPowerSupply.SrPsuLastGasp, FeatureData = dataTableSrPsuLastGasp };
            result.ItemData.Add(itemData.ItemName, itemData);
        }

        return result;
    }

    /// <summary>
    /// Returns null after raising an error when loading fails; on success it returns a validated
    /// copy and leaves the current Model untouched.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.Enabled))
        {
            string strError = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            InvokeErrorMessage(strError);
            return null;
        }

        // Loaded data is converted toward this model's version, and the items below are read from
        // data after ConvertData has run on it.
        int currentSharedFeatureVersion = this.Model.FeatureVersion;
        IFeatureConversion converter = new SrPowerSupplyConverter();

        if (converter.ConversionPossible(data, currentSharedFeatureVersion))
        {
            List<string> validationMessages = new List<string>();
            // Any exception thrown during conversion is reported as invalid loaded data and ends
            // the load with null.
            try
            {
                converter.ConvertData(data, currentSharedFeatureVersion, validationMessages);
            }
            catch (Exception)
            {
                this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId));
                return null;
            }
        }
        else
        {
            this.InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion));
            return null;
        }

        // Working on a clone keeps the live model unchanged until the caller applies the returned
        // object.
        SrPowerSupplyViewModelData result = (SrPowerSupplyViewModelData)this.ViewModel.Clone();

        FeatureItemData itemData;
        itemData = data.ItemData[FeatureSet.SrPowerSupply.Enabled];
        result.FeatureEnabled = (bool)itemData.FeatureData.Rows[0][FeatureSet.SrPowerSupply.Enabled];

        // For versions above 1 all four items are read without a ContainsKey check, so after
        // conversion the data is expected to contain every one of them, even though GetFeatureData
        // may omit some.
        if (this.Model.FeatureVersion > 1)
        {
            itemData = data.ItemData[FeatureSet.SrPowerSupply.SrPsuCurrentSelect];
            result.CurrentSelect.Value = (bool)itemData.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuCurrentSelect];

            itemData = data.ItemData[FeatureSet.SrPowerSupply.SrPsuLastGasp];
            result.LastGasp.Value = (bool)itemData.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuLastGasp];

            itemData = data.ItemData[FeatureSet.SrPowerSupply.SrPsuHeartBeat];
            result.HeartBeat.Value = (bool)itemData.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuHeartBeat];

            itemData = data.ItemData[FeatureSet.SrPowerSupply.SrPsuAutoDisable];
            result.AutoDisable.Value = (bool)itemData.FeatureData.Rows[0][FeatureSet.SrPowerSupply.SrPsuAutoDisable];
        }
        // Validation runs only after every field is assigned, so the result's validity reflects
        // the complete loaded state.
        result.Validate();

        return result;
    }
    #endregion

    #region Read and write values

    public override void ReadEnabled()
    {
        // The operation is only queued here; the feature name passed alongside is the same name
        // HandleFeatureDataReceived branches on when the read completes.
        this.ExecuteReadWriteFunction(() => { ((SrPowerSupplyScript)this.Script).QueueNodeRead(this.ReadNode); }, FeatureSet.SrPowerSupply.Enabled);
    }

    public override void WriteEnabled()
    {
        this.ExecuteReadWriteFunction(() => { ((SrPowerSupplyScript)this.Script).QueueNodeWrite(this.Model.FeatureEnabled, this.WriteNode); }, FeatureSet.SrPowerSupply.Enabled);
    }

    public override void ReadConfiguration()
    {
        // The pattern match both checks and casts; with any other script type nothing is queued
        // and no error is raised.
        if (!(this.Script is SrPowerSupplyConfigScript configScript))  // early out if script not available
            return;

        this.ExecuteReadWriteFunction(() => { configScript.readValues(this.ReadNode); }, FeatureSet.SrPowerSupply.Values);
    }

    public override void WriteConfiguration()
    {
        if (!(this.Script is SrPowerSupplyConfigScript configScript))  // early out if script not available
            return;

        // Byte layout is CurrentSelect, AutoDisable, HeartBeat, LastGasp at indexes 0 to 3, and
        // Convert.ToByte maps true to 1 and false to 0, so true, false, true, true becomes {1, 0,
        // 1, 1}.
        byte[] data = new byte[4];

        data[0] = Convert.ToByte(this.ViewModel.CurrentSelect.Value);
        data[1] = Convert.ToByte(this.ViewModel.AutoDisable.Value);
        data[2] = Convert.ToByte(this.ViewModel.HeartBeat.Value);
        data[3] = Convert.ToByte(this.ViewModel.LastGasp.Value);
        // The lambda captures this array, so the values sent are the ones taken from the view
        // model at the moment this method ran.
        this.ExecuteReadWriteFunction(() => { configScript.writeValues(data, this.WriteNode); }, FeatureSet.SrPowerSupply.Values);

    }
    #endregion

    /// <summary>
    /// Values arriving from the device go into TempViewModel, not the live model; names other than
    /// Enabled and Values are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // If the enabled value has been received, store the value in the view model
        if (featureName == FeatureSet.SrPowerSupply.Enabled)
        {
            DataTable data = this.Script.GetData(featureName);

            var tempData = this.TempViewModel;

            tempData.FeatureEnabled = (bool)data.Rows[0][FeatureSet.SrPowerSupply.Enabled];
        }
        else if (featureName == FeatureSet.SrPowerSupply.Values)
        {
            // A single Values notification is followed by four separate GetData calls by item
            // name, each reading row 0, so every table must hold at least one row or the indexer
            // throws.
            DataTable data = this.Script.GetData(FeatureSet.SrPowerSupply.SrPsuCurrentSelect);
            this.TempViewModel.CurrentSelect.Value = (bool)data.Rows[0][FeatureSet.SrPowerSupply.SrPsuCurrentSelect];

            data = this.Script.GetData(FeatureSet.SrPowerSupply.SrPsuLastGasp);
            this.TempViewModel.LastGasp.Value = (bool)data.Rows[0][FeatureSet.SrPowerSupply.SrPsuLastGasp];

            data = this.Script.GetData(FeatureSet.SrPowerSupply.SrPsuHeartBeat);
            this.TempViewModel.HeartBeat.Value = (bool)data.Rows[0][FeatureSet.SrPowerSupply.SrPsuHeartBeat];

            data = this.Script.GetData(FeatureSet.SrPowerSupply.SrPsuAutoDisable);
            this.TempViewModel.AutoDisable.Value = (bool)data.Rows[0][FeatureSet.SrPowerSupply.SrPsuAutoDisable];
        }
    }
}
