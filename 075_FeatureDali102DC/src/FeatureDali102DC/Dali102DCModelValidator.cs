/*
 * Checks and repairs the settings of a feature view model that must be a Dali102DCViewModelData,
 * across two parallel sets of fields: the plain ones and the ones suffixed _2. ValidateModel only
 * marks out-of-range fields with Error status and a localized message. NormalizeModel rewrites the
 * same out-of-range values to allowed ones. Both throw on any other model type and do nothing
 * unless the model's IsValid is true.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

namespace FeatureDali102DC
{
    public static class Dali102DCModelValidator
    {
        /// <summary>
        /// Only ever sets Error on a field. It never clears an earlier Error, so fields that are
        /// now in range keep whatever status they already had.
        /// </summary>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            // The as-cast gives null for a null argument as well as for a different view model
            // type, so both cases throw the ArgumentException below.
            var model = viewModel as Dali102DCViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali102DCViewModelData)));
            }

            // When IsValid is false, no field is checked or flagged.
            if (model.IsValid)
            {
                // Short Address - Single
                if (model.ShortAddress.Value > 63 && model.ShortAddress.Value != 64)
                {
                    // The condition flags only values of 65 and above, since 64 passes explicitly.
                    // For example, 70 is flagged, while 63 and 64 are accepted.
                    model.ShortAddress.Status = ParameterStatus.Error;
                    model.ShortAddress.StatusMessage = Strings.LocalizedText7;
                }
                // Flags only values 1 and 2. For example, 0 and 3 pass and 2 is flagged.
                if (model.OperatingMode.Value != 0 && model.OperatingMode.Value < 3)
                {
                    model.OperatingMode.Status = ParameterStatus.Error;
                    model.OperatingMode.StatusMessage = Strings.LocalizedText6;
                    
                }
                // Both fields get an error so the conflict shows on each side, each with its own
                // message.
                if (model.MinLevel.Value > model.MaxLevel.Value)
                {
                    model.MinLevel.Status = ParameterStatus.Error;
                    model.MaxLevel.Status = ParameterStatus.Error;
                    model.MinLevel.StatusMessage = Strings.LocalizedText11;
                    model.MaxLevel.StatusMessage = Strings.LocalizedText9;

                }

                // Short address - Multi
                if (model.ShortAddress_2.Value > 63 && model.ShortAddress_2.Value != 64)
                {
                    model.ShortAddress_2.Status = ParameterStatus.Error;
                    model.ShortAddress_2.StatusMessage = Strings.LocalizedText7;
                }
                // This repeats the address check with the same rules for the _2 field.
                if (model.OperatingMode_2.Value != 0 && model.OperatingMode_2.Value < 3)
                {
                    model.OperatingMode_2.Status = ParameterStatus.Error;
                    model.OperatingMode_2.StatusMessage = Strings.LocalizedText6;
                }
                if (model.MinLevel_2.Value > model.MaxLevel_2.Value)
                {
                    model.MinLevel_2.Status = ParameterStatus.Error;
                    model.MinLevel_2.StatusMessage = Strings.LocalizedText11;
                    model.MaxLevel_2.Status = ParameterStatus.Error;
                    model.MaxLevel_2.StatusMessage = Strings.LocalizedText9;
                }
            }
        }

        /// <summary>
        /// Each repair below matches one check in ValidateModel, so a field this method repairs
        /// would no longer fail that check.
        /// </summary>
        internal static void NormalizeModel(FeatureViewModel viewModel)
        {
            var model = viewModel as Dali102DCViewModelData;

            if (model == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(Dali102DCViewModelData)));
            }

            // When IsValid is false, the model is left untouched.
            if (model.IsValid)
            {
                // Short Address - Single
                if (model.ShortAddress.Value > 63 && model.ShortAddress.Value != 64)
                {
                    // An address of 65 or more is reduced to 63, not 64, and its status is reset
                    // to OK.
                    model.ShortAddress.Value = 63;
                    model.ShortAddress.Status = ParameterStatus.OK;
                    model.ShortAddress.StatusMessage = string.Empty;
                }
                if (model.OperatingMode.Value != 0 && model.OperatingMode.Value < 3)
                {
                    // Mode 1 or 2 is raised to 3. For example, 2 becomes 3 with OK status.
                    model.OperatingMode.Value = 3;
                    model.OperatingMode.Status = ParameterStatus.OK;
                    model.OperatingMode.StatusMessage = string.Empty;
                }
                if (model.MinLevel.Value > model.MaxLevel.Value)
                {
                    // MaxLevel is raised to equal MinLevel, then Clip is called on it. The status
                    // of both level fields is not changed here.
                    model.MaxLevel.Value = model.MinLevel.Value;
                    model.MaxLevel.Clip();

                }
                // Right after MaxLevel is set equal to MinLevel, this can only be true if Clip
                // lowered MaxLevel. In that case MinLevel is brought down to match and clipped
                // too.
                if (model.MaxLevel.Value < model.MinLevel.Value)
                {
                    model.MinLevel.Value = model.MaxLevel.Value;
                    model.MinLevel.Clip();
                }

                // Short address - Multi
                if (model.ShortAddress_2.Value > 63 && model.ShortAddress_2.Value != 64)
                {
                    // The _2 fields are repaired with the same values and in the same order as the
                    // fields above.
                    model.ShortAddress_2.Value = 63;
                    model.ShortAddress_2.Status = ParameterStatus.OK;
                    model.ShortAddress_2.StatusMessage = string.Empty;
                }
                if (model.OperatingMode_2.Value != 0 && model.OperatingMode_2.Value < 3)
                {
                    model.OperatingMode_2.Value = 3;
                    model.OperatingMode_2.Status = ParameterStatus.OK;
                    model.OperatingMode_2.StatusMessage = string.Empty;
                }
                if (model.MinLevel_2.Value > model.MaxLevel_2.Value)
                {
                    model.MaxLevel_2.Value = model.MinLevel_2.Value;
                    model.MaxLevel_2.Clip();
                }
                // As above, this only fires if the Clip call on MaxLevel_2 left it below
                // MinLevel_2.
                if (model.MaxLevel_2.Value < model.MinLevel_2.Value)
                {
                    model.MinLevel_2.Value = model.MaxLevel_2.Value;
                    model.MinLevel_2.Clip();
                }
            }
        }
    }
}
