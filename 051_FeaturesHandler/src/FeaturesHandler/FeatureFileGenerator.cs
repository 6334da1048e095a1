using System;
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
