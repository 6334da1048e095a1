using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureClo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Class handling loading/saving of feature data
/// </summary>
internal class CloLiteDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CloLiteDataHandler" /> class
    /// </summary>
    /// <param name="model">The CLO-Lite view model</param>
    public CloLiteDataHandler(CloLiteViewModel model)
        : base(model, FeatureSet.CloLite)
    {
    }

    /// <summary>
    /// Gets the current view model as an instance of the <see cref="CloLiteViewModelData" /> class
    /// </summary>
    private CloLiteViewModelData Clo
    {
        // The cast fails if the handler was built with a model that is not derived from
        // CloLiteViewModelData.
        get { return (CloLiteViewModelData)this.Model; }
    }

    /// <summary>
    /// Gets the temporary model as an instance of the <see cref="CloLiteViewModelData" /> class
    /// </summary>
    private CloLiteViewModelData TempCloLite
    {
        get { return (CloLiteViewModelData)this.TempModel; }
    }

    /// <summary>
    /// Returns a Boolean value determining if the data in the view model is valid (even if the validity check is disabled)
    /// </summary>
    /// <returns>The Boolean value to be returned</returns>
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// Gets the feature data
    /// </summary>
    /// <param name="allowSaving">Determines if it really containins all data</param>
    /// <returns>Feature data that can be serialized to JSON</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // An invalid model is reported but still saved; the error message does not stop the data
        // from being returned.
        if (!this.Model.IsValid)
        {
            string errorHeader = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            string errorMessage = null;
            this.InvokeErrorMessage(errorHeader, errorMessage);
        }

        FeatureData data = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
        CloLiteViewModel model = (CloLiteViewModel)this.Model;

        // Create the ENABLED data
        {
            DataTable enabledDataTable = new DataTable();
            enabledDataTable.Columns.Add(FeatureSet.CloLite.Enabled, typeof(bool));
            // One row with one column; loading reads only row zero of this table.
            enabledDataTable.Rows.Add(model.FeatureEnabled);
            FeatureItemData item = new FeatureItemData() { ItemName = FeatureSet.CloLite.Enabled, FeatureData = enabledDataTable };
            data.ItemData.Add(item.ItemName, item);
        }

        // Create the VALUES data
        {
            DataTable valuesDataTable = new DataTable();
            valuesDataTable.Columns.Add(FeatureSet.CloLite.MaximumWorkingHours, typeof(int));
            valuesDataTable.Columns.Add(FeatureSet.CloLite.InitialPowerLevel, typeof(int));
            // Column order here must match the Add calls above, since Rows.Add fills columns by
            // position.
            valuesDataTable.Rows.Add(model.MaximumWorkingHours.Value, model.InitialPowerLevel.Value);
            FeatureItemData item = new FeatureItemData() { ItemName = FeatureSet.CloLite.Values, FeatureData = valuesDataTable };
            data.ItemData.Add(item.ItemName, item);
        }

        return data;
    }

    /// <summary>
    /// Sets data to the feature
    /// </summary>
    /// <param name="data">Feature data contianing the values to be set</param>
    /// <param name="allowLoadingEnabled">Determines if the feature should be allowed to load enablement settings</param>
    /// <param name="allowLoadingConfiguration">Determines if the feature should be allowed to load configuration settings</param>
    /// <returns>The (temporary) view model containing the data</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both items must be present even when only one of them is allowed to load, otherwise
        // nothing is loaded and null is returned.
        if (!data.ItemData.ContainsKey(FeatureSet.CloLite.Enabled) || !data.ItemData.ContainsKey(FeatureSet.CloLite.Values))
        {
            string errorHeader = string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            string errorMessage = null;
            this.InvokeErrorMessage(errorHeader, errorMessage);
            return null;
        }

        // Loaded values go into a clone so the current model stays unchanged until the caller
        // decides to apply the result.
        var tempModel = (CloLiteViewModelData)this.Clo.Clone();

        if (allowLoadingEnabled)
        {
            FeatureItemData enabledItem = data.ItemData[FeatureSet.CloLite.Enabled];
            // Throws if the table is empty or the stored value is not a boolean.
            tempModel.FeatureEnabled = (bool)enabledItem.FeatureData.Rows[0][FeatureSet.CloLite.Enabled];
        }

        if (allowLoadingConfiguration)
        {
            FeatureItemData valuesItem = data.ItemData[FeatureSet.CloLite.Values];
            tempModel.MaximumWorkingHours.Value = (int)valuesItem.FeatureData.Rows[0][FeatureSet.CloLite.MaximumWorkingHours];
            tempModel.InitialPowerLevel.Value = (int)valuesItem.FeatureData.Rows[0][FeatureSet.CloLite.InitialPowerLevel];
        }

        // Validation runs after loading so the returned model reports whether the file values are
        // acceptable.
        tempModel.Validate();

        return tempModel;
    }

    /// <summary>
    /// Reads the feature configuration from the network
    /// </summary>
    public override void ReadConfiguration()
    {
        this.ExecuteReadWriteFunction(this.ReadConfigurationInternal, FeatureSet.CloLite.Values);
    }

    /// <summary>
    /// Reads the feature enabled setting from the network
    /// </summary>
    public override void ReadEnabled()
    {
        this.ExecuteReadWriteFunction(this.ReadEnabledInternal, FeatureSet.CloLite.Enabled);
    }

    /// <summary>
    /// Writes the feature configuration to the network
    /// </summary>
    public override void WriteConfiguration()
    {
        CloLiteViewModel model = (CloLiteViewModel)this.Model;

        var scenes = new List<CloScene>();
        foreach (var scene in model.GenerateSchedule().Parameters)
        {
            // Working hours are sent in device steps: with a step value of 500, a scene at 2000
            // hours is sent as 4. Integer division drops any remainder.
            scenes.Add(new CloScene(scene.WorkingHours.Value / model.StepValue, (int)scene.DimLevel.Value));
        }

        // This write is tagged with the Clo values item, while reading uses the CloLite values
        // item.
        this.ExecuteReadWriteFunction(() => { ((CloScript)this.Script).WriteValues(scenes, this.WriteNode); }, FeatureSet.Clo.Values);
    }

    /// <summary>
    /// Writes the feature enabled setting to the network
    /// </summary>
    public override void WriteEnabled()
    {
        this.ExecuteReadWriteFunction(this.WriteEnabledInternal, FeatureSet.CloLite.Enabled);
    }

    /// <summary>
    /// Handles the event when data has been received from a script for the given feature
    /// </summary>
    /// <param name="featureName">The feature containing the data</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = this.Script.GetData(featureName);
        if (featureName == FeatureSet.CloLite.Enabled)
        {
            // Received data goes into the temporary model, not the live one.
            this.TempCloLite.FeatureEnabled = (bool)data.Rows[0][FeatureSet.CloLite.Enabled];
        }
        else if (featureName == FeatureSet.CloLite.Values)
        {
            this.ReadConfigurationInternal(data, this.TempCloLite);
        }
    }
    
    /// <summary>
    /// Reads the device configuration
    /// </summary>
    private void ReadConfigurationInternal()
    {
        ((CloScript)this.Script).ReadValues(this.ReadNode);
    }

    /// <summary>
    /// Reads the device enabled state
    /// </summary>
    private void ReadEnabledInternal()
    {
        ((CloScript)this.Script).ReadEnabled(this.ReadNode);
    }

    /// <summary>
    /// Writes the feature enabled setting to the network
    /// </summary>
    private void WriteEnabledInternal()
    {
        ((CloScript)this.Script).WriteEnabled(this.Clo.FeatureEnabled, this.WriteNode);
    }

    /// <summary>
    /// Sets the schedule of the given view model from the received scene data
    /// </summary>
    /// <param name="data">The received scene data</param>
    /// <param name="model">The view model receiving the schedule</param>
    private void ReadConfigurationInternal(DataTable data, CloLiteViewModelData model)
    {
        ContainerParameter<CLOScene> scenes = new ContainerParameter<CLOScene>(MessageTable.mu(31192), "");
        foreach (var row in data.Rows.Cast<DataRow>())
        {
            int dimLevel = (int)row[MessageTable.mu(31156)];
            // The device reports steps, which are scaled back to hours: 4 steps with a step value
            // of 500 gives 2000 hours.
            int workingHours = (int)row[MessageTable.mu(31180)] * model.StepValue;
            var scene = new CLOScene(model.StepValue, NumericConstants.mx(9), NumericConstants.mx(10));
            scene.WorkingHours.Value = workingHours;
            scene.DimLevel.Value = dimLevel;
            scenes.Parameters.Add(scene);
        }

        // The whole schedule is replaced; an empty table yields an empty schedule.
        model.SetSchedule(scenes);
    }
}
