using System;
using System.Data;
using System.Linq;
using FeatureComBox;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureComBox
{
    public static class ComBoxModelValidator
    {
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            var model = viewModel as ComBoxViewModelData;

            // A view model of any other type is a caller error, so this throws instead of
            // reporting through the field status.
            if (model is null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(ComBoxViewModelData)));

            }

            // The switching check runs only when the model otherwise reports itself valid; an invalid
            // model is left untouched and no status is reset to cleared.
            if (model.IsValid)
            {

               
                // Only the switching option gets a specific error here: a value with no key in
                // SwitchingOptions is flagged on the field itself, so the view can show which
                // parameter failed rather than just an invalid model.
                if (!ComBoxViewModelDefaults.SwitchingOptions.ContainsKey(model.Switching.Value))
                {

                    model.Switching.Status = ParameterStatus.Error;
                    model.Switching.StatusMessage = Strings.UnmappedResourceText1;

                }
            }
        }

        /// <summary>
        /// Entry point kept separate from ValidateModel; it adds no checks of its own and forwards
        /// the same view model.
        /// </summary>
        internal static void Validate(FeatureViewModel viewModel)
        {
            ValidateModel(viewModel);
        }
    }
}

#region ComBoxDataHandler

/// <summary>
/// Handler class for the Communication feature to handle data and provide validation functions and error message
/// handling.
/// </summary>
internal class ComBoxDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <inheritdoc />
    public ComBoxDataHandler(ComBoxViewModel viewModel) : base(viewModel, FeatureSet.ComBox)
    {
    }

    /// <summary>
    /// Gets the <see cref="ComBoxViewModelData" /> object using the getter of <see cref="DataHandlerBase.Model" />
    /// property and this object stores information related to this feature for the viewmodel.
    /// </summary>
    private ComBoxViewModelData ViewModel
    {
        get { return (ComBoxViewModelData)Model; }
    }

    /// <summary>
    /// Gets the <see cref="ComBoxViewModelData" /> object using the getter of
    /// <see cref="DataHandlerBase.TempModel" /> property and this object stores information related to this feature
    /// for the viewmodel.
    /// </summary>
    private ComBoxViewModelData TempViewModel
    {
        get { return (ComBoxViewModelData)TempModel; }
    }

    /// <summary>
    /// Sets the viewmodel data using data from the <see cref="FeatureData" /> objects and returns the updated data
    /// also if required
    /// </summary>
    /// <param name="data">The data to be used for setting the viewmodel data.</param>
    /// <param name="allowLoadingEnabled">Loading will be enabled in New Mode only if this parameter is True.</param>
    /// <param name="allowLoadingConfiguration">The values are taken from the data only if this parameter is True.</param>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All ten items must be present before any is read, so a partial configuration is rejected
        // as a whole with an error message and null instead of a KeyNotFoundException halfway
        // through.
        if (!IsFeatureDataExistsInListSpecified(data))
        {
            var errorMsg = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
            FeatureId);
            InvokeErrorMessage(errorMsg);
            return null;
        }

        // Values are loaded into a clone so the live model stays unchanged if a cast below throws;
        // the caller receives the clone and decides whether to apply it.
        var tempModel = (ComBoxViewModelData)ViewModel.Clone();
        // When loading the configuration is not allowed, the clone keeps the current values but is
        // still validated and returned.
        if (allowLoadingConfiguration)
        {
            // Each item is read from the first row of its table under a column named like the
            // item; an empty table throws, and a stored value that is not a boxed int fails the
            // cast.
            tempModel.DimmingInterface.Value =
            (int)data.ItemData[FeatureSet.ComBox.DimmingInterface].FeatureData.Rows[0][
            FeatureSet.ComBox.DimmingInterface];
            tempModel.NumberOfLamps.Value =
            (int)data.ItemData[FeatureSet.ComBox.NumberOfLamps].FeatureData.Rows[0][FeatureSet.ComBox.NumberOfLamps];
            tempModel.LampLifeTime.Value =
            (int)data.ItemData[FeatureSet.ComBox.LampLifeTime].FeatureData.Rows[0][FeatureSet.ComBox.LampLifeTime];
            tempModel.NumberOfDrivers.Value =
            (int)data.ItemData[FeatureSet.ComBox.NumberOfDrivers].FeatureData.Rows[0][
            FeatureSet.ComBox.NumberOfDrivers];
            tempModel.IntelligentLuminaire.Value =
            (int)data.ItemData[FeatureSet.ComBox.IntelligentLuminaire].FeatureData.Rows[0][
            FeatureSet.ComBox.IntelligentLuminaire];
            tempModel.LampTechnology.Value =
            (int)data.ItemData[FeatureSet.ComBox.LampTechnology].FeatureData.Rows[0][FeatureSet.ComBox.LampTechnology];
            tempModel.LuxLumGain.Value =
            (int)data.ItemData[FeatureSet.ComBox.LuxLumGain].FeatureData.Rows[0][FeatureSet.ComBox.LuxLumGain];
            tempModel.PhotocellOffLevel.Value =
            (int)data.ItemData[FeatureSet.ComBox.PhotocellOffLevel].FeatureData.Rows[0][
            FeatureSet.ComBox.PhotocellOffLevel];
            tempModel.PhotocellOnLevel.Value =
            (int)data.ItemData[FeatureSet.ComBox.PhotocellOnLevel].FeatureData.Rows[0][
            FeatureSet.ComBox.PhotocellOnLevel];
            tempModel.Switching.Value = (int)data.ItemData[FeatureSet.ComBox.Switching].FeatureData.Rows[0][
            FeatureSet.ComBox.Switching];
        }

        // Validation runs on the clone so status and messages reflect the loaded values before
        // they are shown.
        tempModel.Validate();
        return tempModel;
    }

    /// <summary>
    /// Get <see cref="FeatureData" /> object for using the viewmodel data of the feature.
    /// </summary>
    /// <param name="allowSaving">Saving data wont be allowed if this parameter is False.</param>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        var returndata = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData with the id and version but no items, so
        // callers always get a non-null object; the error message is the only sign that nothing
        // was saved.
        if (!ViewModel.IsValid)
        {
            var errorMessage = ComBoxStrings.InValueDataIsNotValid;
            InvokeErrorMessage(errorMessage);
            return returndata;
        }

        // With saving disallowed the same empty FeatureData is returned, but without an error
        // message.
        if (!allowSaving)
        {
            return returndata;
        }


        {
            // Every item is written as a one-row, one-column int table named after the item, which
            // is the shape SetFeatureData reads back with Rows[0][name]; changing the table or
            // column name breaks loading.
            var dataDimmingInterface = new DataTable(FeatureSet.ComBox.DimmingInterface);
            dataDimmingInterface.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(int));
            dataDimmingInterface.Rows.Add(ViewModel.DimmingInterface.Value);
            var itemDataDimmingInterface = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.DimmingInterface,
                FeatureData = dataDimmingInterface
            };
            // ItemData.Add throws on a duplicate key, so each item name may appear only once in
            // this method.
            returndata.ItemData.Add(itemDataDimmingInterface.ItemName, itemDataDimmingInterface);

            var dataIntelligentLuminaire = new DataTable(FeatureSet.ComBox.IntelligentLuminaire);
            dataIntelligentLuminaire.Columns.Add(FeatureSet.ComBox.IntelligentLuminaire, typeof(int));
            dataIntelligentLuminaire.Rows.Add(ViewModel.IntelligentLuminaire.Value);
            var itemDataIntelligentLuminaire = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.IntelligentLuminaire,
                FeatureData = dataIntelligentLuminaire
            };
            returndata.ItemData.Add(itemDataIntelligentLuminaire.ItemName, itemDataIntelligentLuminaire);

            var dataLampLifetime = new DataTable(FeatureSet.ComBox.LampLifeTime);
            dataLampLifetime.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(int));
            dataLampLifetime.Rows.Add(ViewModel.LampLifeTime.Value);
            var itemDataLampLifeTime = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.LampLifeTime,
                FeatureData = dataLampLifetime
            };
            returndata.ItemData.Add(itemDataLampLifeTime.ItemName, itemDataLampLifeTime);

            var dataLampTechnology = new DataTable(FeatureSet.ComBox.LampTechnology);
            dataLampTechnology.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(int));
            dataLampTechnology.Rows.Add(ViewModel.LampTechnology.Value);
            var itemDataLampTechnology = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.LampTechnology,
                FeatureData = dataLampTechnology
            };
            returndata.ItemData.Add(itemDataLampTechnology.ItemName, itemDataLampTechnology);

            var dataLuxLumGain = new DataTable(FeatureSet.ComBox.LuxLumGain);
            dataLuxLumGain.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(int));
            dataLuxLumGain.Rows.Add(ViewModel.LuxLumGain.Value);
            var itemDataLuxLumGain = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.LuxLumGain,
                FeatureData = dataLuxLumGain
            };
            returndata.ItemData.Add(itemDataLuxLumGain.ItemName, itemDataLuxLumGain);

            var dataNumberOfDrivers = new DataTable(FeatureSet.ComBox.NumberOfDrivers);
            dataNumberOfDrivers.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(int));
            dataNumberOfDrivers.Rows.Add(ViewModel.NumberOfDrivers.Value);
            var itemDataNumberOfDrivers = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.NumberOfDrivers,
                FeatureData = dataNumberOfDrivers
            };
            returndata.ItemData.Add(itemDataNumberOfDrivers.ItemName, itemDataNumberOfDrivers);

            var dataNumberOfLamps = new DataTable(FeatureSet.ComBox.NumberOfLamps);
            dataNumberOfLamps.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(int));
            dataNumberOfLamps.Rows.Add(ViewModel.NumberOfLamps.Value);
            var itemDataNumberOfLamps = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.NumberOfLamps,
                FeatureData = dataNumberOfLamps
            };
            returndata.ItemData.Add(itemDataNumberOfLamps.ItemName, itemDataNumberOfLamps);

            var dataPhotocellOffLevel = new DataTable(FeatureSet.ComBox.PhotocellOffLevel);
            dataPhotocellOffLevel.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(int));
            dataPhotocellOffLevel.Rows.Add(ViewModel.PhotocellOffLevel.Value);
            var itemDataPhotocellOffLevel = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.PhotocellOffLevel,
                FeatureData = dataPhotocellOffLevel
            };
            returndata.ItemData.Add(itemDataPhotocellOffLevel.ItemName, itemDataPhotocellOffLevel);

            var dataPhotocellOnLevel = new DataTable(FeatureSet.ComBox.PhotocellOnLevel);
            dataPhotocellOnLevel.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(int));
            dataPhotocellOnLevel.Rows.Add(ViewModel.PhotocellOnLevel.Value);
            var itemDataPhotocellOnLevel = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.PhotocellOnLevel,
                FeatureData = dataPhotocellOnLevel
            };
            returndata.ItemData.Add(itemDataPhotocellOnLevel.ItemName, itemDataPhotocellOnLevel);

            var dataSwitching = new DataTable(FeatureSet.ComBox.Switching);
            dataSwitching.Columns.Add(FeatureSet.ComBox.Switching, typeof(int));
            dataSwitching.Rows.Add(ViewModel.Switching.Value);
            var itemDataSwitching = new FeatureItemData
            {
                ItemName = FeatureSet.ComBox.Switching,
                FeatureData = dataSwitching
            };
            returndata.ItemData.Add(itemDataSwitching.ItemName, itemDataSwitching);
        }
        return returndata;
    }

    /// <summary>
    /// Checks whether data being provided to Save the configuration is valid or not and returns the same.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    /// <summary>
    /// Checks whether the <see cref="FeatureData" /> object has all the required data that is needed for the
    /// viewmodel to be created for the feature.
    /// </summary>
    /// <param name="data">The data to be used for setting the viewmodel data.</param>
    private static Boolean IsFeatureDataExistsInListSpecified(FeatureData data)
    {
        // This list must name the same items that SetFeatureData reads and GetFeatureData writes;
        // an item added to only one place is either never checked or rejected at load time.
        string[] specList =
        {
        FeatureSet.ComBox.DimmingInterface,
        FeatureSet.ComBox.IntelligentLuminaire,
        FeatureSet.ComBox.LampLifeTime,
        FeatureSet.ComBox.LampTechnology,
        FeatureSet.ComBox.LuxLumGain,
        FeatureSet.ComBox.NumberOfDrivers,
        FeatureSet.ComBox.NumberOfLamps,
        FeatureSet.ComBox.PhotocellOffLevel,
        FeatureSet.ComBox.PhotocellOnLevel,
        FeatureSet.ComBox.Switching
        };
        // All stops at the first missing key, so an empty ItemData returns false.
        return specList.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    ///Loads data from device connected to the application
    /// </summary>
    public override void ReadConfiguration()
    {
        // The read is wrapped by the base class helper together with the feature's value set; the
        // actual request is only queued here, and results arrive later through
        // HandleFeatureDataReceived.
        ExecuteReadWriteFunction(LoadConfigurationFromDevice, FeatureSet.ComBox.Values);
    }

    /// <summary>
    /// Queues the read node of the device for an update
    /// </summary>
    private void LoadConfigurationFromDevice()
    {
        ((ComBoxScript)Script).QueueNodeUpdate(ReadNode);
    }

    /// <summary>
    ///Writes data to device connected to the application
    /// </summary>
    public override void WriteConfiguration()
    {
        // The device receives the values by position, so this order must match what the script
        // expects for the write node; it follows the alphabetical item order used elsewhere, not
        // the order the device reply is read in.
        int[] values =
        {
        ViewModel.DimmingInterface.Value,
        ViewModel.IntelligentLuminaire.Value,
        ViewModel.LampLifeTime.Value,
        ViewModel.LampTechnology.Value,
        ViewModel.LuxLumGain.Value,
        ViewModel.NumberOfDrivers.Value,
        ViewModel.NumberOfLamps.Value,
        ViewModel.PhotocellOffLevel.Value,
        ViewModel.PhotocellOnLevel.Value,
        ViewModel.Switching.Value
    };

        // The array is built before the lambda, so the values sent are those current when
        // WriteConfiguration was called, even if the model changes before the queued update runs.
        ExecuteReadWriteFunction(() => { ((ComBoxScript)Script).QueueNodeValuesUpdate(values, WriteNode); }, FeatureSet.ComBox.Values);
    }

    /// <summary>
    /// Handles data received from device using scripts send to and receive from it
    /// </summary>
    /// <param name="featureName">String containing name of the feature.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Device data goes into the temporary model, not the live one, so a reply does not
        // overwrite what the user sees until it is applied elsewhere.
        var dataFromDevice = Script.GetData(featureName);
        // Only the first row of the returned table is used; an empty table or a non-int column
        // throws, and values assigned before the failure stay in the temporary model.
        TempViewModel.PhotocellOffLevel.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.PhotocellOffLevel];
        TempViewModel.PhotocellOnLevel.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.PhotocellOnLevel];
        TempViewModel.NumberOfLamps.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.NumberOfLamps];
        TempViewModel.LuxLumGain.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.LuxLumGain];
        TempViewModel.IntelligentLuminaire.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.IntelligentLuminaire];
        TempViewModel.DimmingInterface.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.DimmingInterface];
        TempViewModel.LampTechnology.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.LampTechnology];
        TempViewModel.NumberOfDrivers.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.NumberOfDrivers];
        TempViewModel.LampLifeTime.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.LampLifeTime];
        TempViewModel.Switching.Value = (int)dataFromDevice.Rows[0][FeatureSet.ComBox.Switching];
    }
}

#endregion ComBoxDataHandler
