/*
 * Converts dipswitch current settings between the view-model data and two outside forms: a
 * DataTable with eight integer columns for feature files, and a big-endian byte array that the
 * device script applies. Saving writes one row per scene in Model.Schedule. Loading clones Model,
 * replaces the clone's schedule from the file table and validates it, so the live model is left as
 * it was. Device reads are queued through the script, and HandleFeatureDataReceived later copies
 * the returned table into TempModel's schedule. File loads and device reads both rebuild scenes
 * through GetSettingsData, which fills settings beyond NrOfProgDipswitchSettings with
 * AocMaxCurrent.
 */
using FeatureDipswitch;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using System;
using System.Data;
using Utility;

internal class DipswitchDataHandler : FeatureDataHandlerBase, IFileDataHandler
{ 
    public DipswitchDataHandler(DipswitchViewModel viewModel) : base(viewModel, FeatureSet.Dipswitch)
    {

    }

    /// <summary>
    /// Typed views of the base model and temporary model; each access casts, so it throws
    /// InvalidCastException if the base holds a different data type.
    /// </summary>
    DipswitchViewModelData Model => (DipswitchViewModelData)base.Model;
    DipswitchViewModelData TempModel => (DipswitchViewModelData)base.TempModel;

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// Always returns a FeatureData header; item data is added only when the model is valid and
    /// allowSaving is true.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData data = new FeatureData(FeatureId, base.Model.FeatureIdExtension, base.Model.FeatureVersion);

        // On an invalid model the error is reported and the header-only data is still returned, so
        // callers get an empty item set rather than an exception.
        if (!Model.IsValid)
        {
            string message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            base.InvokeErrorMessage(message, null);
            return data;
        }

        if (allowSaving)
        {
            DataTable dipwitchSettings = GetFeatureDataSettings(Model);
            FeatureItemData outputItemData = new FeatureItemData()
            {
                ItemName = FeatureSet.Dipswitch.Settings,
                FeatureData = dipwitchSettings
            };
            // The item is keyed by the Settings name, the same key HandleSettingsData looks up
            // when the file is loaded again.
            data.ItemData.Add(outputItemData.ItemName, outputItemData);
        }

        return data;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Working on a clone means a rejected or invalid file never alters the live Model; the
        // caller decides what to do with the returned, validated copy.
        DipswitchViewModelData tempModel = (DipswitchViewModelData)Model.Clone();

        // When configuration loading is not allowed the clone keeps Model's schedule, and only
        // validation runs.
        HandleSettingsData(allowLoadingConfiguration, data, tempModel);
        tempModel.Validate();

        return tempModel;
    }

    public override void ReadConfiguration()
    {
        DipswitchScriptBase dipswitchScript = (DipswitchScriptBase)base.Script;
        // The read is only queued here; the returned table arrives later through
        // HandleFeatureDataReceived under the Settings name.
        base.ExecuteReadWriteFunction(() => dipswitchScript.QueueSettingsWrite(ReadNode), FeatureSet.Dipswitch.Settings);
    }

    public override void WriteConfiguration()
    {
        DipswitchScriptBase dipswitchScript = (DipswitchScriptBase)base.Script;
        // Only the first scene is sent, packed as two bytes per programmable setting, so the
        // payload length is twice NrOfProgDipswitchSettings.
        base.ExecuteReadWriteFunction(() => dipswitchScript.ApplySettings(GetFeatureData(Model, Model.NrOfProgDipswitchSettings), WriteNode), FeatureSet.Dipswitch.Settings);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Notifications for any feature name other than Settings are fetched but ignored.
        DataTable feature = Script.GetData(featureName);

        if (featureName == FeatureSet.Dipswitch.Settings)
        {
            // DataTable.Copy duplicates structure and rows, so renaming the table does not rename
            // the script's own table.
            DataTable settings = feature.Copy();
            settings.TableName = FeatureSet.Dipswitch.Settings;
            TempModel.Schedule.Copy(GetSettingsData(settings));
        }         
    }

    private void HandleSettingsData(bool allow, FeatureData data, DipswitchViewModelData tempModel)
    {
        if (!allow)
        {
            return;
        }

        ContainerParameter<DipswitchScene> schedule = GetSettingsData(data.ItemData[FeatureSet.Dipswitch.Settings].FeatureData);
        tempModel.Schedule.Copy(schedule);
    }

    private DataTable GetFeatureDataSettings(DipswitchViewModelData model)
    {
        // Column order matters: GetFeatureDataSettings adds row values by position, and the order
        // here must match it.
        DataTable table = new DataTable(FeatureSet.Dipswitch.Settings);
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_0, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_1, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_2, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_3, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_4, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_5, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_6, typeof(int));
        table.Columns.Add(FeatureSet.Dipswitch.Current_Dipswitch_Setting_7, typeof(int));

        // One row per scene; an empty schedule yields a table with columns and no rows.
        foreach (DipswitchScene scene in model.Schedule.Parameters)
        {
            table.Rows.Add(scene.Current_Dipswitch_Setting_0.Value, scene.Current_Dipswitch_Setting_1.Value,
                scene.Current_Dipswitch_Setting_2.Value, scene.Current_Dipswitch_Setting_3.Value,
                scene.Current_Dipswitch_Setting_4.Value, scene.Current_Dipswitch_Setting_5.Value,
                scene.Current_Dipswitch_Setting_6.Value, scene.Current_Dipswitch_Setting_7.Value);
        }

        return table;
    }

    /// <summary>
    /// Writes each setting as a high byte then a low byte. For example, with three settings and
    /// setting 0 = 700 (0x02BC), the array has 6 bytes and starts 0x02, 0xBC. Settings at or beyond
    /// the count are not sent. With a count above 8 the extra bytes stay zero, a count of 0 gives
    /// an empty array, and a negative count makes the array creation throw OverflowException.
    /// </summary>
    private byte[] GetFeatureData(DipswitchViewModelData model, int nrofDipswitchSettings)
    {
        byte[] data = new byte[nrofDipswitchSettings * 2];
        if (nrofDipswitchSettings >= 1)
        {
            var setting0 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_0.Value;
            // The shift and mask keep only the low 16 bits, so values outside 0..65535 wrap
            // silently.
            data[0] = (byte)((setting0 >> 8) & 0xff);
            data[1] = (byte)((setting0 & 0xff));
        }
        if (nrofDipswitchSettings >= 2)
        {
            var setting1 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_1.Value;
            data[2] = (byte)((setting1 >> 8) & 0xff);
            data[3] = (byte)((setting1 & 0xff));
        }
        if (nrofDipswitchSettings >= 3)
        {
            var setting2 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_2.Value;
            data[4] = (byte)((setting2 >> 8) & 0xff);
            data[5] = (byte)((setting2 & 0xff));
        }
        if (nrofDipswitchSettings >= 4)
        {
            var setting3 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_3.Value;
            data[6] = (byte)((setting3 >> 8) & 0xff);
            data[7] = (byte)((setting3 & 0xff));
        }
        if (nrofDipswitchSettings >= 5)
        {
            var setting4 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_4.Value;
            data[8] = (byte)((setting4 >> 8) & 0xff);
            data[9] = (byte)((setting4 & 0xff));
        }
        if (nrofDipswitchSettings >= 6)
        {
            var setting5 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_5.Value;
            data[10] = (byte)((setting5 >> 8) & 0xff);
            data[11] = (byte)((setting5 & 0xff));
        }
        if (nrofDipswitchSettings >= 7)
        {
            var setting6 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_6.Value;
            data[12] = (byte)((setting6 >> 8) & 0xff);
            data[13] = (byte)((setting6 & 0xff));
        }
        if (nrofDipswitchSettings >= 8)
        {
            var setting7 = model.Schedule.Parameters[0].Current_Dipswitch_Setting_7.Value;
            data[14] = (byte)((setting7 >> 8) & 0xff);
            data[15] = (byte)((setting7 & 0xff));
        }

        return data;
    }

    private ContainerParameter<DipswitchScene> GetSettingsData(DataTable data)
    {
        DipswitchViewModel tempModel = (DipswitchViewModel)base.Model;
        // The schedule is cloned and then cleared so the container keeps its own settings while
        // its scenes are rebuilt from the table rows.
        ContainerParameter<DipswitchScene> schedule = (ContainerParameter<DipswitchScene>)tempModel.Schedule.Clone();
        schedule.Parameters.Clear();

        foreach (DataRow row in data.Rows)
        {
            DipswitchScene scene = null;
            // Each scene starts from the model's min/max limits and default currents, then its
            // eight values are set according to NrOfProgDipswitchSettings. For example, with a
            // count of 3, settings 0 to 2 come from the row and settings 3 to 7 become
            // AocMaxCurrent.
            if(tempModel.NrOfProgDipswitchSettings < 1)
            {
                scene = new DipswitchScene(tempModel.AocMinCurrent, tempModel.AocMaxCurrent, tempModel.DefaultCurrentSetting0,
                    tempModel.DefaultCurrentSetting1, tempModel.DefaultCurrentSetting2, tempModel.DefaultCurrentSetting3,
                            tempModel.DefaultCurrentSetting4, tempModel.DefaultCurrentSetting5, tempModel.DefaultCurrentSetting6, tempModel.DefaultCurrentSetting7);
                // With no programmable settings, setting 0 is also forced to AocMaxCurrent, so
                // none of the row's columns is read.
                scene.Current_Dipswitch_Setting_0.Value = tempModel.AocMaxCurrent;
            }
            else
            {
                scene = new DipswitchScene(tempModel.AocMinCurrent, tempModel.AocMaxCurrent, tempModel.DefaultCurrentSetting0,
                        tempModel.DefaultCurrentSetting1, tempModel.DefaultCurrentSetting2, tempModel.DefaultCurrentSetting3,
                        tempModel.DefaultCurrentSetting4, tempModel.DefaultCurrentSetting5, tempModel.DefaultCurrentSetting6, tempModel.DefaultCurrentSetting7);
                // The unboxing cast needs a boxed int in the cell; a DBNull or other numeric type
                // throws InvalidCastException.
                scene.Current_Dipswitch_Setting_0.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_0];
            }

            // Columns for settings beyond the count are never read, so a table may omit them
            // without failing.
            if (tempModel.NrOfProgDipswitchSettings >= 2)
            {
                scene.Current_Dipswitch_Setting_1.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_1];
            }
            else
            {
                scene.Current_Dipswitch_Setting_1.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 3)
            {
                scene.Current_Dipswitch_Setting_2.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_2];
            }
            else
            {
                scene.Current_Dipswitch_Setting_2.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 4)
            {
                scene.Current_Dipswitch_Setting_3.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_3];
            }
            else
            {
                scene.Current_Dipswitch_Setting_3.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 5)
            {
                scene.Current_Dipswitch_Setting_4.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_4];
            }
            else
            {
                scene.Current_Dipswitch_Setting_4.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 6)
            {
                scene.Current_Dipswitch_Setting_5.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_5];
            }
            else
            {
                scene.Current_Dipswitch_Setting_5.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 7)
            {
                scene.Current_Dipswitch_Setting_6.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_6];
            }
            else
            {
                scene.Current_Dipswitch_Setting_6.Value = tempModel.AocMaxCurrent;
            }

            if (tempModel.NrOfProgDipswitchSettings >= 8)
            {
                scene.Current_Dipswitch_Setting_7.Value = (int)row[FeatureSet.Dipswitch.Current_Dipswitch_Setting_7];
            }
            else
            {
                scene.Current_Dipswitch_Setting_7.Value = tempModel.AocMaxCurrent;
            }

            // One scene per row; a table with no rows produces an empty schedule.
            schedule.Parameters.Add(scene);
        }

        return schedule;
    }
}
