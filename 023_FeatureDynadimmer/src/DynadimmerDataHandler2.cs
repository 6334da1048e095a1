/*
 * Moves Dynadim LED settings between the view model, a configuration file and a device. For the
 * file, GetFeatureData packs the midnight offset, scene schedule, time-based flag and override
 * flag into DataTables, and SetFeatureData unpacks them into a validated clone of the model. For
 * the device, ReadConfiguration and WriteConfiguration queue script calls through
 * ExecuteReadWriteFunction, and HandleFeatureDataReceived writes the returned tables into
 * TempModel. The Get and Set helpers use the same FeatureSet.DynadimLed column names, so a table
 * built by one can be read back by its partner. Demo power-level changes from the view model are
 * sent straight to the write node as a light-level command.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

class DynadimmerDataHandler2 : FeatureDataHandlerBase, IFileDataHandler
{
    public DynadimmerDataHandler2(DynadimmerViewModel viewModel)
         : base(viewModel, FeatureSet.DynadimLed)
    {
        // Routes every demo power-level change raised by the view model to
        // OnDemoPowerLevelChanged, which sends it to the write node.
        viewModel.DemoPowerLevelChanged += new EventHandler<DemoEventArgs>(OnDemoPowerLevelChanged);
    }

    #region private helpers

    /// <summary>
    /// Typed view of the base model; the cast throws InvalidCastException if the base holds a
    /// different model type.
    /// </summary>
    private DynadimmerViewModelData Model
    {
        get { return (DynadimmerViewModelData)base.Model; }
    }

    /// <summary>
    /// Typed view of the base temporary model, which receives device results in
    /// HandleFeatureDataReceived, while Model supplies the values for writes and file saves.
    /// </summary>
    private DynadimmerViewModelData TempModel
    {
        get { return (DynadimmerViewModelData)base.TempModel; }
    }

    #endregion private helpers

    #region Implementation of IFileDataHandler

    #region Functions

    /// <summary>
    /// Checks whether data gathered from the device is valid and can be saved in the configuration file.
    /// If not, the user will be prompted before they are allowed to save the file.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Gets the feature data which will later be serialized / stored in the configuration file.
    /// </summary>
    /// <param name="allowSaving">Indicates whether the settings should be allowed to be saved in the configuration file.</param>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header is built before the validity check, so an invalid model still returns
        // identification data, just with no items.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        if (!Model.IsValid)
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            string details = null;
            InvokeErrorMessage(message, details);
            return data;
        }
        
        // With allowSaving false the result carries only the header and an empty item set.
        if (allowSaving)
        {
            DataTable midnightLine = GetMidnightLine();
            FeatureItemData midnightLineData = new FeatureItemData
            {
                ItemName = FeatureSet.DynadimLed.MidnightLine,
                FeatureData = midnightLine
            };

            DataTable dynadimScenes = GetScenes(Model.Schedule);
            FeatureItemData dynadimScenesData = new FeatureItemData
            {
                ItemName = FeatureSet.DynadimLed.Scenes,
                FeatureData = dynadimScenes
            };

            DataTable timeBasedData = GetTimeBased();
            FeatureItemData timeBasedItemData = new FeatureItemData
            {
                ItemName = FeatureSet.DynadimLed.TimeBased,
                FeatureData = timeBasedData
            };

            DataTable overrideData = GetOverride();
            FeatureItemData overrideItemData = new FeatureItemData
            {
                ItemName = FeatureSet.DynadimLed.Override,
                FeatureData = overrideData
            };

            // These four keys are exactly the ones SetFeatureData requires, so a file written here
            // passes its key check.
            data.ItemData.Add(FeatureSet.DynadimLed.Scenes, dynadimScenesData);
            data.ItemData.Add(FeatureSet.DynadimLed.TimeBased, timeBasedItemData);
            data.ItemData.Add(FeatureSet.DynadimLed.MidnightLine, midnightLineData);
            data.ItemData.Add(FeatureSet.DynadimLed.Override, overrideItemData);
        }
        return data;
    }

    /// <summary>
    /// Sets the feature data which has been deserialized from the configuration file.
    /// </summary>
    /// <param name="data">The data which is to be loaded / activated.</param>
    /// <param name="allowLoadingEnabled">Indicates whether the feature should be activated.</param>
    /// <param name="allowLoadingConfiguration">Indicates whether the feature should load its configuration data.</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A file missing any of the four items is rejected as a whole with null, before any model
        // value is touched.
        if (!data.ItemData.ContainsKey(FeatureSet.DynadimLed.MidnightLine) ||
            !data.ItemData.ContainsKey(FeatureSet.DynadimLed.TimeBased) ||
            !data.ItemData.ContainsKey(FeatureSet.DynadimLed.Scenes) ||
            !data.ItemData.ContainsKey(FeatureSet.DynadimLed.Override))
        {
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string details = null;
            InvokeErrorMessage(message, details);
            return null;
        }

        // Store values in temporary view model data, since the model data is sent always after
        DynadimmerViewModelData tempData = (DynadimmerViewModelData)Model.Clone();

        // When configuration loading is not allowed, the unchanged clone is still validated and
        // returned.
        if (allowLoadingConfiguration)
        {
            SetMidnightLine(data.ItemData[FeatureSet.DynadimLed.MidnightLine].FeatureData, tempData);
            SetScenes(data.ItemData[FeatureSet.DynadimLed.Scenes].FeatureData, tempData);
            SetTimeBased(data.ItemData[FeatureSet.DynadimLed.TimeBased].FeatureData, tempData);
            SetOverride(data.ItemData[FeatureSet.DynadimLed.Override].FeatureData, tempData);
        }

        // Validation runs on the loaded copy so the caller can see whether the file values form a
        // valid configuration.
        tempData.Validate();
        return tempData;
    }

    /// <summary>
    /// Reads and initializes the configuration data from the device.
    /// </summary>
    public override void ReadConfiguration()
    {
        DynadimmerLedFeature dynadimScript = (DynadimmerLedFeature)Script;

        // Minimum dim level is read from the device but is neither saved to the file nor written
        // back.
        ExecuteReadWriteFunction(() => dynadimScript.RefreshMinDimLevel(ReadNode),
            FeatureSet.DynadimLed.MinDimLevel);
        ExecuteReadWriteFunction(() => dynadimScript.RefreshScenes(ReadNode, Model.MaxNumberOfScenes),
            FeatureSet.DynadimLed.Scenes);
        ExecuteReadWriteFunction(() => dynadimScript.RefreshMidnightLine(ReadNode), 
            FeatureSet.DynadimLed.MidnightLine);
        // Only devices of type All expose a separate time-based value; for other types
        // HandleFeatureDataReceived derives it after the scenes arrive.
        if (Model.TimeBasedType == DynadimTimeBased.All)
        {
            ExecuteReadWriteFunction(() => dynadimScript.RefreshTimeBased(ReadNode),
                FeatureSet.DynadimLed.TimeBased);
        }
		if (Model.HasOverride)
		{
			// With an override present, reading queues ClearOverride on the read node under the
			// Override name rather than a refresh call.
			ExecuteReadWriteFunction(() => dynadimScript.ClearOverride(ReadNode),
                FeatureSet.DynadimLed.Override);
        }
    }

    /// <summary>
    /// Writes the configuration data to the device.
    /// </summary>
    public override void WriteConfiguration()
    {
        DynadimmerLedFeature dynadimScript = (DynadimmerLedFeature)Script;

        ExecuteReadWriteFunction(() => dynadimScript.SetMidnightLine(Model.MidnightOffset.Value, WriteNode),
            FeatureSet.DynadimLed.MidnightLine);

        List<DynadimScriptScene> scenes = new List<DynadimScriptScene>();
        foreach (DynadimScene scene in Model.Schedule.Parameters)
        {
            // Only hour and minute are sent, so the extra day SetScenes adds for early scenes is
            // dropped: 2000-01-02 02:30 is written as hour 2, minute 30.
            scenes.Add(new DynadimScriptScene(0, scene.DimLevel.Value, scene.Time.Value.Hour, scene.Time.Value.Minute));
        }
        ExecuteReadWriteFunction(() => dynadimScript.ApplySceneLevels(scenes, WriteNode, Model.MaxNumberOfScenes),
            FeatureSet.DynadimLed.Scenes);
        if (Model.TimeBasedType == DynadimTimeBased.All)
        {
            // The value is copied into a local so the queued lambda uses the value at the time of
            // queuing, not a later model value.
            bool timeBased = Model.TimeBased.Value;
            ExecuteReadWriteFunction(() => dynadimScript.SetTimeBased(timeBased, WriteNode),
                FeatureSet.DynadimLed.TimeBased);
        }
        if (Model.HasOverride)
        {
            bool overrideState = Model.OverrideEnabled.Value;
            ExecuteReadWriteFunction(() => dynadimScript.SetOverride(overrideState, WriteNode),
                FeatureSet.DynadimLed.Override);
        }
    }

    /// <summary>
    /// Handles received (read or written) feature data.
    /// </summary>
    /// <param name="featureName">The technical name of the received feature data.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // The script returns the table stored for this feature name, and the branch below decides
        // which model setter parses it.
        DataTable data = Script.GetData(featureName);

        if(featureName == (FeatureSet.DynadimLed.MinDimLevel))
        {
            SetMinDimLevel(data, TempModel);
        }
        else if(featureName ==(FeatureSet.DynadimLed.MidnightLine))
        {
            SetMidnightLine(data, TempModel);
        }
        else if(featureName == (FeatureSet.DynadimLed.Scenes))
        {
            SetScenes(data, TempModel);
            // No TimeBased read is queued for these types, so the time-based value is set up from
            // the newly loaded scenes instead.
            if (Model.TimeBasedType != DynadimTimeBased.All)
            {
                TempModel.InitTimeBasedValue();
            }
        }
        else if(featureName == FeatureSet.DynadimLed.TimeBased)
        {
            SetTimeBased(data, TempModel);
            // SetTimeBased calls InitTimeBasedValue only when the table matched; this call runs in
            // every case.
            TempModel.InitTimeBasedValue();
        }
        else if(featureName == FeatureSet.DynadimLed.Override)
        {
            SetOverride(data, TempModel);
        }
    }
    #endregion Functions

    private void OnDemoPowerLevelChanged(object sender, DemoEventArgs e)
    {
        // The status changes to Waiting even when nothing is sent because there is no write node
        // or it is not a device.
        State = ReadWriteStatus.Waiting;
        if (WriteNode != null)
        {
            if (WriteNode.Type == NodeType.Device)
            {
                DynadimmerLedFeature dynadimmerScript = (DynadimmerLedFeature)Script;
                // The percentage-style light level is converted to a DALI arc power value and
                // narrowed to a byte for the command.
                dynadimmerScript.SetLightLevel((byte)Dali.LightLevelToArcPower(e.LightLevel), WriteNode);
            }
        }
    }

    /// <summary>
    /// One column and one row, matching the shape SetTimeBased needs before it reads the value
    /// back.
    /// </summary>
    private DataTable GetTimeBased()
    {
        DataTable data = new DataTable();

        data.Columns.Add(FeatureSet.DynadimLed.TimeBased, typeof(bool));

        data.Rows.Add(Model.TimeBased.Value);

        return data;
    }

    /// <summary>
    /// Same single-cell shape as GetTimeBased, read back by SetOverride.
    /// </summary>
    private DataTable GetOverride()
    {
        DataTable data = new DataTable();

        data.Columns.Add(FeatureSet.DynadimLed.Override, typeof(bool));

        data.Rows.Add(Model.OverrideEnabled.Value);

        return data;
    }
    
    /// <summary>
    /// Single integer cell holding the midnight offset, read back by SetMidnightLine.
    /// </summary>
    private DataTable GetMidnightLine()
    {
        DataTable data = new DataTable();

        data.Columns.Add(FeatureSet.DynadimLed.MidnightLine, typeof(int));

        data.Rows.Add(Model.MidnightOffset.Value);

        return data;
    }

    /// <summary>
    /// One row per scene with hour, minute and level; the date part of the scene time is not
    /// stored.
    /// </summary>
    private DataTable GetScenes(ContainerParameter<DynadimScene> schedule)
    {
        DataTable data = new DataTable(FeatureSet.DynadimLed.Scenes);

        data.Columns.Add(FeatureSet.DynadimLed.SceneHour, typeof(int));
        data.Columns.Add(FeatureSet.DynadimLed.SceneMinute, typeof(int));
        data.Columns.Add(FeatureSet.DynadimLed.SceneLevel, typeof(int));

        foreach (DynadimScene scene in schedule.Parameters)
        {
            data.Rows.Add(new object[]
            {
             scene.Time.Value.Hour,
             scene.Time.Value.Minute,
             scene.DimLevel.Value
            });
        }
        return data;
    }

    private void SetMidnightLine(DataTable data, DynadimmerViewModelData model)
    {
        // Any other shape is ignored silently, leaving the model value unchanged; the unboxing
        // cast throws if the cell does not hold an int.
        if (data.Rows.Count == 1 && data.Columns.Contains(FeatureSet.DynadimLed.MidnightLine))
        {
            model.MidnightOffset.Value = (int)data.Rows[0][FeatureSet.DynadimLed.MidnightLine];
        }
    }

    private void SetMinDimLevel(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 && 
            data.Columns.Contains(FeatureSet.DynadimLed.MinDimLevel))
        {
            int arcPowerLevel = (int)data.Rows[0][FeatureSet.DynadimLed.MinDimLevel];
            // The device reports arc power, but the model holds the light level, so the value is
            // converted on the way in.
            model.MinDimLevel.Value = Dali.ArcPowerToLightLevel(arcPowerLevel);
        }
    }

    private void SetScenes(DataTable data, DynadimmerViewModelData model)
    {
        // Starts from a cleared clone of Model.Schedule rather than the target's schedule, so the
        // target ends up with exactly the rows in the table.
        ContainerParameter<DynadimScene> schedule = (ContainerParameter<DynadimScene>)Model.Schedule.Clone();

        schedule.Parameters.Clear();

        foreach (DataRow row in data.Rows)
        {
            DynadimScene scene = new DynadimScene(DynadimTwBased.None, DynadimExtendedFadeTime.Two);

            try
            {
                // All scenes share the base date 1 January 2000, so only the time of day matters
                // before the adjustment below.
                scene.Time.Value = new DateTime(2000, 1, 1, (int)row[FeatureSet.DynadimLed.SceneHour],
                    (int)row[FeatureSet.DynadimLed.SceneMinute], 00);
                
                // Range(0, 9) covers hours 0 to 8: hour 2 becomes 2000-01-02 02:00 while hour 22
                // stays 2000-01-01 22:00, keeping early-morning scenes after evening ones.
                if (Enumerable.Range(0, 9).Contains((int)row[FeatureSet.DynadimLed.SceneHour]))
                {
                    scene.Time.Value = scene.Time.Value.AddDays(1); // Scenes until 08:59:59 are on the new day
                }
            }
            catch (Exception)
            {
                // A bad row falls back to the start of the base day.
                scene.Time.Value = new DateTime(2000, 1, 1, 0, 0, 00);
            }

            // The level cast sits outside the try block, so a missing or non-int level throws
            // instead of falling back.
            int dimLevel = (int)row[FeatureSet.DynadimLed.SceneLevel];
            scene.DimLevel.Value = dimLevel;
            scene.FadeTime.Value = (int)DynadimExtendedFadeTime.Two; // not used anymore, mocked

            schedule.Parameters.Add(scene);
        }

        // Copies into the target's existing schedule object, so the target keeps its own container
        // instance.
        model.Schedule.Copy(schedule);
    }

    private void SetTimeBased(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 &&
            data.Columns.Contains(FeatureSet.DynadimLed.TimeBased))
        {
            // Unboxing cast; a cell holding anything other than a bool throws
            // InvalidCastException.
            model.TimeBased.Value = (bool)data.Rows[0][FeatureSet.DynadimLed.TimeBased];
            model.InitTimeBasedValue();
        }
    }
    private void SetOverride(DataTable data, DynadimmerViewModelData model)
    {
        if (data.Rows.Count == 1 &&
            data.Columns.Contains(FeatureSet.DynadimLed.Override))
        {
			// Only an exact single-row table with the Override column changes the flag; any other
			// shape leaves it as it was.
			model.OverrideEnabled.Value = (bool)data.Rows[0][FeatureSet.DynadimLed.Override];
        }
    }

    #endregion Implementation of IFileDataHandler
}
