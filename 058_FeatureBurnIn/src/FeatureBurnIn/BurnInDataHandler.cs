using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureBurnIn
{
    /// <summary>
    ///     Data handler for the 'BurnIn' feature.
    /// </summary>
    internal class BurnInDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="BurnInDataHandler" /> class.
        /// </summary>
        /// <param name="viewModel"></param>
        public BurnInDataHandler(BurnInViewModel viewModel) : base(viewModel, FeatureSet.BurnIn)
        {
        }

        /// <summary>
        ///     Gets the model, which holds the data of the feature.
        /// </summary>
        private BurnInViewModelData DerivedModel => (BurnInViewModelData)Model;

        /// <summary>
        ///     Gets the temp model, which holds the temp data of the feature.
        /// </summary>
        private BurnInViewModelData DerivedTempModel => (BurnInViewModelData)TempModel;

        /// <summary>
        ///     Returns whether the data is valid for saving, i.e. for file saving or for configuration writing.
        /// </summary>
        /// <returns></returns>
        public bool IsDataValidForSaving()
        {
            // The same validity flag also gates GetFeatureData, so invalid data is neither saved
            // to file nor written to the device through this check.
            return Model.IsValid;
        }

        /// <summary>
        ///     Takes a FeatureData object and converts its data to the model of the feature.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="allowLoadingEnabled"></param>
        /// <param name="allowLoadingConfiguration"></param>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            if (!IsValid(data))
            {
                var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(errorMessage);
                return null;
            }

            // Work on a clone so a failed cast below leaves the live model untouched; the caller
            // decides whether to apply the returned model.
            var resultantModel = (BurnInViewModelData)Model.Clone();

            FeatureItemData item;
            item = data.ItemData[FeatureSet.BurnIn.BurnInEnabled];
            // Each item is a one-row, one-column table whose column is named after the item,
            // mirroring GetFeatureData; a missing row or a value of another type throws here
            // rather than being skipped.
            resultantModel.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInEnabled];

            item = data.ItemData[FeatureSet.BurnIn.BurnInTime];
            resultantModel.BurnInTime.Value = (int)item.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInTime];

            item = data.ItemData[FeatureSet.BurnIn.BurnInLevel];
            resultantModel.BurnInLevel.Value = (int)item.FeatureData.Rows[0][FeatureSet.BurnIn.BurnInLevel];

            item = data.ItemData[FeatureSet.BurnIn.DefaultBurnInTime];
            resultantModel.DefaultTime.Value = (bool)item.FeatureData.Rows[0][FeatureSet.BurnIn.DefaultBurnInTime];

            item = data.ItemData[FeatureSet.BurnIn.DefaultBurnInLevel];
            resultantModel.DefaultLevel.Value = (bool)item.FeatureData.Rows[0][FeatureSet.BurnIn.DefaultBurnInLevel];

            // Validation runs on the assembled clone so its validity reflects all five loaded
            // values together.
            resultantModel.Validate();

            return resultantModel;
        }

        /// <summary>
        ///     Retruns the feature data of the feature.
        /// </summary>
        /// <returns></returns>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The container is created first so that an invalid model still yields a FeatureData
            // with identity and version but no items, rather than null.
            var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            if (!Model.IsValid)
            {
                var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
                InvokeErrorMessage(errorMessage);
                // Callers receive an empty item set in this case, which IsValid would reject on a
                // later load.
                return data;
            }

            //Create data tables
            FeatureItemData item;

            //BurnInEnabled
            var burnInEnabled = new DataTable(FeatureSet.BurnIn.BurnInEnabled);
            // Column type must match the cast used on load (bool here, int for time and level),
            // otherwise the unboxing cast in SetFeatureData throws.
            burnInEnabled.Columns.Add(FeatureSet.BurnIn.BurnInEnabled, typeof(bool));
            burnInEnabled.Rows.Add(DerivedModel.FeatureEnabled);

            item = new FeatureItemData { ItemName = FeatureSet.BurnIn.BurnInEnabled, FeatureData = burnInEnabled };
            // Adding an item name twice would throw, so each of the five items is added exactly
            // once.
            data.ItemData.Add(item.ItemName, item);

            //BurnInTime
            var burnInTime = new DataTable(FeatureSet.BurnIn.BurnInTime);
            burnInTime.Columns.Add(FeatureSet.BurnIn.BurnInTime, typeof(int));
            burnInTime.Rows.Add(DerivedModel.BurnInTime.Value);

            item = new FeatureItemData { ItemName = FeatureSet.BurnIn.BurnInTime, FeatureData = burnInTime };
            data.ItemData.Add(item.ItemName, item);

            //BurnInLevel
            var burnInLevel = new DataTable(FeatureSet.BurnIn.BurnInLevel);
            burnInLevel.Columns.Add(FeatureSet.BurnIn.BurnInLevel, typeof(int));
            burnInLevel.Rows.Add(DerivedModel.BurnInLevel.Value);

            item = new FeatureItemData { ItemName = FeatureSet.BurnIn.BurnInLevel, FeatureData = burnInLevel };
            data.ItemData.Add(item.ItemName, item);

            //DefaultBurnInTime
            var defaultBurnInTime = new DataTable(FeatureSet.BurnIn.DefaultBurnInTime);
            defaultBurnInTime.Columns.Add(FeatureSet.BurnIn.DefaultBurnInTime, typeof(bool));
            defaultBurnInTime.Rows.Add(DerivedModel.DefaultTime.Value);

            item = new FeatureItemData { ItemName = FeatureSet.BurnIn.DefaultBurnInTime, FeatureData = defaultBurnInTime };
            data.ItemData.Add(item.ItemName, item);

            //DefaultBurnInLevel
            var defaultBurnInLevel = new DataTable(FeatureSet.BurnIn.DefaultBurnInLevel);
            defaultBurnInLevel.Columns.Add(FeatureSet.BurnIn.DefaultBurnInLevel, typeof(bool));
            defaultBurnInLevel.Rows.Add(DerivedModel.DefaultLevel.Value);

            item = new FeatureItemData { ItemName = FeatureSet.BurnIn.DefaultBurnInLevel, FeatureData = defaultBurnInLevel };
            data.ItemData.Add(item.ItemName, item);

            return data;
        }

        /// <summary>
        ///     Depending on the settings by the user this method retrieves the feature settings from the device and sets it to the
        ///     feature view model.
        /// </summary>
        public override void ReadConfiguration()
        {
            // Only the enabled flag is requested here; the other four items are read from
            // HandleFeatureDataReceived once the enabled answer arrives.
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).ReloadBurnInEnabled(ReadNode), FeatureSet.BurnIn.BurnInEnabled);
        }

        /// <summary>
        ///     Sends the enabled flag for the current feature to the device when user modifies the EnableFeature property using
        ///     communication layer.
        /// </summary>
        public override void WriteEnabled()
        {
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).SetBurnInEnabled(DerivedModel.FeatureEnabled, WriteNode), FeatureSet.BurnIn.BurnInEnabled);
        }

        /// <summary>
        ///     Sends the settings of the feature to the device using communication layer.
        /// </summary>
        public override void WriteConfiguration()
        {
            //Set feature data
            if (DerivedModel.DefaultLevel.Value)
            {
                // The value passed is always true inside this branch.
                ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).SetDefaultBurnInLevel(DerivedModel.DefaultLevel.Value, WriteNode), FeatureSet.BurnIn.DefaultBurnInLevel);
            }
            else
            {
                ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).SetBurnInLevel(DerivedModel.BurnInLevel.Value, WriteNode), FeatureSet.BurnIn.BurnInLevel);
            }

            // Time is handled after level; the two branches are independent, so any combination of
            // default and explicit settings is possible.
            if (DerivedModel.DefaultTime.Value)
            {
                ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).SetDefaultBurnInTime(DerivedModel.DefaultTime.Value, WriteNode), FeatureSet.BurnIn.DefaultBurnInTime);
            }
            else
            {
                ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).SetBurnInTime(DerivedModel.BurnInTime.Value, WriteNode), FeatureSet.BurnIn.BurnInTime);
            }
        }

        /// <summary>
        ///     This method is called when the feature data is received from the device when using communication layer.
        /// </summary>
        /// <param name="featureName">Name of the received feature item.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            //Update TempModel with received data
            var dataTable = Script.GetData(featureName);
            // Names not listed here are ignored, leaving the temp model unchanged.
            switch (featureName)
            {
                case var name when name == FeatureSet.BurnIn.BurnInEnabled:
                    // Received tables follow the same one-row layout as the file tables, with the
                    // column named after the item.
                    var featureEnabled = (bool)dataTable.Rows[0][FeatureSet.BurnIn.BurnInEnabled];
                    DerivedTempModel.FeatureEnabled = featureEnabled;
                    // The remaining settings are requested only when the device reports the
                    // feature as enabled; if it is disabled, level, time and the default flags in
                    // the temp model keep their previous values.
                    if (featureEnabled) InitializeTempModelOnFeatureEnabled();
                    break;

                case var name when name == FeatureSet.BurnIn.BurnInLevel:
                    DerivedTempModel.BurnInLevel.Value = (int)dataTable.Rows[0][FeatureSet.BurnIn.BurnInLevel];
                    break;

                case var name when name == FeatureSet.BurnIn.BurnInTime:
                    DerivedTempModel.BurnInTime.Value = (int)dataTable.Rows[0][FeatureSet.BurnIn.BurnInTime];
                    break;

                case var name when name == FeatureSet.BurnIn.DefaultBurnInLevel:
                    DerivedTempModel.DefaultLevel.Value = (bool)dataTable.Rows[0][FeatureSet.BurnIn.DefaultBurnInLevel];
                    break;

                case var name when name == FeatureSet.BurnIn.DefaultBurnInTime:
                    DerivedTempModel.DefaultTime.Value = (bool)dataTable.Rows[0][FeatureSet.BurnIn.DefaultBurnInTime];
                    break;
            }
        }

        /// <summary>
        ///     Validates feature data. Validity is decided by checking, that data contains all keys that are relevant to currect
        ///     feature.
        /// </summary>
        /// <param name="data">Feature data.</param>
        /// <returns>A true if all keys are valid; A false otherwise</returns>
        private static bool IsValid(FeatureData data)
        {
            string[] keys =
            {
                FeatureSet.BurnIn.BurnInEnabled,
                FeatureSet.BurnIn.BurnInTime,
                FeatureSet.BurnIn.DefaultBurnInLevel,
                FeatureSet.BurnIn.DefaultBurnInTime,
                FeatureSet.BurnIn.BurnInLevel
            };

            // Only key presence is checked, not row count or column types, so the reads in
            // SetFeatureData can still throw on a malformed table.
            return keys.All(data.ItemData.ContainsKey);
        }

        /// <summary>
        ///     This is triggered when the device returns that the feature is enabled and the remaining settings need to be read
        ///     into the temp model.
        /// </summary>
        private void InitializeTempModelOnFeatureEnabled()
        {
            // The four reads are issued in this order; each answer is routed back through
            // HandleFeatureDataReceived under the item name given as the second argument.
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).ReloadBurnInLevel(ReadNode), FeatureSet.BurnIn.BurnInLevel);
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).ReloadBurnInTime(ReadNode), FeatureSet.BurnIn.BurnInTime);
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).ReloadDefaultBurnInLevel(ReadNode), FeatureSet.BurnIn.DefaultBurnInLevel);
            ExecuteReadWriteFunction(() => ((BurnInScriptBase)Script).ReloadDefaultBurnInTime(ReadNode), FeatureSet.BurnIn.DefaultBurnInTime);
        }
    }
}
