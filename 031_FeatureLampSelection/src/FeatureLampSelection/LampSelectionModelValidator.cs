/*
 * Checks a lamp selection view model in place. The two internal entry points throw
 * ArgumentException for a null model or one of another type, then pass the cast model to the
 * private overload. That overload reports its results only through the model's status fields: it
 * flags an empty lamp list, sets the index maximum and marks the selected index valid or in error.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureLampSelection
{
    /// <summary>
    /// Provides validation helpers for the lamp selection feature view model.
    /// </summary>
    public static class LampSelectionModelValidator
    {
        internal static void ValidateViewModel(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            // The as cast gives null for any other FeatureViewModel subtype, and the next check
            // turns that into an exception naming this feature.
            var concreteViewModel = viewModel as LampSelectionViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                          LampSelectionFeatureStrings.LampSelectionFeatureName));
            }

            ValidateViewModel(concreteViewModel);
        }

        /// <summary>
        /// Runs the same checks in the same order as ValidateViewModel above.
        /// </summary>
        internal static void ValidateViewModelAlternate(FeatureViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }

            var concreteViewModel = viewModel as LampSelectionViewModelData;
            if (concreteViewModel == null)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                                                          LampSelectionFeatureStrings.LampSelectionFeatureName));
            }

            ValidateViewModel(concreteViewModel);
        }

        private static void ValidateViewModel(LampSelectionViewModelData concreteViewModel)
        {
            int count = concreteViewModel.SelectableLamps.Parameters.Count;
            // An empty list marks the lamps parameter as an error but does not stop validation, so
            // the index checks below still run.
            if (count < 1)
            {
                concreteViewModel.SelectableLamps.Status = ParameterStatus.Error;
                concreteViewModel.SelectableLamps.StatusMessage = LampSelectionFeatureStrings.ValidationNoLampsAvailable;
            }

            // Max is the last valid index: 2 for three lamps, or -1 when the list is empty.
            concreteViewModel.SelectedLampIndex.Max = concreteViewModel.SelectableLamps.Parameters.Count - 1;

            // -1 means nothing is selected. The index is reset to 0 and flagged, and the early
            // return keeps the Valid status below from replacing the error.
            if (concreteViewModel.SelectedLampIndex.Value == -1)
            {
                concreteViewModel.SelectedLampIndex.Value = 0;
                concreteViewModel.SelectedLampIndex.Status = ParameterStatus.Error;
                concreteViewModel.SelectedLampIndex.StatusMessage =
                    LampSelectionFeatureStrings.ValidationNoLampSelected;
                return;
            }

            concreteViewModel.SelectedLampIndex.Status = ParameterStatus.Valid;
        }
    }
}
