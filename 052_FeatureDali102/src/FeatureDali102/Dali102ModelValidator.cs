/*
 * Checks and repairs a DALI 102 view model in two separate passes. ValidateModel only marks
 * out-of-range short address, operating mode and level values as incorrect with a message, while
 * ClampLevels rewrites those same values into range. Both methods accept the generic
 * FeatureViewModel and throw ArgumentException unless it is a Dali102ViewModelData. Both return
 * without changes when IsValid is false. The bounds come from DaliKeyMapper.mt, so the two methods
 * stay in step only while they pass the same arguments.
 */
namespace FeatureDali102
{
    using System;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;
    using Utility;

    public static class Dali102ModelValidator
    {
        /// <summary>
        /// Check specified data to ensure it meets this ViewModel's requirements
        /// and add errors where necessary.
        /// </summary>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            if (!(viewModel is Dali102ViewModelData model))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    "Dali102ViewModelData"));
            }

            if (!model.IsValid)
            {
                return;
            }

            // A short address above the mt(29) bound is flagged unless it is exactly mt(30), the
            // one value let through past that bound.
            if (model.ShortAddress.Value > DaliKeyMapper.mt(29) &&
                model.ShortAddress.Value != DaliKeyMapper.mt(30))
            {
                model.ShortAddress.Status = ParameterStatus.ParameterValueIncorrect;
                model.ShortAddress.StatusMessage = Strings.LocalizedText07;
            }

            // Zero is accepted as a special case; any other value below the mt(31) bound is
            // flagged.
            if (model.OperatingMode.Value < DaliKeyMapper.mt(31) &&
                model.OperatingMode.Value != 0)
            {
                model.OperatingMode.Status = ParameterStatus.ParameterValueIncorrect;
                model.OperatingMode.StatusMessage = Strings.LocalizedText06;
            }

            // Both levels are flagged, each with its own message; neither value is changed here.
            if (model.MinLevel.Value > model.MaxLevel.Value)
            {
                model.MinLevel.Status = ParameterStatus.ParameterValueIncorrect;
                model.MaxLevel.Status = ParameterStatus.ParameterValueIncorrect;
                model.MinLevel.StatusMessage = Strings.LocalizedText11;
                model.MaxLevel.StatusMessage = Strings.LocalizedText09;
            }
        }

        /// <summary>
        /// Check and update the specified data to ensure it meets this model's requirements.
        /// </summary>
        /// <remarks>
        /// No attempts should be made to validate fact that specified data is valid.
        /// This method should only fix/ensure such things as values are within expected range.
        /// </remarks>
        internal static void ClampLevels(FeatureViewModel viewModel)
        {
            if (!(viewModel is Dali102ViewModelData model))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    "Dali102ViewModelData"));
            }

            if (!model.IsValid)
            {
                return;
            }

            // An out-of-range address is pulled down to the mt(29) bound and marked Ok with its
            // message cleared, which also replaces any status ValidateModel set.
            if (model.ShortAddress.Value > DaliKeyMapper.mt(29) &&
                model.ShortAddress.Value != DaliKeyMapper.mt(30))
            {
                model.ShortAddress.Value = (Byte)DaliKeyMapper.mt(29);
                model.ShortAddress.Status = ParameterStatus.ParameterValueOk;
                model.ShortAddress.StatusMessage = String.Empty;
            }

            // A nonzero mode below the bound is raised to mt(31); zero is left as it is.
            if (model.OperatingMode.Value < DaliKeyMapper.mt(31) &&
                model.OperatingMode.Value != 0)
            {
                model.OperatingMode.Value = (Byte)DaliKeyMapper.mt(31);
                model.OperatingMode.Status = ParameterStatus.ParameterValueOk;
                model.OperatingMode.StatusMessage = string.Empty;
            }

            // MaxLevel is raised to MinLevel: min 200 and max 100 gives max 200, and Clip then
            // applies MaxLevel's own limits.
            if (model.MinLevel.Value > model.MaxLevel.Value)
            {
                model.MaxLevel.Value = model.MinLevel.Value;
                model.MaxLevel.Clip();
            }

            // This check only fires when Clip lowered MaxLevel below MinLevel, and then MinLevel
            // follows it down. If the first step left max equal to min, nothing happens.
            if (model.MaxLevel.Value < model.MinLevel.Value)
            {
                model.MinLevel.Value = model.MaxLevel.Value;
                model.MinLevel.Clip();
            }
        }
    }
}
