/*
 * Moves the multi-channel scene schedule settings between the feature's view model, the tables of
 * a saved feature file and a connected device. Saving turns the enabled flag, the active channel
 * count and six per-channel scene lists into named DataTables, and loading rebuilds them into a
 * validated clone of the model. Device reads and writes are queued on the feature script, and the
 * data read back lands in the temporary model through HandleFeatureDataReceived. Working hours are
 * stored in units of StepValue, so the file and device carry the quotient and loading multiplies
 * it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureClo;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
namespace FeatureCloMultiChannel
{

    /// <summary>
    /// DataHandler implementation for the CloMultiChannel feature
    /// </summary>
    class CloMultiChannelDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
        /// <summary>
        /// This constructor sets the feature id and the view model.
        /// </summary>
        /// <param name="viewModel">View model of the feature.</param>
        public CloMultiChannelDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CloMultiChannel)
        {
        }

        /// <summary>
        /// Casts the base Model on every access, so it reflects whatever model object the base
        /// currently holds; file saving, writing and the schedule rebuild read their limits and
        /// StepValue from here.
        /// </summary>
        private CloMultiChannelViewModelData viewModelData => (CloMultiChannelViewModelData)Model;

        /// <summary>
        /// Device reads are written into this temporary copy rather than into Model, so values
        /// fetched from the device stay apart from the model that file saving uses.
        /// </summary>
        private CloMultiChannelViewModelData TemporaryViewModelData => (CloMultiChannelViewModelData)TempModel;

        #region public members

        /// <see cref="FeatureGenerics.DataHandler.IDataHandler.IsDataValidForSaving"/>
        public bool IsDataValidForSaving()
        {
            // Only the model's own validity flag decides; the data handler adds no extra check of
            // its own here.
            return Model.IsValid;
        }

        /// <see cref="FeatureGenerics.DataHandler.IFileDataHandler.GetFeatureData"/>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The header (id, extension, version) is created up front, so an invalid model still
            // returns a FeatureData, just with no items.
            FeatureData tempData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
            if (Model.IsValid)
            {
                // The enabled table is left unnamed; only the column name matters when
                // SetFeatureData reads it back through Rows[0].
                DataTable enabled = new DataTable();
                FeatureItemData enabledFeatureItem;
                enabled.Columns.Add(FeatureSet.CloMultiChannel.Enabled, typeof(bool));
                enabled.Rows.Add(Model.FeatureEnabled);
                enabledFeatureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.Enabled,
                    FeatureData = enabled
                };
                tempData.ItemData.Add(enabledFeatureItem.ItemName, enabledFeatureItem);

                DataTable numberOfActiveChannels = new DataTable(
                    FeatureSet.CloMultiChannel.NumberOfActiveChannels);
                FeatureItemData numberOfActiveChannelsFeatureItem;
                numberOfActiveChannels.Columns.Add(
                    FeatureSet.CloMultiChannel.NumberOfActiveChannels,
                    typeof(int));
                numberOfActiveChannels.Rows.Add(viewModelData.NumberOfActiveChannels.Value);
                numberOfActiveChannelsFeatureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.NumberOfActiveChannels,
                    FeatureData = numberOfActiveChannels
                };
                tempData.ItemData.Add(numberOfActiveChannelsFeatureItem.ItemName, numberOfActiveChannelsFeatureItem);
                // Checked before any channel table is built because
                // ConvertContainerParameterToTable divides by the step value; the throw also
                // discards the two items already added to tempData.
                if (viewModelData.StepValue == 0)
                {
                    throw new InvalidOperationException(ViewModelStrings.ViewModelData_Error_StepValueCannotBeZero);
                }
                // Channels are added in fixed order one to six, each under its own item name, and
                // SetFeatureData looks up all six by those names.
                DataTable channelOneData = ConvertContainerParameterToTable(
                    viewModelData.ChannelOneSchedule);
                FeatureItemData channelOneSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelOneSettings,
                    FeatureData = channelOneData
                };
                tempData.ItemData.Add(channelOneSettings.ItemName, channelOneSettings);
                DataTable channelTwoData = ConvertContainerParameterToTable(
                    viewModelData.ChannelTwoSchedule);
                FeatureItemData channelTwoSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelTwoSettings,
                    FeatureData = channelTwoData
                };
                tempData.ItemData.Add(channelTwoSettings.ItemName, channelTwoSettings);
                DataTable channelThreeData = ConvertContainerParameterToTable(
                    viewModelData.ChannelThreeSchedule);
                FeatureItemData channelThreeSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelThreeSettings,
                    FeatureData = channelThreeData
                };
                tempData.ItemData.Add(channelThreeSettings.ItemName, channelThreeSettings);
                DataTable channelFourData = ConvertContainerParameterToTable(
                    viewModelData.ChannelFourSchedule);
                FeatureItemData channelFourSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelFourSettings,
                    FeatureData = channelFourData
                };
                tempData.ItemData.Add(channelFourSettings.ItemName, channelFourSettings);
                DataTable channelFiveData = ConvertContainerParameterToTable(
                    viewModelData.ChannelFiveSchedule);
                FeatureItemData channelFiveSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelFiveSettings,
                    FeatureData = channelFiveData
                };
                tempData.ItemData.Add(channelFiveSettings.ItemName, channelFiveSettings);
                DataTable channelSixData = ConvertContainerParameterToTable(
                    viewModelData.ChannelSixSchedule);
                FeatureItemData channelSixSettings = new FeatureItemData
                {
                    ItemName = FeatureSet.CloMultiChannel.ChannelSixSettings,
                    FeatureData = channelSixData
                };
                tempData.ItemData.Add(channelSixSettings.ItemName, channelSixSettings);
                return tempData;
            }
            // Invalid model path: the error is reported through the base handler and the
            // header-only FeatureData is returned rather than null.
            string errorCaption = string.Format(
                    FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId);
            InvokeErrorMessage(errorCaption, null);
            return tempData;
        }

        /// <see cref="FeatureGenerics.DataHandler.IFileDataHandler.SetFeatureData"/>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // Version handling comes first so the key checks and reads below operate on data
            // already converted to the model's version.
            if (!ConvertData(data, Model.FeatureVersion))
            {
                return null;
            }
            // Only these two items are checked; the six channel items are indexed directly further
            // down, so each must also be present or the lookup throws.
            if (!data.ItemData.ContainsKey(FeatureSet.CloMultiChannel.Enabled)
                || !data.ItemData.ContainsKey(FeatureSet.CloMultiChannel.NumberOfActiveChannels))
            {
                string errorCaption = string.Format(
                    FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(errorCaption, null);
                return null;
            }

            // Loading works on a clone, so the live model is untouched when loading fails or
            // throws; callers receive either null or this clone.
            CloMultiChannelViewModelData clone = (CloMultiChannelViewModelData)viewModelData.Clone();
            FeatureItemData featureItem;
            // When enabled-loading is not allowed, the clone keeps the current model's enabled
            // value.
            if (allowLoadingEnabled)
            {
                featureItem = data.ItemData[FeatureSet.CloMultiChannel.Enabled];
                clone.FeatureEnabled =
                    (bool)
                        featureItem.FeatureData.Rows[0][
                            FeatureSet.CloMultiChannel.Enabled];
            }
            featureItem = data.ItemData[FeatureSet.CloMultiChannel.NumberOfActiveChannels];
            // Assumes the table has at least one row holding an int under the same column name
            // that GetFeatureData writes.
            clone.NumberOfActiveChannels.Value =
                (int)
                    featureItem.FeatureData.Rows[0][
                        FeatureSet.CloMultiChannel.NumberOfActiveChannels];
            if (clone.StepValue == 0)
            {
                throw new InvalidOperationException(ViewModelStrings.ViewModelData_Error_StepValueCannotBeZero);
            }
            // The schedules are rebuilt with StepValue and limits from the current model, not from
            // the clone.
            ConvertDataTableToSchedule(data.ItemData[FeatureSet.CloMultiChannel.ChannelOneSettings].FeatureData, clone.ChannelOneSchedule);
            ConvertDataTableToSchedule(data.ItemData[FeatureSet.CloMultiChannel.ChannelTwoSettings].FeatureData, clone.ChannelTwoSchedule);
            ConvertDataTableToSchedule(data.ItemData[FeatureSet.CloMultiChannel.ChannelThreeSettings].FeatureData, clone.ChannelThreeSchedule);
            ConvertDataTableToSchedule(
                data.ItemData[FeatureSet.CloMultiChannel.ChannelFourSettings].FeatureData,
                clone.ChannelFourSchedule);
            ConvertDataTableToSchedule(data.ItemData[FeatureSet.CloMultiChannel.ChannelFiveSettings].FeatureData, clone.ChannelFiveSchedule);
            ConvertDataTableToSchedule(data.ItemData[FeatureSet.CloMultiChannel.ChannelSixSettings].FeatureData, clone.ChannelSixSchedule);
            // Validation runs after every value is set so the clone's validity reflects the loaded
            // combination as a whole.
            clone.Validate();
            return clone;
        }

        /// <see cref="FeatureGenerics.DataHandler.IDataHandler.ReadConfiguration"/>
        public override void ReadConfiguration()
        {
            ExecuteReadWriteFunction(() =>
            {
                var script = (CloMultiChannelScript)Script;
                // The maximum channel count is passed to the script; the results come back under
                // the Values name and are unpacked in HandleFeatureDataReceived.
                script.QueueReadValues(ReadNode, TemporaryViewModelData.MaxNumberOfChannels);
            }, FeatureSet.CloMultiChannel.Values);
        }

        /// <see cref="FeatureGenerics.DataHandler.IDataHandler.ReadEnabled"/>
        public override void ReadEnabled()
        {
            ExecuteReadWriteFunction(() =>
            {
                var script = (CloMultiChannelScript)Script;
                script.QueueReadEnabled(ReadNode);
            }, FeatureSet.CloMultiChannel.Enabled);
        }

        /// <see cref="FeatureGenerics.DataHandler.IDataHandler.WriteConfiguration"/>
        public override void WriteConfiguration()
        {
            // The six scene lists are built before the script call, in channel order one to six,
            // with each working-hours value already divided by StepValue.
            var listOfScenes = new List<List<CloScene>>
            {
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelOneSchedule),
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelTwoSchedule),
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelThreeSchedule),
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelFourSchedule),
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelFiveSchedule),
                ConvertContainerParameterToList(TemporaryViewModelData.ChannelSixSchedule)
            };
            ExecuteReadWriteFunction(() =>
            {
                var script = (CloMultiChannelScript)Script;
                // The active channel count comes from the model while the schedules and the
                // channel maximum come from the temporary data.
                script.QueueWriteValues(viewModelData.NumberOfActiveChannels.Value, listOfScenes,
                    TemporaryViewModelData.MaxNumberOfChannels, WriteNode);
            }, FeatureSet.CloMultiChannel.Values);
        }

        /// <see cref="FeatureGenerics.DataHandler.IDataHandler.WriteEnabled"/>
        public override void WriteEnabled()
        {
            ExecuteReadWriteFunction(() =>
            {
                var script = (CloMultiChannelScript)Script;
                script.QueueWriteEnabled(viewModelData.FeatureEnabled, WriteNode);
            }, FeatureSet.CloMultiChannel.Enabled);
        }

        /// <summary>
        /// This method is called when the script receives data from a device.
        /// </summary>
        /// <param name="featureName">Feature name of received data.</param>
        /// <remarks>Sets the data of a feature after it was retrieved from a device.</remarks>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Two independent checks: a name matching neither Enabled nor Values is ignored, and
            // each branch refreshes only its own part of the temporary model.
            if (featureName == FeatureSet.CloMultiChannel.Enabled)
            {
                DataTable resultData = Script.GetData(featureName);
                TemporaryViewModelData.FeatureEnabled = (bool)resultData.Rows[0][FeatureSet.CloMultiChannel.Enabled];
            }
            if (featureName == FeatureSet.CloMultiChannel.Values)
            {
                // A Values read brings back several tables; the count table must hold a row with
                // an int value before the six channel tables are converted.
                TemporaryViewModelData.NumberOfActiveChannels.Value =
                    (int)
                        Script.GetData(FeatureSet.CloMultiChannel.NumberOfActiveChannels)
                            .Rows[0][FeatureSet.CloMultiChannel.NumberOfActiveChannels];
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelOneSettings), TemporaryViewModelData.ChannelOneSchedule);
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelTwoSettings), TemporaryViewModelData.ChannelTwoSchedule);
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelThreeSettings), TemporaryViewModelData.ChannelThreeSchedule);
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelFourSettings), TemporaryViewModelData.ChannelFourSchedule);
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelFiveSettings), TemporaryViewModelData.ChannelFiveSchedule);
                ConvertDataTableToSchedule(Script.GetData(FeatureSet.CloMultiChannel.ChannelSixSettings), TemporaryViewModelData.ChannelSixSchedule);
            }
        }

        #endregion

        #region helper methods

        private List<CloScene> ConvertContainerParameterToList(ContainerParameter<CLOScene> containerParameter)
        {
            // Keeps the order of the container's scenes, and the division in ConvertClotoCloScene
            // means a zero StepValue throws here.
            return containerParameter.Parameters.Select(ConvertClotoCloScene).ToList();
        }

        /// <summary>
        /// Convert a ContainerParameter of CLOScene to a DataTable.
        /// </summary>
        /// <param name="channel">ContainerParameter to convert</param>
        /// <returns>DataTable with feature data</returns>
        private DataTable ConvertContainerParameterToTable(ContainerParameter<CLOScene> channel)
        {
            var model = (CloMultiChannelViewModel)Model;
            DataTable data = new DataTable();
            data.Columns.Add(
                FeatureSet.CloMultiChannel.WorkingHours,
                typeof(byte));
            data.Columns.Add(FeatureSet.CloMultiChannel.DimLevel, typeof(byte));
            foreach (CLOScene scene in channel.Parameters)
            {
                DataRow newRow =
                    data.NewRow();
                // Stores the quotient, truncated by integer division: with StepValue 1000, 20000
                // hours becomes 20 and 1500 becomes 1. The byte column holds only 0 to 255, so
                // larger quotients cannot be stored.
                newRow[FeatureSet.CloMultiChannel.WorkingHours] = scene.WorkingHours.Value / model.StepValue;
                newRow[FeatureSet.CloMultiChannel.DimLevel] = scene.DimLevel.Value;
                data.Rows.Add(newRow);
            }

            return data;
        }

        /// <summary>
        /// Method for converting a DataTable to a schedule of CLOScenes.
        /// </summary>
        /// <param name="table">DataTable to convert</param>
        /// <param name="channel">ContainerParameter to save the values</param>
        private void ConvertDataTableToSchedule(DataTable table,
            ContainerParameter<CLOScene> channel)
        {
            // An empty table leaves the existing schedule as it is instead of clearing it; any row
            // at all replaces the whole list.
            int max = table.Rows.Count;
            if (max > 0)
            {
                channel.Parameters.Clear();
            }
            foreach (DataRow dataRow in table.Rows)
            {
                // Reverses the save-side division: a stored 20 with StepValue 1000 becomes 20000,
                // while a value truncated on save, such as 1500 saved as 1, returns as 1000.
                int workingHours = (byte)dataRow[FeatureSet.CloMultiChannel.WorkingHours] * viewModelData.StepValue;
                int dimLevelValue = (byte)dataRow[FeatureSet.CloMultiChannel.DimLevel];
                CLOScene tempCLOScene = new CLOScene(
                    viewModelData.StepValue, viewModelData.MaxBurningHours,
                    viewModelData.MaxDimLevel);
                // The ranges are set on the new scene before its values are assigned, so each
                // value is applied against bounds of 0 to MaxBurningHours and 0 to MaxDimLevel.
                tempCLOScene.WorkingHours.Max = viewModelData.MaxBurningHours;
                tempCLOScene.WorkingHours.Min = 0;
                tempCLOScene.DimLevel.Max = viewModelData.MaxDimLevel;
                tempCLOScene.DimLevel.Min = 0;
                tempCLOScene.WorkingHours.Value = workingHours;
                tempCLOScene.DimLevel.Value = dimLevelValue;
                channel.Parameters.Add(tempCLOScene);
            }
        }

        /// <summary>
        /// Returns true only when the converter accepts the target version, the pair is not a
        /// version 1 to 2 or 2 to 1 change, and conversion runs without an exception; every false
        /// path reports its own error first.
        /// </summary>
        private bool ConvertData(FeatureData data, int targetVersion)
        {
            IFeatureConversion converter = new FeatureVersionConverter();
            if (converter.ConversionPossible(data, targetVersion))
            {
                var errors = new List<string>();
                try
                {
                    // Even when the converter says conversion is possible, data moving between
                    // versions 1 and 2 in either direction is rejected as invalid feature data.
                    if ((data.FeatureVersion == 2 && targetVersion == 1)
                        || (data.FeatureVersion == 1 && targetVersion == 2))
                    {
                        InvokeErrorMessage(string.Format(FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);
                        return false;
                    }
                    converter.ConvertData(data, targetVersion, errors);
                }
                catch (Exception)
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
                    return false;
                }
                return true;
            }
            else
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);
            }
            return false;
        }
        #endregion

        private CloScene ConvertClotoCloScene(CLOScene scene)
        {
            // Same StepValue division as the table conversion, producing the CloScene form that
            // the script's write call takes.
            CloScene result = new CloScene(scene.WorkingHours.Value / viewModelData.StepValue, scene.DimLevel.Value);
            return result;
        }
    }
}
