/*
 * Moves the enabled flag and the two CLO channel schedules between the view model, FeatureData
 * tables used for files, and the device script. Each schedule is a list of scenes whose working
 * hours are kept as a value in the model but stored and sent as a count of steps of the model's
 * StepValue, so every conversion divides or multiplies by it. GetFeatureData and SetFeatureData
 * serve saving and loading, and SetFeatureData fills a clone rather than the handler's own model.
 * Read and write requests go through ExecuteReadWriteFunction, and data read back arrives in
 * HandleFeatureDataReceived, which fills the temporary model.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureClo;
using FeatureCloDualChannel;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;

#endregion

internal class CloDualChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Private Properties

    /// <summary>
    /// Casts on every access, so Model must hold a CloDualChannelViewModelData or each use throws
    /// InvalidCastException.
    /// </summary>
    private CloDualChannelViewModelData WorkingModel => (CloDualChannelViewModelData) Model;

    private CloDualChannelViewModelData TempWorkingModel => (CloDualChannelViewModelData) TempModel;

    #endregion

    #region Public Constructor(s)

    public CloDualChannelDataHandler(FeatureViewModel viewModel) :
        base(viewModel, FeatureSet.CloDualChannel)
    {
    }

    #endregion

    #region Private Methods

    private List<CloScene> ToListOfCLOScene(ContainerParameter<CLOScene> containerParameter)
    {
        // Converts each scene in list order through ToCloScene, so the step conversion there
        // applies to every entry.
        return containerParameter.Parameters.Select(ToCloScene).ToList();
    }

    private DataTable ToCloSceneTable(ContainerParameter<CLOScene> channel)
    {
        // The step size comes from the model at call time, so a schedule written after the step
        // value changes is converted with the new size.
        var model = (CloDualChannelViewModel) Model;
        var schedule = new DataTable();
        schedule.Columns.Add("DimLevel", typeof(byte));
        schedule.Columns.Add("TimeInSteps", typeof(byte));

        foreach (var cloScene in channel.Parameters)
        {
            var dr = schedule.NewRow();
            dr["DimLevel"] = cloScene.DimLevel.Value;
            // Integer division drops any remainder: with StepValue 30, working hours 90 give 3
            // steps, but 100 also gives 3 and reloads as 90.
            dr["TimeInSteps"] = cloScene.WorkingHours.Value / model.StepValue;
            schedule.Rows.Add(dr);
        }

        return schedule;
    }

    private void FillCloSceneTable(DataTable table, ContainerParameter<CLOScene> channel)
    {
        // minutes = time in steps * step size
        int minutes;
        // dimlevel
        byte dimLevel;

        // Resizing the list
        if (table.Rows.Count > 0)
        {
            // An empty table leaves the existing scenes untouched, so loading no rows never
            // empties a schedule.
            channel.Parameters.Clear();
        }

        foreach (DataRow dr in table.Rows)
        {
            // Unboxing with (byte) needs the column to hold bytes, as ToCloSceneTable writes them;
            // 3 steps with StepValue 30 give 90.
            minutes = (byte) dr["TimeInSteps"] * WorkingModel.StepValue;
            dimLevel = (byte) dr["DimLevel"];

            // Limits are taken from WorkingModel, not from the model that owns the channel, and
            // are set before the values are assigned.
            var scene = new CLOScene(WorkingModel.StepValue, WorkingModel.MaxBurningHours, WorkingModel.MaxDimLevel);
            scene.WorkingHours.Max = WorkingModel.MaxBurningHours;
            scene.WorkingHours.Min = 0;
            scene.DimLevel.Max = WorkingModel.MaxDimLevel;
            scene.DimLevel.Min = 0;
            scene.WorkingHours.Value = minutes;
            scene.DimLevel.Value = dimLevel;

            channel.Parameters.Add(scene);
        }
    }

    #endregion

    #region Public Methods

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    ///     Returns current instance of the working model (gets data from view model).
    /// </summary>
    /// <returns>FeatureData instance</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Returned even on failure, in which case it carries no items and the error has already
        // been raised.
        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (Model.IsValid || allowSaving)
        {
            // enabled state
            var enabledData = new FeatureItemData {ItemName = FeatureSet.CloDualChannel.Enabled};
            var enabled = new DataTable();
            enabled.Columns.Add(FeatureSet.CloDualChannel.Enabled, typeof(bool));
            enabled.Rows.Add(WorkingModel.FeatureEnabled);
            enabledData.FeatureData = enabled;
            featureData.ItemData.Add(enabledData.ItemName, enabledData);

            // channel one and channel two
            var ch1Data = new FeatureItemData {ItemName = FeatureSet.CloDualChannel.ChannelOneSettings};
            var ch2Data = new FeatureItemData {ItemName = FeatureSet.CloDualChannel.ChannelTwoSettings};

            // all values are converted to steps
            if (WorkingModel.StepValue == 0)
            {
                // Guards the divisions in ToCloSceneTable; the enabled item is already added, but
                // the exception leaves the method, so no partial FeatureData is returned.
                throw new InvalidOperationException(WorkingModel.StepValue + " is not a valid step value.");
            }

            // Both tables use the columns DimLevel and TimeInSteps, which FillCloSceneTable reads
            // back on load.
            var channelOne = ToCloSceneTable(WorkingModel.ChannelOneSchedule);
            var channelTwo = ToCloSceneTable(WorkingModel.ChannelTwoSchedule);

            ch1Data.FeatureData = channelOne;
            ch2Data.FeatureData = channelTwo;

            featureData.ItemData.Add(ch1Data.ItemName, ch1Data);
            featureData.ItemData.Add(ch2Data.ItemName, ch2Data);

            return featureData;
        }

        // invalid and not allowed to be saved -> send error
        InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId),
            null);
        return featureData;
    }

    /// <summary>
    ///     Sets view model with given feature data.
    /// </summary>
    /// <param name="data">Data to be setted as viewmodel instance</param>
    /// <param name="allowLoadingEnabled">Allows to load enabled-state from the data (false for display file loading)</param>
    /// <param name="allowLoadingConfiguration">Allows to load configuration from the data (true for normal configuration data)</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // version handling
        if (!ConvertLoadedData(data, Model.FeatureVersion))
        {
            // Version conversion has already reported its own error, so null alone tells the
            // caller the load failed.
            return null;
        }

        // contains at least enabled state
        if (!data.ItemData.ContainsKey(FeatureSet.CloDualChannel.Enabled))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId), null);

            return null;
        }

        // Working on a clone keeps the handler's model unchanged while the loaded values are
        // applied and validated.
        var receivedValue = (CloDualChannelViewModelData) WorkingModel.Clone();
        if (allowLoadingEnabled)
        {
            var enableItem = data.ItemData[FeatureSet.CloDualChannel.Enabled];
            // Only the first row of the enabled table is read.
            receivedValue.FeatureEnabled = (bool) enableItem.FeatureData.Rows[0][FeatureSet.CloDualChannel.Enabled];
        }

        if (receivedValue.StepValue == 0)
        {
            throw new InvalidOperationException(receivedValue.StepValue + " is not a valid step value.");
        }

        // Both channel items must exist in the data; only the enabled item is checked in advance.
        FillCloSceneTable(data.ItemData[FeatureSet.CloDualChannel.ChannelOneSettings].FeatureData,
                          receivedValue.ChannelOneSchedule);
        FillCloSceneTable(data.ItemData[FeatureSet.CloDualChannel.ChannelTwoSettings].FeatureData,
                          receivedValue.ChannelTwoSchedule);

        // checking that value is valid
        receivedValue.Validate();

        // Returned whatever Validate finds, so the caller must check the copy's validity before
        // using it.
        return receivedValue;
    }

    public override void ReadConfiguration()
    {
        // Reads use VERSION_ZERO as the requested data version, and the reply is handled in
        // HandleFeatureDataReceived under the Values name.
        ExecuteReadWriteFunction(delegate
                                 {
                                     ((CloDualChannelScript) Script).RequestValuesRead(ReadNode, FeatureData.VERSION_ZERO);
                                 }, FeatureSet.CloDualChannel.Values);
    }

    public override void ReadEnabled()
    {
        ExecuteReadWriteFunction(delegate { ((CloDualChannelScript) Script).RequestEnabledRead(ReadNode); }, FeatureSet.CloDualChannel.Enabled);
    }

    public override void WriteConfiguration()
    {
        // get data from viewmodel and set it into script
        var listOfScenes = new List
                           <List
                               <CloScene>> {ToListOfCLOScene(WorkingModel.ChannelOneSchedule), ToListOfCLOScene(WorkingModel.ChannelTwoSchedule)};

        ExecuteReadWriteFunction(delegate
                                 {
                                     ((CloDualChannelScript) Script).RequestValuesWrite(FeatureData.VERSION_ZERO, listOfScenes, FeatureData.VERSION_ZERO, WriteNode);
                                 }, FeatureSet.CloDualChannel.Values);
    }

    public override void WriteEnabled()
    {
        ExecuteReadWriteFunction(delegate { ((CloDualChannelScript) Script).RequestEnabledWrite(WorkingModel.FeatureEnabled, WriteNode); },
                                 FeatureSet.CloDualChannel.Enabled);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // get readed data into view model...
        if (featureName == FeatureSet.CloDualChannel.Enabled)
        {
            var dataTable = Script.GetData(featureName);
            TempWorkingModel.FeatureEnabled = (bool) dataTable.Rows[0][FeatureSet.CloDualChannel.Enabled];
        }
        else if (featureName == FeatureSet.CloDualChannel.Values)
        {
            // A single Values reply fills both channels, each from its own table in the script.
            FillCloSceneTable(Script.GetData(FeatureSet.CloDualChannel.ChannelOneSettings),
                              TempWorkingModel.ChannelOneSchedule);
            FillCloSceneTable(Script.GetData(FeatureSet.CloDualChannel.ChannelTwoSettings),
                              TempWorkingModel.ChannelTwoSchedule);
        }
    }

    private CloScene ToCloScene(CLOScene scene)
    {
        // Divides by the step size with truncation, as ToCloSceneTable does, so a StepValue of 0
        // throws DivideByZeroException here.
        return new CloScene(scene.WorkingHours.Value / WorkingModel.StepValue, scene.DimLevel.Value);
    }

    private bool ConvertLoadedData(FeatureData data, int targetVersion)
    {
        IFeatureConversion converter = new FeatureDataConverter();

        // when conversion is not possible (unsupported version conversion)
        if (!converter.ConversionPossible(data, targetVersion))
        {
            // The message names both the feature and the version found in the data.
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId,
                              data.FeatureVersion), null);
            return false;
        }

        var convertInfo = new List<string>();

        try
        {
            // default version 0
            if (data.FeatureVersion == FeatureData.VERSION_ZERO)
            {
                if (targetVersion == 1)
                {
                    // going forward to new version
                    InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
            }
            // default version 1
            else if (data.FeatureVersion == 1)
            {
                if (targetVersion == FeatureData.VERSION_ZERO)
                {
                    // going back to older version
                    InvokeErrorMessage(
                        string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                    return false;
                }
            }

            // Version handled, converting
            converter.ConvertData(data, targetVersion, convertInfo);
        }
        catch (Exception)
        {
            InvokeErrorMessage(
                string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return false;
        }

        return true;
    }

    #endregion
}
