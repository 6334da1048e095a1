using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// This class is responsible for generating the .his files
    /// based on the given collection of <see cref="IFeatureInfo"/>s.
    /// </summary>
    public static class FeatureFileGenerator
    {
        /// <summary>
        /// Builds the data of a feature file of the device from its selected features that can be
        /// saved to a file. A feature whose view model holds invalid values is left out and
        /// reported with its error details; the file then counts as not generated.
        /// </summary>
        public static FeatureFileGeneratorResult GenerateFeatureFile(DeviceLayerInterface.IDevice device, IEnumerable<IFeatureInfo> featureInfos)
        {
            var result = new FeatureFileGeneratorResult();
            var saveData = new SaveData();
            saveData.DeviceInfo.DeviceName = device.DisplayName;
            saveData.DeviceInfo.DeviceVersion = device.Version;
            saveData.DeviceInfo.DeviceTwelveNc = device.TwelveNC;

            foreach (var featureInfo in featureInfos.Where(f => f.Selected && f.FileHandler != null))
            {
                var errorDetails = GetErrorDetails(featureInfo.ViewModel);
                if (errorDetails.Item1)
                {
                    result.ResultPerFeature.Add(new FeatureGeneratorResultPerFeature(featureInfo.FeatureSettings.FeatureId, false, errorDetails.Item2));
                    continue;
                }

                saveData.Features.Add(featureInfo.FileHandler.GetFeatureData(featureInfo.ScriptHandler != null && featureInfo.ScriptHandler.PrivilegesAllowSaving()));
                result.ResultPerFeature.Add(new FeatureGeneratorResultPerFeature(featureInfo.FeatureSettings.FeatureId, true));
            }

            result.FeatureFileData = saveData;
            result.Succeeded = result.ResultPerFeature.All(r => r.Succeeded);
            return result;
        }

        /// <summary>
        /// Validates the view model first so that each parameter's IsValid and StatusMessage
        /// reflect its current values before they are read. Returns true as the first item when any
        /// parameter is invalid, with the status messages of all invalid parameters appended in
        /// order and no separator.
        /// </summary>
        private static Tuple<bool, string> GetErrorDetails(FeatureViewModel vm)
        {
            vm.Validate();

            var errorDetails = new StringBuilder();

            foreach (var entry in vm.Parameters)
            {
                if (!entry.Value.IsValid)
                {
                    errorDetails.Append(entry.Value.StatusMessage);
                }
            }

            // The flag is true when any parameter is invalid. With no parameters, All returns
            // true, so the result is (false, empty string).
            return new Tuple<bool, string>(!(
                vm.Parameters.All(r => r.Value.IsValid)), errorDetails.ToString());
        }
    }
}
