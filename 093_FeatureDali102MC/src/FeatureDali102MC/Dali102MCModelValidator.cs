/*
 * Checks and repairs the DALI-2 102 view model, once before the view is refreshed and once before
 * commands go to the device. ValidateModel only marks offending parameters with a status and a
 * message and leaves their values alone. NormalizeModel rewrites the same offending values and
 * clears the status of any short address or operating mode it rewrites. Both methods cast the
 * generic view model to Dali102MCViewModelData and throw on any other type, and they do nothing
 * unless IsValid is set. They apply one set of rules to the unsuffixed parameters and to the _2
 * and _3 sets, and add the _4 set only when FeatureVersion equals ConfigValues.oi(3).
 */
using FeatureGenerics.ViewModel;
using System;
using FeatureGenerics;
using System.Reflection;

namespace FeatureDali102MC
{
    /// <summary>
    /// Model Validator
    /// </summary>
    public static class Dali102MCModelValidator
    {
        #region Support Methods
        /// <summary>
        /// Validates the Model values before refreshing the view
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void ValidateModel(FeatureViewModel viewModel)
        {
            // The as-cast also yields null when the argument itself is null, so a null view model
            // ends in the ArgumentException below rather than in a NullReferenceException.
            Dali102MCViewModelData data;
            if ((data = viewModel as Dali102MCViewModelData) == null)
            {
                // The message is formatted with this assembly's name, so the caller can tell which
                // feature rejected the model.
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Assembly.GetExecutingAssembly().GetName().Name));
            }

            // When IsValid is false, no parameter is checked and every status keeps whatever it
            // held before.
            if (data.IsValid)
            {
                // A short address is flagged only when it exceeds ConfigValues.oi(29) and is not
                // exactly ConfigValues.oi(30); values at or below oi(29) pass, and so does the
                // oi(30) value.
                if ((data.ShortAddress.Value > ConfigValues.oi(29)) && (data.ShortAddress.Value != ConfigValues.oi(30)))
                {
                    // This method only ever sets this status and never resets one that was flagged
                    // earlier; NormalizeModel clears it for the short addresses and operating
                    // modes it rewrites.
                    data.ShortAddress.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.ShortAddress.StatusMessage = Strings.LocalizedText07;
                }


                // The nested if works as one condition: a value below ConfigValues.oi(31) is
                // flagged unless it is 0 (MaintainedPermanent), and any value at or above oi(31)
                // passes.
                if (data.OperatingMode.Value < ConfigValues.oi(31))
                    if (data.OperatingMode.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        data.OperatingMode.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.OperatingMode.StatusMessage = Strings.LocalizedText06;
                    }


                // Both ends of an inverted range are flagged, each with its own message, while
                // equal levels pass; for example, MinLevel 80 with MaxLevel 50 marks both
                // parameters.
                if (data.MinLevel.Value > data.MaxLevel.Value)
                {
                    data.MinLevel.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MinLevel.StatusMessage = Strings.LocalizedText11;
                    data.MaxLevel.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MaxLevel.StatusMessage = Strings.LocalizedText09;
                }
                #region DALI Sensor(s) validation
                // The _2 and _3 sets repeat the three rules above word for word, so a change to
                // one rule has to be copied into every set here and in NormalizeModel.
                if ((data.ShortAddress_2.Value > ConfigValues.oi(29)) && (data.ShortAddress_2.Value != ConfigValues.oi(30)))
                {
                    data.ShortAddress_2.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.ShortAddress_2.StatusMessage = Strings.LocalizedText07;
                }

                if (data.OperatingMode_2.Value < ConfigValues.oi(31))
                    if (data.OperatingMode_2.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        data.OperatingMode_2.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.OperatingMode_2.StatusMessage = Strings.LocalizedText06;
                    }


                if (data.MinLevel_2.Value > data.MaxLevel_2.Value)
                {
                    data.MinLevel_2.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MinLevel_2.StatusMessage = Strings.LocalizedText11;
                    data.MaxLevel_2.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MaxLevel_2.StatusMessage = Strings.LocalizedText09;
                }

                if ((data.ShortAddress_3.Value > ConfigValues.oi(29)) && (data.ShortAddress_3.Value != ConfigValues.oi(30)))
                {
                    data.ShortAddress_3.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.ShortAddress_3.StatusMessage = Strings.LocalizedText07;
                }

                if (data.OperatingMode_3.Value < ConfigValues.oi(31))
                    if (data.OperatingMode_3.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        data.OperatingMode_3.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.OperatingMode_3.StatusMessage = Strings.LocalizedText06;
                    }


                if (data.MinLevel_3.Value > data.MaxLevel_3.Value)
                {
                    data.MinLevel_3.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MinLevel_3.StatusMessage = Strings.LocalizedText11;
                    data.MaxLevel_3.Status = (ParameterStatus)ConfigValues.oi(4);
                    data.MaxLevel_3.StatusMessage = Strings.LocalizedText09;
                }

                // The _4 set is checked only when FeatureVersion equals ConfigValues.oi(3);
                // otherwise its values are ignored, whatever they hold.
                if (data.FeatureVersion == ConfigValues.oi(3))
                {
                    if ((data.ShortAddress_4.Value > ConfigValues.oi(29)) && (data.ShortAddress_4.Value != ConfigValues.oi(30)))
                    {
                        data.ShortAddress_4.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.ShortAddress_4.StatusMessage = Strings.LocalizedText07;
                    }

                    if (data.OperatingMode_4.Value < ConfigValues.oi(31))
                        if (data.OperatingMode_4.Value != (byte)OperatingMode.MaintainedPermanent)
                        {
                            data.OperatingMode_4.Status = (ParameterStatus)ConfigValues.oi(4);
                            data.OperatingMode_4.StatusMessage = Strings.LocalizedText06;
                        }


                    if (data.MinLevel_4.Value > data.MaxLevel_4.Value)
                    {
                        data.MinLevel_4.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.MinLevel_4.StatusMessage = Strings.LocalizedText11;
                        data.MaxLevel_4.Status = (ParameterStatus)ConfigValues.oi(4);
                        data.MaxLevel_4.StatusMessage = Strings.LocalizedText09;
                    }
                }
                #endregion

            }
        }

        /// <summary>
        /// Clips Model values before sending commands to Device
        /// </summary>
        /// <param name="viewModel"></param>
        internal static void NormalizeModel(FeatureViewModel viewModel)
        {
            Dali102MCViewModelData data;
            if ((data = viewModel as Dali102MCViewModelData) == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Assembly.GetExecutingAssembly().GetName().Name));
            }

            if (data.IsValid)
            {
                // This uses the same condition as in ValidateModel, but here the address is
                // replaced by the oi(29) value, its status is set to ConfigValues.oi(0) and its
                // message is cleared, which removes a mark left by ValidateModel.
                if ((data.ShortAddress.Value > ConfigValues.oi(29)) && (data.ShortAddress.Value != ConfigValues.oi(30)))
                {
                    data.ShortAddress.Value = (byte)ConfigValues.oi(29);
                    data.ShortAddress.Status = (ParameterStatus)ConfigValues.oi(0);
                    data.ShortAddress.StatusMessage = string.Empty;
                }

                if (data.OperatingMode.Value < ConfigValues.oi(31))
                    if (data.OperatingMode.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        // An operating mode below oi(31) other than 0 is raised to exactly oi(31);
                        // 0 and values at or above oi(31) are left unchanged.
                        data.OperatingMode.Value = (byte)ConfigValues.oi(31);
                        data.OperatingMode.Status = (ParameterStatus)ConfigValues.oi(0);
                        data.OperatingMode.StatusMessage = string.Empty;
                    }

                // An inverted pair is repaired by raising MaxLevel to MinLevel and clipping it.
                // For example, Min 80 and Max 50 set Max to 80. If Clip keeps 80, the next check
                // (80 < 80) is false and Min stays 80; if Clip lowers Max to 70, the next check
                // pulls Min down to 70 and clips it.
                if (data.MinLevel.Value > data.MaxLevel.Value)
                {
                    // This method does not itself reset the level statuses and messages that
                    // ValidateModel set.
                    data.MaxLevel.Value = data.MinLevel.Value;
                    data.MaxLevel.Clip();
                }

                // This check has to come after the clip above: it fires only when Clip has pushed
                // MaxLevel back below MinLevel, and it then copies MaxLevel into MinLevel before
                // clipping that too.
                if (data.MaxLevel.Value < data.MinLevel.Value)
                {
                    data.MinLevel.Value = data.MaxLevel.Value;
                    data.MinLevel.Clip();
                }


                #region DALI Sensor(s) Validation
                // The _2 and _3 sets are repaired with the same steps, in the same order, as the
                // unsuffixed set.
                if ((data.ShortAddress_2.Value > ConfigValues.oi(29)) && (data.ShortAddress_2.Value != ConfigValues.oi(30)))
                {
                    data.ShortAddress_2.Value = (byte)ConfigValues.oi(29);
                    data.ShortAddress_2.Status = (ParameterStatus)ConfigValues.oi(0);
                    data.ShortAddress_2.StatusMessage = string.Empty;
                }
                if (data.OperatingMode_2.Value < ConfigValues.oi(31))
                    if (data.OperatingMode_2.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        data.OperatingMode_2.Value = (byte)ConfigValues.oi(31);
                        data.OperatingMode_2.Status = (ParameterStatus)ConfigValues.oi(0);
                        data.OperatingMode_2.StatusMessage = string.Empty;
                    }
                if (data.MinLevel_2.Value > data.MaxLevel_2.Value)
                {
                    data.MaxLevel_2.Value = data.MinLevel_2.Value;
                    data.MaxLevel_2.Clip();
                }

                if (data.MaxLevel_2.Value < data.MinLevel_2.Value)
                {
                    data.MinLevel_2.Value = data.MaxLevel_2.Value;
                    data.MinLevel_2.Clip();
                }

                if ((data.ShortAddress_3.Value > ConfigValues.oi(29)) && (data.ShortAddress_3.Value != ConfigValues.oi(30)))
                {
                    data.ShortAddress_3.Value = (byte)ConfigValues.oi(29);
                    data.ShortAddress_3.Status = (ParameterStatus)ConfigValues.oi(0);
                    data.ShortAddress_3.StatusMessage = string.Empty;
                }
                if (data.OperatingMode_3.Value < ConfigValues.oi(31))
                    if (data.OperatingMode_3.Value != (byte)OperatingMode.MaintainedPermanent)
                    {
                        data.OperatingMode_3.Value = (byte)ConfigValues.oi(31);
                        data.OperatingMode_3.Status = (ParameterStatus)ConfigValues.oi(0);
                        data.OperatingMode_3.StatusMessage = string.Empty;
                    }
                if (data.MinLevel_3.Value > data.MaxLevel_3.Value)
                {
                    data.MaxLevel_3.Value = data.MinLevel_3.Value;
                    data.MaxLevel_3.Clip();
                }

                if (data.MaxLevel_3.Value < data.MinLevel_3.Value)
                {
                    data.MinLevel_3.Value = data.MaxLevel_3.Value;
                    data.MinLevel_3.Clip();
                }
                // As in ValidateModel, the _4 set is touched only when FeatureVersion equals
                // ConfigValues.oi(3).
                if (data.FeatureVersion == ConfigValues.oi(3))
                {
                    if ((data.ShortAddress_4.Value > ConfigValues.oi(29)) && (data.ShortAddress_4.Value != ConfigValues.oi(30)))
                    {
                        data.ShortAddress_4.Value = (byte)ConfigValues.oi(29);
                        data.ShortAddress_4.Status = (ParameterStatus)ConfigValues.oi(0);
                        data.ShortAddress_4.StatusMessage = string.Empty;
                    }
                    if (data.OperatingMode_4.Value < ConfigValues.oi(31))
                        if (data.OperatingMode_4.Value != (byte)OperatingMode.MaintainedPermanent)
                        {
                            data.OperatingMode_4.Value = (byte)ConfigValues.oi(31);
                            data.OperatingMode_4.Status = (ParameterStatus)ConfigValues.oi(0);
                            data.OperatingMode_4.StatusMessage = string.Empty;
                        }
                    if (data.MinLevel_4.Value > data.MaxLevel_4.Value)
                    {
                        data.MaxLevel_4.Value = data.MinLevel_4.Value;
                        data.MaxLevel_4.Clip();
                    }

                    if (data.MaxLevel_4.Value < data.MinLevel_4.Value)
                    {
                        data.MinLevel_4.Value = data.MaxLevel_4.Value;
                        data.MinLevel_4.Clip();
                    }
                }
                #endregion
            }
        }
        #endregion
    }
}
