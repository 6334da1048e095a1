/*
 * Moves the CLO settings between the view model, a file format and the device. The file format is
 * a FeatureData holding two tables: a one-row table with the enabled flag, and a table of schedule
 * rows. Exporting is refused while the model is invalid. Importing applies the chosen parts to a
 * clone of the current data, validates the clone, and returns it, or null on failure. Device reads
 * and writes run through the base class's ExecuteReadWriteFunction. Results the device sends back
 * land in TempData. Working hours are stored in files and on the device as counts of StepValue,
 * not as hours.
 */
using System;
using Utility;
using System.Data;
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using FeatureGenerics.DataHandler;

internal class CloDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CloDataHandler(CLOViewModel model)
        : base(model, FeatureSet.Clo)
    {
    }

    /// <summary>
    /// Casts Model on each access, so Model must be a CLOViewModelData or the cast throws.
    /// </summary>
    private CLOViewModelData NetworkData
    {
        get { return (CLOViewModelData)Model; }
    }

    /// <summary>
    /// Target for values arriving from the device in HandleFeatureDataReceived, kept apart from
    /// Model.
    /// </summary>
    private CLOViewModelData TempData
    {
        get { return (CLOViewModelData)TempModel; }
    }

    /// <see cref="FeatureGenerics.DataHandler.IFileDataHandler.IsDataValidForSaving()" />
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <see cref="FeatureGenerics.DataHandler.IFileDataHandler.GetFeatureData(bool)" />
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Check the whole data is valid. Don't allow inconsistent data to be exported.
        if (!Model.IsValid)
        {
            // Callers get null rather than an exception, so a null result must be treated as
            // failure.
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(message);
            return null;
        }

        // Prepare the output.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        #region Save the enabled status of CLO

        // A single bool column with exactly one row, read back as row 0 by SetFeatureData and
        // HandleFeatureDataReceived.
        DataTable enabledTable = new DataTable();
        enabledTable.Columns.Add(FeatureSet.Clo.Enabled, typeof(bool));
        enabledTable.Rows.Add(Model.FeatureEnabled);

        FeatureItemData enabledData = new FeatureItemData()
        {
            ItemName = FeatureSet.Clo.Enabled,
            FeatureData = enabledTable
        };
        data.ItemData.Add(enabledData.ItemName, enabledData);

        #endregion

        #region Save the DALI groups

        // Rows here hold working hours as step counts, produced by SaveToDataTable.
        DataTable valuesTable = SaveToDataTable();

        FeatureItemData valuesData = new FeatureItemData()
        {
            ItemName = FeatureSet.Clo.Values,
            FeatureData = valuesTable
        };
        data.ItemData.Add(valuesData.ItemName, valuesData);

        #endregion

        return data;
    }

    /// <see cref="FeatureGenerics.DataHandler.IFileDataHandler.SetFeatureData(FeatureData, bool, bool)" />
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Check if everything is there.
        if (!data.ItemData.ContainsKey(FeatureSet.Clo.Enabled) || !data.ItemData.ContainsKey(FeatureSet.Clo.Values))
        {
            // Both items must be present even when only one of the two load flags is set.
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message);
            return null;
        }

        // Store the input data to a temporary Model. Only if everything was valid apply the data.
        CLOViewModelData tempModel = (CLOViewModelData)NetworkData.Clone();

        #region Set the enabled status of CLO

        if (allowLoadingEnabled)
        {
            FeatureItemData enabledData = data.ItemData[FeatureSet.Clo.Enabled];
            DataTable table = enabledData.FeatureData;
            // Assumes the table has at least one row; an empty table throws here.
            tempModel.FeatureEnabled = (bool)table.Rows[0][FeatureSet.Clo.Enabled];
        }

        #endregion

        #region Set the DALI groups

        if (allowLoadingConfiguration)
        {
            FeatureItemData configurationData = data.ItemData[FeatureSet.Clo.Values];
            DataTable table = configurationData.FeatureData;
            // LoadFromDataTable clears the clone's schedule first, so the file's rows replace the
            // schedule rather than being appended to it.
            LoadFromDataTable(table, tempModel);
        }

        #endregion

        #region Validate the new configuration

        // Validation runs only after both parts are applied, because the enabled flag and the
        // schedule are checked together.
        tempModel.Validate();

        if (!tempModel.IsValid)
        {
            string message = FeatureGenericsResources.GetString("Feature_Template_Error_ExceptedFeatureConfiguration");
            InvokeErrorMessage(message);
            return null;
        }

        // Only the validated clone is returned, and applying it is left to the caller.
        return tempModel;

        #endregion
    }

    #region Read and Write
    /// <see cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase.ReadConfiguration()" />
    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(ReadValues, FeatureSet.Clo.Values);
    }

    /// <see cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase.ReadEnabled()" />
    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(ReadEnabledStatus, FeatureSet.Clo.Enabled);
    }

    /// <see cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase.WriteConfiguration()" />
    public override void WriteConfiguration()
    {
        // Reuses the file conversion, so the scenes carry step counts. For example, with StepValue
        // 100, 2500 hours becomes 25.
        DataTable data = SaveToDataTable();
        List<CloScene> scenes = new List<CloScene>();

        foreach (DataRow row in data.Rows)
        {
            // Column names must match those created in SaveToDataTable, and the values unbox as
            // int.
            scenes.Add(new CloScene((int)row["DimLevel"], (int)row["WorkingHours"]));
        }

        // Wrapped in a lambda so the write runs inside ExecuteReadWriteFunction, with the scenes
        // captured beforehand.
        ExecuteReadWriteFunction(() => { ((CloScript)Script).WriteValues(scenes, WriteNode); }, FeatureSet.Clo.Values);
    }

    /// <see cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase.WriteEnabled()" />
    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(WriteEnabledStatus, FeatureSet.Clo.Enabled);
    }

    /// <see cref="FeatureGenerics.DataHandler.FeatureDataHandlerBase.HandleFeatureDataReceived()" />
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Dispatches on the feature name; names other than Enabled and Values are fetched but
        // ignored.
        DataTable table = Script.GetData(featureName);

        if (featureName == FeatureSet.Clo.Enabled)
        {
            // Update the enabled flag of the CLO in the temporary data.
            TempData.FeatureEnabled = (bool)table.Rows[0][FeatureSet.Clo.Enabled];
            return;
        }

        if (featureName == FeatureSet.Clo.Values)
        {
            // Load the values of the CLO to the temporary data.
            LoadFromDataTable(table, TempData);
        }
    }

    // Reads the CLO values from the device.
    private void ReadValues()
    {
        ((CloScript)Script).ReadValues(ReadNode);
    }

    // Reads the enabled status of the CLO from the device.
    private void ReadEnabledStatus()
    {
        ((CloScript)Script).ReadEnabled(ReadNode);
    }

    // Writes the enabled status of the CLO to the device.
    private void WriteEnabledStatus()
    {
        ((CloScript)Script).WriteEnabled(NetworkData.FeatureEnabled, WriteNode);
    }
    #endregion

    #region Misc
    private DataTable SaveToDataTable()
    {
        // Make sure the step value is valid.
        CLOViewModel model = (CLOViewModel)Model;
        int stepValue = model.StepValue;

        // Guards the division below against a zero step.
        if (stepValue == 0) throw new InvalidOperationException("StepValue can not be 0!");

        // Prepare a new table.
        DataTable data = new DataTable();
        data.Columns.Add("WorkingHours", typeof(int));
        data.Columns.Add("DimLevel", typeof(int));

        // Save the parameters into the data table.
        foreach (var parameter in model.Schedule.Parameters)
        {
            DataRow row = data.NewRow();
            // Integer division truncates. For example, 2550 hours with StepValue 100 stores 25,
            // and loading it back gives 2500.
            row["WorkingHours"] = parameter.WorkingHours.Value / model.StepValue;
            row["DimLevel"] = parameter.DimLevel.Value;

            data.Rows.Add(row);
        }
        return data;
    }

    /// <summary>
    /// Inverse of SaveToDataTable. It mutates the given model in place, replacing its whole
    /// schedule with one scene per row.
    /// </summary>
    private void LoadFromDataTable(DataTable data, CLOViewModelData model)
    {
        // Make sure the step value is valid.
        int stepValue = model.StepValue;

        // A zero step would make every loaded working-hours value zero.
        if (stepValue == 0) throw new InvalidOperationException("StepValue can not be 0!");

        // Go trough the rows.
        model.Schedule.Parameters.Clear();

        foreach (DataRow row in data.Rows)
        {
            // Prepare the scene parameters.
            CLOScene parameters = new CLOScene(model.StepValue, model.MaxBurningHours, model.MaxDimLevel);
            // Bounds are set before Value: working hours range from 1 to MaxBurningHours and dim
            // level from 1 to MaxDimLevel.
            parameters.WorkingHours.Min = 1;
            parameters.WorkingHours.Max = model.MaxBurningHours;
            // Converts the step count back to hours. For example, 25 with StepValue 100 gives
            // 2500.
            parameters.WorkingHours.Value = (int)row["WorkingHours"] * model.StepValue;
            parameters.DimLevel.Min = 1;
            parameters.DimLevel.Max = model.MaxDimLevel;
            int dimValue = (int)row["DimLevel"];
            // Dim level is taken as stored, with no step scaling.
            parameters.DimLevel.Value = dimValue;

            // Append the scene parameters.
            model.Schedule.Parameters.Add(parameters);
        }
    }
    #endregion
}
