/*
 * Converts the dwell-time feature's two boolean settings, Active and Enabled, between the view
 * model and a FeatureData made of one-row tables, and moves them to and from the script.
 * GetFeatureData packs the settings, and SetFeatureData unpacks them into a validated clone of
 * Data; both key them by FeatureSet.DwellTime names. ReadConfiguration and WriteConfiguration each
 * issue two script requests, and HandleFeatureDataReceived later copies the received tables into
 * TempData, choosing the field by the tag that was passed to ExecuteReadWriteFunction.
 */
using System;
using System.Data;


using Utility;

using FeatureGenerics.DataHandler;

using FeatureDwellTime;

class DwellTimeFeatureHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DwellTimeFeatureHandler(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.DwellTime)
    {

    }

    /// <summary>
    /// Data and TempData cast the base Model and TempModel, so the base must hold
    /// DwellTimeViewModelData or these casts throw InvalidCastException.
    /// </summary>
    private DwellTimeViewModelData Data => (DwellTimeViewModelData)Model;

    private DwellTimeViewModelData TempData => (DwellTimeViewModelData)TempModel;


    #region Saving and Loading Data


    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData itemDataDwellTimeValues;
        DataTable dataTableDwellTimeValues;

        FeatureItemData itemDataDwellTimeEnabled;
        DataTable dataTableDwellTimeEnabled;


        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // The FeatureData is built before this check, so on invalid data the error is raised and
        // the caller still gets an object, just with an empty ItemData.
        if (!Data.IsValid)
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            InvokeErrorMessage(message, null);

            return data;
        }

        // With allowSaving false the result likewise carries only id, extension and version.
        if (allowSaving)
        {
            // Each setting becomes a one-column, one-row table whose table, column and item names
            // are all the same key; SetFeatureData reads it back by that key from row 0.
            dataTableDwellTimeValues = new DataTable(FeatureSet.DwellTime.Active);
            dataTableDwellTimeValues.Columns.Add(FeatureSet.DwellTime.Active, typeof(bool));
            dataTableDwellTimeValues.Rows.Add(Data.Active.Value);

            itemDataDwellTimeValues = new FeatureItemData()
            {
                ItemName = FeatureSet.DwellTime.Active,
                FeatureData = dataTableDwellTimeValues
            };

            data.ItemData.Add(itemDataDwellTimeValues.ItemName, itemDataDwellTimeValues);

            dataTableDwellTimeEnabled = new DataTable(FeatureSet.DwellTime.Enabled);
            dataTableDwellTimeEnabled.Columns.Add(FeatureSet.DwellTime.Enabled, typeof(bool));
            dataTableDwellTimeEnabled.Rows.Add(Data.Enabled.Value);

            itemDataDwellTimeEnabled = new FeatureItemData()
            {
                ItemName = FeatureSet.DwellTime.Enabled,
                FeatureData = dataTableDwellTimeEnabled
            };

            data.ItemData.Add(itemDataDwellTimeEnabled.ItemName, itemDataDwellTimeEnabled);
        }


        return data;
    }

    public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        FeatureItemData itemDataDwellTime;

        // Both keys must be present even when allowLoadingConfiguration is false; a missing one
        // yields null rather than a model.
        if (!data.ItemData.ContainsKey(FeatureSet.DwellTime.Active) ||
            !data.ItemData.ContainsKey(FeatureSet.DwellTime.Enabled))
        {
            string message = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string parameter = null;

            InvokeErrorMessage(message, parameter);

            return null;
        }


        // Cloning leaves the live Data untouched, so the caller decides whether to apply the
        // returned copy.
        var returnDwellTimeData = (DwellTimeViewModelData)Data.Clone();

        if (allowLoadingConfiguration)
        {
            // Dwell time is active
            itemDataDwellTime = data.ItemData[FeatureSet.DwellTime.Active];
            // Row 0 must exist and hold a bool; an empty table or DBNull makes this cast throw.
            returnDwellTimeData.Active.Value = (bool)itemDataDwellTime.FeatureData.Rows[0][FeatureSet.DwellTime.Active];

            // Dwell time is enabled
            itemDataDwellTime = data.ItemData[FeatureSet.DwellTime.Enabled];
            returnDwellTimeData.Enabled.Value = (bool)itemDataDwellTime.FeatureData.Rows[0][FeatureSet.DwellTime.Enabled];
        }


        // Validate runs whether or not values were loaded, so the copy's validity always reflects
        // its final values.
        returnDwellTimeData.Validate();

        return returnDwellTimeData;
    }

    #endregion


    #region *** I/O ***

    public override void ReadConfiguration()
    {
        DwellTimeFeatureBase script = (DwellTimeFeatureBase)Script;

        // The Enabled read is tagged Values and the Values read is tagged Active;
        // HandleFeatureDataReceived matches on these same tags.
        ExecuteReadWriteFunction(() => script.RequestEnabledRead(ReadNode),
                                 FeatureSet.DwellTime.Values);

        ExecuteReadWriteFunction(() => script.RequestValuesRead(ReadNode),
                                 FeatureSet.DwellTime.Active);
    }

    public override void WriteConfiguration()
    {
        DwellTimeFeatureBase script = (DwellTimeFeatureBase)Script;

        // Convert.ToByte maps true to 1 and false to 0, so each payload is a single byte, e.g.
        // Active true gives { 1 }.
        byte[] dataActive = new byte[] { Convert.ToByte(Data.Active.Value) };

        byte[] dataValues = new byte[] { Convert.ToByte(Data.Enabled.Value) };

        // Matching the read tags, the Enabled byte goes out under Values, and the Active byte goes
        // through RequestValuesWrite under Active.
        ExecuteReadWriteFunction(() => script.RequestEnabledWrite(dataValues, WriteNode),
                                 FeatureSet.DwellTime.Values);

        ExecuteReadWriteFunction(() => script.RequestValuesWrite(dataActive, WriteNode),
                                 FeatureSet.DwellTime.Active);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable dataTable;

        // Received values land in TempData, not Data; a name matching neither tag changes nothing.
        if (featureName == FeatureSet.DwellTime.Values)
        {
            dataTable = Script.GetData(FeatureSet.DwellTime.Enabled);
            TempData.Enabled.Value = (bool)dataTable.Rows[0][FeatureSet.DwellTime.Enabled];
        }

        if (featureName == FeatureSet.DwellTime.Active)
        {
            dataTable = Script.GetData(FeatureSet.DwellTime.Active);
            TempData.Active.Value = (bool)dataTable.Rows[0][FeatureSet.DwellTime.Active];
        }
    }

    #endregion
}
