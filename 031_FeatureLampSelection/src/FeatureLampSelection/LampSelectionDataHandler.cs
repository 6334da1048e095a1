/*
 * Carries a lamp choice between a view model, a saved form made of two data tables, and a device
 * script. GetFeatureData packs the selectable lamps and the chosen lamp into two tables with the
 * same three columns, and SetFeatureData rebuilds a cloned model from those tables.
 * ReadConfiguration and WriteConfiguration ask the script for data, and the answers come back
 * through HandleFeatureDataReceived, which fills TempModel. When writing, the available-lamp
 * answer makes the handler match Model's chosen lamp against the received list and then send it
 * through the script.
 */
using System;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureLampSelection
{
    internal class LampSelectionDataHandler: FeatureDataHandlerBase, IFileDataHandler
    {
        public LampSelectionDataHandler(LampSelectionViewModel model, IFeatures feature) 
            : base(model, feature)
        {
        }

        /// <summary>
        /// Typed views of Model and TempModel; the casts throw if the base class holds another
        /// model type.
        /// </summary>
        private LampSelectionViewModelData ModelData => (LampSelectionViewModelData)Model;
        private LampSelectionViewModelData TempModelData => (LampSelectionViewModelData)TempModel;

        public bool IsDataValidForSaving()
        {
            return Model.IsValid;
        }

        public FeatureGenerics.DataHandler.FeatureData GetFeatureData(bool allowSaving)
        {

            // Created before the validity check so that an invalid model yields a FeatureData with
            // no items rather than null.
            var featureData = new FeatureGenerics.DataHandler.FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            if (!Model.IsValid)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId), null);
                return featureData;
            }

            // Both tables use the same id (int), type (string) and version (int) columns, and
            // SetFeatureData casts cells back to exactly these types by these column names.
            var availableData = new DataTable();
            availableData.Columns.Add(LampSelectionConstants.LAMP_ID_COLUMN, typeof(int));
            availableData.Columns.Add(LampSelectionConstants.LAMP_TYPE_COLUMN, typeof(string));
            availableData.Columns.Add(LampSelectionConstants.LAMP_VERSION_COLUMN, typeof(int));
            foreach (var lamp in ModelData.SelectableLamps.Parameters)
            {
                availableData.Rows.Add(lamp.Id.Value, lamp.Type, lamp.Version.Value);
            }

            var currentSelectedDataTable = new DataTable();
            currentSelectedDataTable.Columns.Add(LampSelectionConstants.LAMP_ID_COLUMN, typeof(int));
            currentSelectedDataTable.Columns.Add(LampSelectionConstants.LAMP_TYPE_COLUMN, typeof(string));
            currentSelectedDataTable.Columns.Add(LampSelectionConstants.LAMP_VERSION_COLUMN, typeof(int));
            LampSelection selectedLamp;
            // SelectedLampIndex.Value is used directly as a list index, so it must lie within
            // 0..Parameters.Count-1 here.
            selectedLamp = ModelData.SelectableLamps.Parameters[ModelData.SelectedLampIndex.Value];
            currentSelectedDataTable.Rows.Add(selectedLamp.Id.Value, selectedLamp.Type, selectedLamp.Version.Value);

            var selectedLampData = new FeatureItemData
            {
                ItemName = FeatureSet.LampSelection.SelectedLamp,
                FeatureData = currentSelectedDataTable
            };

            featureData.ItemData.Add(selectedLampData.ItemName, selectedLampData);

            var availableLampData = new FeatureItemData
            {
                ItemName = FeatureSet.LampSelection.AvailableLamps,
                FeatureData = availableData
            };

            featureData.ItemData.Add(availableLampData.ItemName, availableLampData);

            return featureData;
        }

        public FeatureViewModel SetFeatureData(FeatureGenerics.DataHandler.FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Works on a clone, so the current Model stays untouched; the caller gets the new
            // model, or null when the loaded data lacks an item or has an empty table.
            var model = (LampSelectionViewModelData)Model.Clone();
            if (!data.ItemData.ContainsKey(FeatureSet.LampSelection.SelectedLamp) ||
                !data.ItemData.ContainsKey(FeatureSet.LampSelection.AvailableLamps))
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                return null;
            }

            var availableLampData = data.ItemData[FeatureSet.LampSelection.AvailableLamps];
            if (availableLampData.FeatureData.Rows.Count == 0)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                return null;
            }
            var dtLamps = availableLampData.FeatureData;

            var selectedLampData = data.ItemData[FeatureSet.LampSelection.SelectedLamp];
            if (selectedLampData.FeatureData.Rows.Count == 0)
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
                return null;
            }

            // Rows are copied in table order with no sorting or merging, unlike
            // HandleAvailableLampsReceived, so a saved list comes back as it was stored.
            model.SelectableLamps.Parameters.Clear();
            foreach (DataRow row in dtLamps.Rows)
            {
                var lamp = new LampSelection();
                lamp.Type = (string)row[LampSelectionConstants.LAMP_TYPE_COLUMN];
                lamp.Version.Value = (int)row[LampSelectionConstants.LAMP_VERSION_COLUMN];
                lamp.Id.Value = (int)row[LampSelectionConstants.LAMP_ID_COLUMN];
                model.SelectableLamps.Parameters.Add(lamp);
            }
            
            var selectedLampType = (string)selectedLampData.FeatureData.Rows[0][LampSelectionConstants.LAMP_TYPE_COLUMN];
            var selectedLampId = (int)selectedLampData.FeatureData.Rows[0][LampSelectionConstants.LAMP_ID_COLUMN];
            var selectedLampVersion = (int)selectedLampData.FeatureData.Rows[0][LampSelectionConstants.LAMP_VERSION_COLUMN];
            // Max is the last valid index, so four saved lamps give Max 3.
            model.SelectedLampIndex.Max = dtLamps.Rows.Count - 1;
            // Matches on id, version and type together; the saved type already carries any suffix
            // added when the list was built, so it compares equal. FindIndex gives -1 when no lamp
            // matches.
            model.SelectedLampIndex.Value = model.SelectableLamps.Parameters.FindIndex(lamp => lamp.Id.Value == selectedLampId
                                                                                              && lamp.Version.Value == selectedLampVersion
                                                                                              && lamp.Type == selectedLampType);
            return model;
        }

        public override void ReadConfiguration()
        {
            // The selected-lamp answer is looked up in the list that the available-lamps answer
            // fills, so that list is requested first.
            var lampScript = (LampSelectionScriptBase)Script;

            ExecuteReadWriteFunction(() => lampScript.HandleNodeEntered(ReadNode),
                FeatureSet.LampSelection.AvailableLamps);
            ExecuteReadWriteFunction(() => lampScript.HandleNodeExited(ReadNode),
                FeatureSet.LampSelection.SelectedLamp);
        }

        public override void WriteConfiguration()
        {
            // Only the lamp list is requested here; the write itself happens in
            // HandleFeatureDataReceived once that list arrives while State is Writing.
            var lampScript = (LampSelectionScriptBase)Script;

            ExecuteReadWriteFunction(() => lampScript.HandleNodeEntered(ReadNode),
                FeatureSet.LampSelection.AvailableLamps);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            var data = Script.GetData(featureName);

            // Two separate checks rather than else-if, each acting only for its own feature name.
            if (featureName == FeatureSet.LampSelection.AvailableLamps)
            {
                HandleAvailableLampsReceived(data);
                if (State == ReadWriteStatus.Writing)
                {
                    // The lamp is written only if Model's choice can be found in the freshly
                    // received list by id.
                    if (PrepareSelectedLamp())
                    {
                        WriteSelectedLamp();
                    }
                    else
                    {
                        // Reached when no received lamp has the chosen id, so nothing is written
                        // and the action is marked failed.
                        SetActionResultStatus(false, Strings.PromptText);
                    }
                }
            }

            if (featureName == FeatureSet.LampSelection.SelectedLamp)
            {
                HandleSelectedLampReceived(data);
            }
        }

        private void HandleAvailableLampsReceived(DataTable data)
        {
            // Sorting through the DataView and copying with ToTable walks the lamps in ascending
            // id order without reordering the received table.
            var dtLampsSorting = data.DefaultView;
            dtLampsSorting.Sort = LampSelectionConstants.LAMP_ID_COLUMN;
            var dtLampsSorted = dtLampsSorting.ToTable();
            var tempModelData = (LampSelectionViewModelData)TempModel;
            tempModelData.SelectableLamps.Parameters.Clear();
            foreach (DataRow row in dtLampsSorted.Rows)
            {
                var lamp = new LampSelection();
                lamp.Type = (string)row[LampSelectionConstants.LAMP_TYPE_COLUMN];
                lamp.Version.Value = (int)row[LampSelectionConstants.LAMP_VERSION_COLUMN];
                lamp.Id.Value = (int)row[LampSelectionConstants.LAMP_ID_COLUMN];
                // All is true on an empty list, so the first row is always added.
                if (tempModelData.SelectableLamps.Parameters.All(lp => lp.Type != lamp.Type))
                {
                    tempModelData.SelectableLamps.Parameters.Add(lamp);
                }
                else
                {
                    // Same type with the same version is simply dropped; only a differing version
                    // goes on to the replacement below.
                    var lampInPool = tempModelData.SelectableLamps.Parameters.Single(lp => lp.Type == lamp.Type);
                    if (lampInPool.Version.Value != lamp.Version.Value)
                    {
                        var lp = tempModelData.SelectableLamps.Parameters.Single(lp_ => lp_.Type == lamp.Type);
                        tempModelData.SelectableLamps.Parameters.Remove(lp);
                        // Whichever of the two has the higher version is kept, with a suffix
                        // appended to its type, and is moved to the end of the list. Example: rows
                        // (1,"A",v1) then (2,"A",v3) leave one lamp (2,"A(…)",v3). Because the
                        // type now differs, a later row (3,"A",v2) no longer matches it and is
                        // added as its own entry.
                        switch (lp.Version.Value > lamp.Version.Value)
                        {
                            case true:
                                lp.Type += string.Format(@"({0})", Strings.HeaderText);
                                tempModelData.SelectableLamps.Parameters.Add(lp);
                                break;
                            case false:
                                lamp.Type += string.Format(@"({0})", Strings.HeaderText);
                                tempModelData.SelectableLamps.Parameters.Add(lamp);
                                break;

                        }

                    }
                }
            }
        }

        private void HandleSelectedLampReceived(DataTable data)
        {
            // Only the first row is read. Unlike SetFeatureData, matching uses id and version but
            // not type, since the type in the list may carry the suffix. The index is -1 when
            // nothing matches.
            var selectedLampRow = data.Rows[0];
            var selectedLampNumber = (int)selectedLampRow[LampSelectionConstants.LAMP_ID_COLUMN];
            var selectedLampVersion = (int)selectedLampRow[LampSelectionConstants.LAMP_VERSION_COLUMN];
            TempModelData.SelectedLampIndex.Value = TempModelData.SelectableLamps.Parameters.FindIndex(l => l.Id.Value == selectedLampNumber &&
                                                                                                      l.Version.Value == selectedLampVersion);
        }

        private bool PrepareSelectedLamp()
        {
            // LampSelection is a reference type, so this is the very object stored in Model's
            // list, and changes to it below change Model.
            var currentSelectedLamp =
                ModelData.SelectableLamps.Parameters[ModelData.SelectedLampIndex.Value];
            // True when the received list holds a lamp with the same id and version as Model's
            // choice.
            var lampVersion =
                TempModelData.SelectableLamps.Parameters.Any(l => l.Id.Value == currentSelectedLamp.Id.Value && l.Version.Value == currentSelectedLamp.Version.Value);
            if (!lampVersion)
            {
                // The version is not found, so the first received lamp with the same id supplies
                // its version. Example: Model holds id 4 v2 and the device lists id 4 v5, so
                // Model's lamp becomes v5.
                var availableLamp = TempModelData.SelectableLamps.Parameters.FirstOrDefault(l => l.Id.Value == currentSelectedLamp.Id.Value);
                if (availableLamp != null)
                {
                    currentSelectedLamp.Version.Value = availableLamp.Version.Value;
                }
                else
                {
                    return false;
                }
            }

            // After any version change this search finds the matching received lamp, so TempModel
            // points to the lamp that will be written.
            TempModelData.SelectedLampIndex.Value = TempModelData.SelectableLamps.Parameters.FindIndex(l => l.Id.Value == currentSelectedLamp.Id.Value &&
                                                                                                      l.Version.Value == currentSelectedLamp.Version.Value);
            return true;
        }

        private void WriteSelectedLamp()
        {
            // Relies on PrepareSelectedLamp having just set a valid TempModel index.
            var selectedLamp = TempModelData.SelectableLamps.Parameters[TempModelData.SelectedLampIndex.Value];
            var lampScript = (LampSelectionScriptBase)Script;
            // Sends the chosen id and version to the script under the SelectedLamp feature name.
            ExecuteReadWriteFunction(() => lampScript.HandleLampSelected(selectedLamp.Id.Value, selectedLamp.Version.Value, WriteNode),
                FeatureSet.LampSelection.SelectedLamp);
        }
    }
}
