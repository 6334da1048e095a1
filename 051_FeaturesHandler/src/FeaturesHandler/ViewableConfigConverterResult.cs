/*
 * Holds the outcome of converting one feature's configuration: its id, a success flag, and either
 * view models or an error message. Every constructor chains to the two-argument one, so
 * FeatureViewModels starts as a fresh, non-null list.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeaturesHandler
{
    public class ViewableConfigConverterResult
    {
        public ViewableConfigConverterResult(string featureId, bool succeeded, List<FeatureViewModel> viewModels) : this(featureId, succeeded)
        {
            // Copies the caller's items into this result's own list, and throws if viewModels is
            // null.
            this.FeatureViewModels.AddRange(viewModels);
        }

        public ViewableConfigConverterResult(string featureId, bool succeeded, string errorMessage) : this(featureId, succeeded)
        {
            // In this case FeatureViewModels stays empty.
            this.ErrorMessage = errorMessage;
        }

        internal ViewableConfigConverterResult(string featureId, bool succeeded)
        {
            this.FeatureId = featureId;
            this.Succeeded = succeeded;
            this.FeatureViewModels = new List<FeatureViewModel>();
        }

        internal ViewableConfigConverterResult(string featureId, bool succeeded, FeatureViewModel viewModel) : this(featureId, succeeded)
        {
            // A single view model gives a one-element list.
            this.FeatureViewModels.Add(viewModel);
        }

        public bool Succeeded { get; internal set; }
        public string ErrorMessage { get; internal set; }
        public string FeatureId { get; internal set; }
        public List<FeatureViewModel> FeatureViewModels { get; internal set; }
    }
}
