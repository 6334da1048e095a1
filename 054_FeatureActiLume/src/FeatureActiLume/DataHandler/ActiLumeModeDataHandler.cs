/*
 * Moves ActiLume mode settings between a view model, a saved-file format and a device script. For
 * files, GetFeatureData flattens the live model into named DataTables: general values, per-group
 * values, optional mode linking and group linking. SetFeatureData reads such tables back into a
 * clone of the model, validates the clone and returns it. For the device, the read, write and
 * reset methods run one script call per section through ExecuteReadWriteFunction, and
 * HandleFeatureDataReceived copies each returned section table into the temporary model. The
 * FullFunctionality flag decides throughout whether grace, retention, activate-regulation and
 * mode-linking data take part.
 */
using Utility;
using System.Data;
using System.Linq;
using FeatureActiLume.Scripts;
using FeatureActiLume.ViewModel;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics;

namespace FeatureActiLume.DataHandler
{
    /// <summary>
    /// This is the data handler for the ActiLume Mode.
    /// </summary>
    internal class ActiLumeModeDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// Live model cast to its concrete data type; the cast throws InvalidCastException if the
        /// base holds a different model type.
        /// </summary>
        private ActiLumeModeViewModelData ModelData
        {
            get
            {
                return (ActiLumeModeViewModelData)base.Model;
            }
        }

        /// <summary>
        /// Temporary model that HandleFeatureDataReceived fills with device data, kept apart from
        /// the live model that writes and exports read from.
        /// </summary>
        private ActiLumeModeViewModelData TempModelData
        {
            get
            {
                return (ActiLumeModeViewModelData)base.TempModel;
            }
        }

        /// <summary>
        /// Initializes a new instance of  the  <see cref="ActiLumeModeDataHandler"/> class.
        /// </summary>
        /// <param name="viewModel">The view model the handler is supposed to manage.</param>
        public ActiLumeModeDataHandler(ActiLumeModeViewModel viewModel)
            : base(viewModel, FeatureSet.ActiLumeMode)
        {
        }

        /// <summary>
        /// Saving is allowed exactly when the live model reports itself valid, the same flag
        /// GetFeatureData checks before exporting anything.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            return this.Model.IsValid;
        }

        public FeatureData GetFeatureData(bool allowSaving)
        {
            ActiLumeModeViewModel auswertungs = (ActiLumeModeViewModel)this.Model;

            DataTable generalValues = default;
            FeatureItemData generalData = default;
            DataTable groupValues = default;
            FeatureItemData groupItemData = default, linkingGroupItemData = default;

            // The result carries the feature id, id extension and version even when no item data
            // is added below.
            FeatureData result = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

            // An invalid model produces the error message plus a FeatureData with empty ItemData,
            // not null, so a non-null result does not by itself mean the export succeeded.
            if (this.Model.IsValid == false)
            {
                base.InvokeErrorMessage(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, null);
                return result;
            }

            generalValues = GetGeneralDataTable();
            generalData = new FeatureItemData()
            {
                ItemName = FeatureSet.ActiLumeMode.GeneralValues,
                FeatureData = generalValues,
            };
            // Each table is stored under its item name; these are the same keys SetFeatureData
            // looks up when loading, so renaming one breaks loading of existing data.
            result.ItemData.Add(generalData.ItemName, generalData);

            groupValues = GetGroupBasedInputTable();
            groupItemData = new FeatureItemData()
            {
                ItemName = FeatureSet.ActiLumeMode.GroupValues,
                FeatureData = groupValues,
            };
            result.ItemData.Add(groupItemData.ItemName, groupItemData);

            // Mode linking is only exported with full functionality, so data from a reduced model
            // lacks that key, and SetFeatureData treats it as optional.
            if (auswertungs.FullFunctionality == true)
            {
                DataTable modeLinkingValues = GetLinkingValues(auswertungs.ModeBasedLinkingValues);
                FeatureItemData modeLinkingItemData = new FeatureItemData()
                {
                    ItemName = FeatureSet.ActiLumeMode.ModeBasedLinking,
                    FeatureData = modeLinkingValues,
                };
                result.ItemData.Add(modeLinkingItemData.ItemName, modeLinkingItemData);
            }

            // Group linking is exported in every case, which is why SetFeatureData requires it.
            DataTable groupLinkingValues = GetLinkingValues(auswertungs.GroupBasedLinkingValues);
            linkingGroupItemData = new FeatureItemData()
            {
                ItemName = FeatureSet.ActiLumeMode.GroupBasedLinking,
                FeatureData = groupLinkingValues,
            };
            result.ItemData.Add(linkingGroupItemData.ItemName, linkingGroupItemData);

            return result;
        }

        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // General values, group values and group linking are required keys. If any is missing,
            // an error is reported and null is returned before the model is touched.
            if (data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GeneralValues) == false ||
                data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GroupValues) == false ||
                data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.GroupBasedLinking) == false)
            {
                base.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
                return null;
            }

            // Loading works on a clone, so the live model stays unchanged. Any value the data
            // doesn't supply keeps the clone's current value.
            ActiLumeModeViewModelData tempModel = (ActiLumeModeViewModelData)this.Model.Clone();

            FeatureItemData generalValuesData = data.ItemData[FeatureSet.ActiLumeMode.GeneralValues];
            SetGeneralData(tempModel, generalValuesData);

            FeatureItemData groupValuesData = data.ItemData[FeatureSet.ActiLumeMode.GroupValues];
            SetGroupBasedInputData(tempModel, groupValuesData);

            // The clone's own flag, not the data, decides whether mode linking is loaded; a
            // mode-linking table loaded into a reduced model is ignored.
            if (tempModel.FullFunctionality == true)
            {
                if (data.ItemData.ContainsKey(FeatureSet.ActiLumeMode.ModeBasedLinking) == true)
                {
                    FeatureItemData modeLinkingItemData = data.ItemData[FeatureSet.ActiLumeMode.ModeBasedLinking];
                    SetModeBasedLinkingValues(modeLinkingItemData.FeatureData, tempModel);
                }
            }

            FeatureItemData groupLinkingItemData = data.ItemData[FeatureSet.ActiLumeMode.GroupBasedLinking];
            SetGroupBasedLinkingValues(groupLinkingItemData.FeatureData, tempModel);
            // Validation runs only after every section is set, so it sees the combined loaded
            // values. The clone is returned whatever the outcome.
            tempModel.Validate();

            return tempModel;
        }

        /// <summary>
        /// Resets the feature to the factory configuration.
        /// </summary>
        public override void ResetConfiguration()
        {

            ActiLumeModeScript modeScript = (ActiLumeModeScript)this.Script;
            // Reset calls the script's group-oriented refresh functions against the write node.
            // Sections go in the same order as read and write: general, group, optional mode
            // linking, then group linking. Each call is tagged with its section name.
            ExecuteReadWriteFunction(() => modeScript.RefreshGroupSettings(this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GeneralValues);

            ExecuteReadWriteFunction(() => modeScript.RefreshGroupChannelSettings(this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GroupValues);

            // Mode linking is skipped without full functionality, matching the file format and the
            // write path.
            if (this.ModelData.FullFunctionality == true)
            {
                ExecuteReadWriteFunction(() => modeScript.RefreshModeLinkingCommand(this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
            }

            ExecuteReadWriteFunction(() => modeScript.RefreshGroupLinkingCommand(this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GroupBasedLinking);
        }

        /// <summary>
        /// Reads the configuration of the whole feature.
        /// </summary>
        public override void ReadConfiguration()
        {
            ActiLumeModeScript modeScript = (ActiLumeModeScript)this.Script;

            // Each read queries one section from the read node for the model's current Mode,
            // tagged with the section name that HandleFeatureDataReceived dispatches on.
            ExecuteReadWriteFunction(() =>
            modeScript.RefreshModeSettings(this.ModelData.Mode, this.ReadNode), FeatureSet.ActiLumeMode.GeneralValues);

            ExecuteReadWriteFunction(() =>
            modeScript.RefreshModeChannelSettings(this.ModelData.Mode, this.ReadNode), FeatureSet.ActiLumeMode.GroupValues);

            if (this.ModelData.FullFunctionality == true)
            {
                ExecuteReadWriteFunction(() =>
                modeScript.RefreshModeLinking(this.ModelData.Mode, this.ReadNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
            }

            ExecuteReadWriteFunction(() =>
            modeScript.RefreshGroupLinking(this.ModelData.Mode, this.ReadNode), FeatureSet.ActiLumeMode.GroupBasedLinking);
        }

        /// <summary>
        /// Writes the whole feature.
        /// </summary>
        public override void WriteConfiguration()
        {
            ActiLumeModeScript modeScript = (ActiLumeModeScript)this.Script;

            // The Get* helpers run inside each lambda, so the model values are captured when
            // ExecuteReadWriteFunction invokes the lambda, not when WriteConfiguration starts.
            ExecuteReadWriteFunction(() => 
            modeScript.ApplyModeGeneralSettings(this.GetGeneralData(), this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GeneralValues);

            ExecuteReadWriteFunction(() =>
            modeScript.ApplyGroupSettings(this.GetGroupBasedInputList(), this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GroupValues);

            if (this.ModelData.FullFunctionality == true)
            {
                // Both linking containers are flattened to plain int lists in parameter order
                // before being handed to the script.
                ExecuteReadWriteFunction(() =>
                modeScript.ApplyModeBasedLinking(this.GetLinkingValueList(this.ModelData.ModeBasedLinkingValues), this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.ModeBasedLinking);
            }

            ExecuteReadWriteFunction(() =>
            modeScript.ApplyGroupBasedLinking(this.GetLinkingValueList(this.ModelData.GroupBasedLinkingValues), this.ModelData.Mode, this.WriteNode), FeatureSet.ActiLumeMode.GroupBasedLinking);
        }

        /// <summary>
        /// Copies one section of device data into the temporary model, chosen by feature name. A
        /// name matching no section is ignored.
        /// </summary>
        public override void HandleFeatureDataReceived(string featureName)
        {
            DataTable data = this.Script.GetData(featureName);

            if (featureName == FeatureSet.ActiLumeMode.GeneralValues)
            {
                // All eight general fields are read from the first row, including the grace and
                // retention columns. The table therefore needs at least one row and all eight
                // columns, whatever FullFunctionality is.
                this.TempModelData.HoldTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.HoldTimer);
                this.TempModelData.SmartTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.SmartTimer);
                this.TempModelData.ProlongTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimer);
                this.TempModelData.ProlongTimeBackgroundLevel.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel);
                this.TempModelData.LightStatus.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.LightStatusOnPowerUp);
                this.TempModelData.GraceTimer.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer);
                this.TempModelData.GraceFading.Value = data.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading);
                this.TempModelData.RetentionTime.Value = data.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime);
            }
            else if (featureName == FeatureSet.ActiLumeMode.GroupValues)
            {
                // Row i fills group i, so the table needs at least as many rows as the model has
                // groups. Any extra rows are ignored.
                for (int i = 0; i < this.TempModelData.GroupData.Parameters.Count; i++)
                {
                    this.TempModelData.GroupData.Parameters[i].OccupancyMode.Value = data.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupOccupancyMode);
                    this.TempModelData.GroupData.Parameters[i].DaylightOffset.Value = data.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupDaylightOffset);
                    this.TempModelData.GroupData.Parameters[i].DaylightOverride.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightOverride);
                    this.TempModelData.GroupData.Parameters[i].DaylightSwitching.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightSwitching);
                    this.TempModelData.GroupData.Parameters[i].DaylightRegulation.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightRegulation);
                    this.TempModelData.GroupData.Parameters[i].ActivateDaylightRegulation.Value = data.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation);
                }
            }
            else if (featureName == FeatureSet.ActiLumeMode.ModeBasedLinking)
            {
                // Device linking data goes through the same setters as file loading, so it needs
                // the same layout: the value in column 0, one row per parameter.
                SetModeBasedLinkingValues(data, this.TempModelData);
            }
            else if (featureName == FeatureSet.ActiLumeMode.GroupBasedLinking)
            {
                SetGroupBasedLinkingValues(data, this.TempModelData);
            }
        }

        /// <summary>
        /// Builds the script's general-settings object. The fields are filled by assignment, not by
        /// matching names: HoldTimer goes to Mode, SmartTimer to FadeTime, and so on. Changing a
        /// pairing changes which model value reaches which script field.
        /// </summary>
        private ActiLumeModeGeneralData GetGeneralData()
        {
            ActiLumeModeGeneralData result = new ActiLumeModeGeneralData()
            {
                Mode = this.ModelData.HoldTimer.Value,
                FadeTime = this.ModelData.SmartTimer.Value,
                Level = this.ModelData.ProlongTimer.Value,
                Delay = this.ModelData.GraceTimer.Value,
                Enabled = this.ModelData.GraceFading.Value,
                Duration = this.ModelData.ProlongTimeBackgroundLevel.Value,
                Brightness = this.ModelData.LightStatus.Value,
                Transition = this.ModelData.RetentionTime.Value,
            };

            return result;
        }

        private DataTable GetGeneralDataTable()
        {
            // The table name equals the GeneralValues item key.
            DataTable generalData = new DataTable(FeatureSet.ActiLumeMode.GeneralValues);
            generalData.Columns.Add(FeatureSet.ActiLumeMode.HoldTimer, typeof(int));
            generalData.Columns.Add(FeatureSet.ActiLumeMode.SmartTimer, typeof(int));
            generalData.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimer, typeof(int));
            generalData.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel, typeof(int));
            generalData.Columns.Add(FeatureSet.ActiLumeMode.LightStatusOnPowerUp, typeof(int));

            // Rows.Add fills columns by position, so the column order must match the value order
            // in the rows below. Both checks must test the same flag: with full functionality
            // there are eight columns and eight values, otherwise five and five.
            if (this.ModelData.FullFunctionality == true)
            {
                generalData.Columns.Add(FeatureSet.ActiLumeMode.GraceTimer, typeof(int));
                generalData.Columns.Add(FeatureSet.ActiLumeMode.GraceFading, typeof(bool));
                generalData.Columns.Add(FeatureSet.ActiLumeMode.RetentionTime, typeof(int));
            }

            if (this.ModelData.FullFunctionality == true)
            {
                generalData.Rows.Add(this.ModelData.HoldTimer.Value, this.ModelData.SmartTimer.Value, this.ModelData.ProlongTimer.Value, this.ModelData.ProlongTimeBackgroundLevel.Value, this.ModelData.LightStatus.Value, this.ModelData.GraceTimer.Value, this.ModelData.GraceFading.Value, this.ModelData.RetentionTime.Value);
            }
            else
            {
                generalData.Rows.Add(this.ModelData.HoldTimer.Value, this.ModelData.SmartTimer.Value, this.ModelData.ProlongTimer.Value, this.ModelData.ProlongTimeBackgroundLevel.Value, this.ModelData.LightStatus.Value);
            }

            return generalData;
        }

        private DataTable GetGroupBasedInputTable()
        {
            // Readers look group columns up by name, so this column order needs to match only the
            // row values added below, not the order in which loading reads them.
            DataTable groupValues = new DataTable();
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupOccupancyMode, typeof(int));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOverride, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightSwitching, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightRegulation, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOffset, typeof(int));

            if (this.ModelData.FullFunctionality == true)
            {
                groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation, typeof(bool));
            }

            // One row per group, in list order; on load the row index is taken as the group index.
            foreach (var item in this.ModelData.GroupData.Parameters)
            {
                if (this.ModelData.FullFunctionality == true)
                {
                    // Six values under full functionality, five otherwise, matching the optional
                    // sixth column added above.
                    groupValues.Rows.Add(item.OccupancyMode.Value, item.DaylightOverride.Value, item.DaylightSwitching.Value, item.DaylightRegulation.Value, item.DaylightOffset.Value, item.ActivateDaylightRegulation.Value);
                }
                else
                {
                    groupValues.Rows.Add(item.OccupancyMode.Value, item.DaylightOverride.Value, item.DaylightSwitching.Value, item.DaylightRegulation.Value, item.DaylightOffset.Value);
                }
            }

            return groupValues;
        }

        /// <summary>
        /// Builds the script's per-group list in model order. ActivateDaylightRegulation is passed
        /// as Active even without full functionality, unlike in the table export.
        /// </summary>
        private List<Scripts.ActiLumeModeGroupData> GetGroupBasedInputList()
        {
            List<Scripts.ActiLumeModeGroupData> result = new List<Scripts.ActiLumeModeGroupData>();

            foreach (var item in this.ModelData.GroupData.Parameters)
            {
                Scripts.ActiLumeModeGroupData groupData = new Scripts.ActiLumeModeGroupData()
                {
                    GroupLevel = item.OccupancyMode.Value,
                    GroupEnabled = item.DaylightOverride.Value,
                    OverrideState = item.DaylightSwitching.Value,
                    Locked = item.DaylightRegulation.Value,
                    GroupDelay = item.DaylightOffset.Value,
                    Active = item.ActivateDaylightRegulation.Value,
                };

                result.Add(groupData);
            }

            return result;
        }
        
        /// <summary>
        /// Mode linking and group linking both use this one-int-column layout. The setters read
        /// column 0 by position, so the column name matters only to readers of the exported table.
        /// </summary>
        private DataTable GetLinkingValues(ContainerParameter<Parameter<int>> linkValues)
        {
            DataTable modeLinkingValues = new DataTable();
            modeLinkingValues.Columns.Add("ZoneCIndex", typeof(int));

            foreach (Parameter<int> item in linkValues.Parameters)
            {
                // Each parameter becomes one row, keeping the container's order.
                modeLinkingValues.Rows.Add(item.Value);
            }

            return modeLinkingValues;
        }

        private List<int> GetLinkingValueList(ContainerParameter<Parameter<int>> linkValues)
        {
            // Same order as GetLinkingValues, so the script sees the values in parameter-index
            // order.
            return linkValues.Parameters.Select(value => value.Value).ToList();
        }

        /// <summary>
        /// Row k sets mode-linking parameter k. For example, rows holding 4, 7 and 2 set parameters
        /// 0 to 2 to those values, and a fourth parameter keeps its previous value.
        /// </summary>
        private void SetModeBasedLinkingValues(DataTable linkValues, ActiLumeModeViewModelData model)
        {
            int index = 0;

            foreach (DataRow item in linkValues.Rows)
            {
                // The cast unboxes, so column 0 must hold an int. The table must not have more
                // rows than the container has parameters, or the index runs past the last one.
                model.ModeBasedLinkingValues.Parameters[index].Value = (int)item[0];
                index += 1;
            }
        }

        /// <summary>
        /// Same rules as SetModeBasedLinkingValues, applied to the group-linking container.
        /// </summary>
        private void SetGroupBasedLinkingValues(DataTable linkValues, ActiLumeModeViewModelData model)
        {
            int index = 0;

            foreach (DataRow item in linkValues.Rows)
            {
                model.GroupBasedLinkingValues.Parameters[index].Value = (int)item[0];
                index += 1;
            }
        }

        /// <summary>
        /// The five base values are required in the first row. The three full-functionality values
        /// load only when the model has full functionality and the column exists, so reduced data
        /// loaded into a full model keeps the clone's grace and retention values.
        /// </summary>
        private void SetGeneralData(ActiLumeModeViewModelData tempModel, FeatureItemData data)
        {
            tempModel.HoldTimer.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.HoldTimer);
            tempModel.SmartTimer.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.SmartTimer);
            tempModel.ProlongTimer.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimer);
            tempModel.ProlongTimeBackgroundLevel.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel);
            tempModel.LightStatus.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.LightStatusOnPowerUp);

            if (tempModel.FullFunctionality == true)
            {
                if (data.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GraceTimer) == true)
                {
                    tempModel.GraceTimer.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.GraceTimer);
                }

                if (data.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GraceFading) == true)
                {
                    tempModel.GraceFading.Value = data.FeatureData.Rows[0].Field<bool>(FeatureSet.ActiLumeMode.GraceFading);
                }

                if (data.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.RetentionTime) == true)
                {
                    tempModel.RetentionTime.Value = data.FeatureData.Rows[0].Field<int>(FeatureSet.ActiLumeMode.RetentionTime);
                }
            }
        }

        private void SetGroupBasedInputData(ActiLumeModeViewModelData tempModel, FeatureItemData data)
        {
            // The loop runs over the model's groups, not the table's rows. For example, with four
            // groups and two rows, groups 0 and 1 are loaded, groups 2 and 3 keep the clone's
            // values, and any extra rows would be ignored.
            for (int i = 0; i < tempModel.GroupData.Parameters.Count; i++)
            {
                if (i >= data.FeatureData.Rows.Count)
                {
                    continue;
                }

                tempModel.GroupData.Parameters[i].OccupancyMode.Value = data.FeatureData.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupOccupancyMode);
                tempModel.GroupData.Parameters[i].DaylightOffset.Value = data.FeatureData.Rows[i].Field<int>(FeatureSet.ActiLumeMode.GroupDaylightOffset);
                tempModel.GroupData.Parameters[i].DaylightOverride.Value = data.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightOverride);
                tempModel.GroupData.Parameters[i].DaylightSwitching.Value = data.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightSwitching);
                tempModel.GroupData.Parameters[i].DaylightRegulation.Value = data.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupDaylightRegulation);

                // ActivateDaylightRegulation loads under the same rule as the general extras: only
                // with full functionality and only when the column is present.
                if (tempModel.FullFunctionality == true)
                {
                    if (data.FeatureData.Columns.Contains(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation) == true)
                    {
                        tempModel.GroupData.Parameters[i].ActivateDaylightRegulation.Value = data.FeatureData.Rows[i].Field<bool>(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation);
                    }
                }
            }
        }
    }
}
