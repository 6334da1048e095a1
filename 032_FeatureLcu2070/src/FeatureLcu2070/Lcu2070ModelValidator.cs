using System;
using FeatureGenerics.ViewModel;
using FeatureGenerics;

namespace FeatureLcu2070
{
    /// <summary>
    /// Static class to validate and correct the feature view model
    /// </summary>
    public static class Lcu2070ModelValidator
    {
        #region Private Constants
        /// <summary>
        /// Value assigned to any group whose setting is not a key of the defaults table.
        /// </summary>
        private const byte ALL_GROUPS_VALUE = 0;
        #endregion
        #region Internal Methods
        /// <summary>
        /// Method to validate and correct the feature view model
        /// </summary>
        /// <param name="viewModel">View model to validate and correct</param>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            // Any other model type, including null, throws ArgumentException.
            var targetViewModel = viewModel as Lcu2070ViewModelData;
            if (targetViewModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Lcu2070ViewModelData.GetViewModelClassName()));
            }
            // Each group is checked independently, and values are corrected in place, so the
            // caller's model is modified.
            var groupSettings = Lcu2070ViewModelDefaults.GroupSettings;

            if (!groupSettings.ContainsKey(targetViewModel.RedGroupSettings.Value))
            {
                targetViewModel.RedGroupSettings.Value = ALL_GROUPS_VALUE;
            }
            if (!groupSettings.ContainsKey(targetViewModel.PurpleGroupSettings.Value))
            {
                targetViewModel.PurpleGroupSettings.Value = ALL_GROUPS_VALUE;
            }
            if (!groupSettings.ContainsKey(targetViewModel.GreenGroupSettings.Value))
            {
                targetViewModel.GreenGroupSettings.Value = ALL_GROUPS_VALUE;
            }
            if (!groupSettings.ContainsKey(targetViewModel.YellowGroupSettings.Value))
            {
                targetViewModel.YellowGroupSettings.Value = ALL_GROUPS_VALUE;
            }
            
        }

        /// <summary>
        /// Method to validate the feature view model
        /// </summary>
        /// <param name="viewModel">View model to validate</param>
        internal static void Validate(FeatureViewModel viewModel)
        {
            // Behaves exactly like ValidateModel. Validation here always corrects values rather
            // than only reporting them.
            ValidateModel(viewModel);
        }
        #endregion
    }
}
