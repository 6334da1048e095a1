/*
 * Moves a minimum dim level feature between its view model, a script that reads and writes device
 * nodes, and DataTable-based FeatureData. GetFeatureData packs the model's enabled flag and level
 * into two one-row tables. SetFeatureData unpacks such tables into a clone of the model. The read
 * methods have the script fill nodes, and HandleFeatureDataReceived then copies each returned
 * table into TempModel. Write methods pass the current Model values to the script.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel;
using System;
using System.Data;
using Utility;

internal class MinDimLevelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public MinDimLevelDataHandler(MinDimLevelViewModel model)
            : base(model, FeatureSet.MinDimLevel)
    {

    }

    #region private properties



    /// <summary>
    /// The cast throws InvalidCastException if the base model is not MinDimLevelViewModelData;
    /// TempModelData below has the same precondition.
    /// </summary>
    private MinDimLevelViewModelData ModelData { get { return (MinDimLevelViewModelData)Model; } }



    private MinDimLevelViewModelData TempModelData { get { return (MinDimLevelViewModelData)TempModel; } }


    #endregion

    #region interface FeatureDataHandlerBase

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }


    /// <summary>
    /// Returns FeatureData with no items when the model is invalid (after raising an error message)
    /// or when allowSaving is false; only a valid model with saving allowed gets the Enabled and
    /// Value tables.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureItemData enabledData = null;
        FeatureItemData valueData = null;
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        if (!Model.IsValid)
        {
            // write error only
            string error = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(error, null);
        }
        else if (allowSaving)
        {
            DataTable enabled = ToFeatureDataBaseEnabled();
            enabledData = new FeatureItemData() { ItemName = FeatureSet.MinDimLevel.Enabled, FeatureData = enabled };

            {
                DataTable value = ToFeatureDataBaseValue();
                valueData = new FeatureItemData() { ItemName = FeatureSet.MinDimLevel.Value, FeatureData = value };
            }

            // add to data objects
            data.ItemData.Add(enabledData.ItemName, enabledData);
            data.ItemData.Add(valueData.ItemName, valueData);
        }
        return data;
    }


    /// <summary>
    /// Returns null after an error message unless both the Enabled and Value tables are present,
    /// even if the caller will load only one of them.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        if (!data.ItemData.ContainsKey(FeatureSet.MinDimLevel.Enabled) ||
                 !data.ItemData.ContainsKey(FeatureSet.MinDimLevel.Value)
            )
        {
            string error = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(error, null);
            return null;
        }
                    
        // The changes go into the clone from Model.Clone() rather than into Model, and the clone
        // is what this method returns.
        MinDimLevelViewModelData model = (MinDimLevelViewModelData)Model.Clone();
        if (allowLoadingEnabled)
        {
            DataTable enabled = data.ItemData[FeatureSet.MinDimLevel.Enabled].FeatureData;
            ApplyFeatureDataToModelEnabled(enabled, model);
        }

        if (allowLoadingConfiguration)
        {
            DataTable value = data.ItemData[FeatureSet.MinDimLevel.Value].FeatureData;
            ApplyFeatureDataToModelValue(value, model);
        }

        // Validating after both optional loads lets the returned model's validity reflect
        // whichever values were applied.
        model.Validate();
        return model;
    }

    #endregion

    #region Read/WriteConfiguration

    public override void ReadEnabled()
    {
        MinDimLevelScript2 minDimLevelScript = (MinDimLevelScript2)Script;
        ExecuteReadWriteFunction(() => { minDimLevelScript.ApplyNodeState(ReadNode); }, FeatureSet.MinDimLevel.Enabled);
    }


    public override void ReadConfiguration()
    {
        MinDimLevelScript2 minDimLevelScript = (MinDimLevelScript2)Script;
        // The physical minimum is requested only when the model had no device parameter; its table
        // later reaches ApplyFeatureDataToModelValue through HandleFeatureDataReceived.
        if (!ModelData.HadDeviceParameter)
        {
            ExecuteReadWriteFunction(() => { minDimLevelScript.ApplyNodeReset(ReadNode); }, FeatureSet.MinDimLevel.PhysicalMinDimLevel);
        }
        ExecuteReadWriteFunction(() => { minDimLevelScript.ApplyNodeClear(ReadNode); }, FeatureSet.MinDimLevel.Value);
    }

    public override void WriteEnabled()
    {
        MinDimLevelScript2 minDimLevelScript = (MinDimLevelScript2)Script;
        ExecuteReadWriteFunction(() => { minDimLevelScript.ApplyEnabledState(Model.FeatureEnabled, WriteNode); }, FeatureSet.MinDimLevel.Enabled);
    }

    public override void WriteConfiguration()
    {
        MinDimLevelScript2 minDimLevelScript = (MinDimLevelScript2)Script;
        ExecuteReadWriteFunction(() => { minDimLevelScript.ApplyValueState(ModelData.MinDimLevelValue.Value, WriteNode); }, FeatureSet.MinDimLevel.Value);
    }
    #endregion

    #region interface IFileDataHandler

    /// <summary>
    /// Results land in TempModelData, not Model. Feature names other than Enabled, Value and
    /// PhysicalMinDimLevel are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable table = Script.GetData(featureName);

        if (featureName == FeatureSet.MinDimLevel.Enabled)
        {
            ApplyFeatureDataToModelEnabled(table, TempModelData);
        }
        else if (featureName == FeatureSet.MinDimLevel.Value
                || featureName == FeatureSet.MinDimLevel.PhysicalMinDimLevel)
        {
            ApplyFeatureDataToModelValue(table, TempModelData);
        }
    }


    #endregion





    #region private method

    private DataTable ToFeatureDataBaseEnabled()
    {
        // data
        DataTable table = new DataTable(FeatureSet.MinDimLevel.Enabled);
        table.Columns.Add(FeatureSet.MinDimLevel.Enabled, typeof(bool));
        table.Rows.Add(Model.FeatureEnabled);
        return table;
    }


    private DataTable ToFeatureDataBaseValue()
    {
        // data
        DataTable table = new DataTable(FeatureSet.MinDimLevel.Value);
        table.Columns.Add(FeatureSet.MinDimLevel.Value, typeof(int));
        // Stores the int held in MinDimLevelValue.Value, the same field that WriteConfiguration
        // sends to the script.
        table.Rows.Add(ModelData.MinDimLevelValue.Value);
        return table;
    }


    private void ApplyFeatureDataToModelEnabled(DataTable table, MinDimLevelViewModelData model)
    {
        // A missing column or a row count other than exactly one leaves the model unchanged. The
        // cast throws if the cell is DBNull or not a bool.
        if (table.Columns.Contains(FeatureSet.MinDimLevel.Enabled) && (table.Rows.Count == 1))
        {
            model.FeatureEnabled = (bool)table.Rows[0][FeatureSet.MinDimLevel.Enabled];

        }
    }


    /// <summary>
    /// One table may carry the Value column, the PhysicalMinDimLevel column or both; each is
    /// applied independently under the same one-row rule.
    /// </summary>
    private void ApplyFeatureDataToModelValue(DataTable table, MinDimLevelViewModelData model)
    {
        if (table.Columns.Contains(FeatureSet.MinDimLevel.Value)
                && (table.Rows.Count == 1))
        {
            model.MinDimLevelValue.Value = (int)table.Rows[0][FeatureSet.MinDimLevel.Value];
        }

        int physicalMinDimLevel = 0;

        if (table.Columns.Contains(FeatureSet.MinDimLevel.PhysicalMinDimLevel) && (table.Rows.Count == 1))
        {
            physicalMinDimLevel = (int)table.Rows[0][FeatureSet.MinDimLevel.PhysicalMinDimLevel];
            // Zero means no physical minimum, so the existing Min stays. For example, a row with
            // Value 30 and PhysicalMinDimLevel 5 sets Value to 30 and Min to 5. A row with
            // PhysicalMinDimLevel 0 sets only Value.
            if (physicalMinDimLevel != 0)
            {
                model.MinDimLevelValue.Min = physicalMinDimLevel;
            }
        }
    }
    #endregion


}
