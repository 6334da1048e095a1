/*
 * Validates and corrects the parameters of a self contained emergency view model.
 * ValidateViewModel only flags parameters as Invalid with a status message and leaves their values
 * alone, while CheckViewModel overwrites offending values with fixed defaults and marks them
 * Changed. Both apply the same rules: in the Australia region the duration test accept time must
 * equal DurationTestAustraliaDefault, in self test mode Both the function and duration test
 * intervals must equal their fixed-mode values, and the battery capacity must be listed for the
 * battery type. Both public entry points first reject null or a model of another type with
 * ArgumentException.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;

/// <summary>
/// Contain validation logic of SelfcontainedEmergency featurer
/// </summary>
internal static class SelfContainedEmergencyRules
{
    /// <summary>
    /// Validate model
    /// </summary>
    /// <param name="viewModel">ViewModel of SelfcontainedEmergency feature</param>
    /// <exception cref="System.ArgumentException">Incorrect parameter was provided</exception>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null) throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (!(viewModel is SelfContainedEmergencyViewModelData concreteViewModel))
            throw new System.ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    nameof(SelfContainedEmergencyViewModelData)));

        // Rules run only when IsValid is false; because concreteViewModel has the more specific
        // static type, this call resolves to the private overload below, not back to this method.
        if (!concreteViewModel.IsValid) ValidateViewModel(concreteViewModel);
    }

    /// <summary>
    /// Correct invalid parameters of model
    /// </summary>
    /// <param name="viewModel">ViewModel of SelfcontainedEmergency feature</param>
    /// <exception cref="System.ArgumentException">Incorrect parameter was provided</exception>
    internal static void CheckViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null) throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        if (!(viewModel is SelfContainedEmergencyViewModelData concreteViewModel))
            throw new System.ArgumentException(
                string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided,
                    nameof(SelfContainedEmergencyViewModelData)));

        // Unlike ValidateViewModel, no IsValid check comes before the corrections.
        ValidateAccordingToEmSelfTestMode(concreteViewModel);
    }

    /// <summary>
    /// Validating EM_Duration_Test_Accept_Time param, EM_Battery_Capacity param
    /// </summary>
    /// <param name="concreteViewModel">View model of concrete feature</param>
    private static void ValidateViewModel(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // A region other than Australia imposes no rule on the accept time, so the switch ends
        // without any change.
        switch ((byte) concreteViewModel.EmRegion.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmRegionDefaults.Australia:
                if (concreteViewModel.EmDurationTestAcceptTime.Value !=
                    concreteViewModel.DurationTestAustraliaDefault)
                {
                    // The value is kept; only the message and the Invalid status tell the user it
                    // must equal the Australia default.
                    concreteViewModel.EmDurationTestAcceptTime.StatusMessage =
                        Strings.EmDurationTestAcceptTimeReadOnlyMessage;
                    concreteViewModel.EmDurationTestAcceptTime.Status =
                        ParameterStatus.Invalid;
                }

                break;
        }

        ValidateAsPerSelfTestMode(concreteViewModel);

        // Capacity is flagged for any battery type whose table lacks the current value; see
        // IsBatteryCapacityValid.
        if (!IsBatteryCapacityValid(concreteViewModel))
        {
            concreteViewModel.EmBatteryCapacity.StatusMessage = Strings.EmBatteryCapacityMessage;
            concreteViewModel.EmBatteryCapacity.Status = ParameterStatus.Invalid;
        }
    }

    /// <summary>
    /// Modes other than Both leave both intervals unchecked; in Both, each interval is compared
    /// with its fixed-mode value independently, so one or both may be flagged.
    /// </summary>
    private static void ValidateAsPerSelfTestMode(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        switch ((byte) concreteViewModel.EmSelfTestMode.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmSelfTestModeDefaults.Both:
                if (concreteViewModel.EmFunctionTestInterval.Value !=
                    concreteViewModel.FunctionTestIntervalFixedMode)
                {
                    concreteViewModel.EmFunctionTestInterval.StatusMessage =
                        Strings.EmFunctionTestIntervalMessage;
                    concreteViewModel.EmFunctionTestInterval.Status = ParameterStatus.Invalid;
                }

                break;
        }

        switch ((byte) concreteViewModel.EmSelfTestMode.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmSelfTestModeDefaults.Both:
                if (concreteViewModel.EmDurationTestInterval.Value !=
                    concreteViewModel.DurationTestIntervalFixedMode)
                {
                    concreteViewModel.EmDurationTestInterval.StatusMessage =
                        Strings.EmDurationTestIntervalMessage;
                    concreteViewModel.EmDurationTestInterval.Status = ParameterStatus.Invalid;
                }

                break;
        }
    }

    /// <summary>
    /// Validate EM_Self_Test_Mode, EM_Duration_Test_Interval and EM_Function_Test_Interval params
    /// </summary>
    /// <param name="concreteViewModel">View model of concrete feature</param>
    private static void ValidateAccordingToEmSelfTestMode(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        switch ((byte) concreteViewModel.EmRegion.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmRegionDefaults.Australia:
                // Here the accept time's own value is matched against the implementation codes. If
                // it equals the Writable code, it is reset to the Australia default when that
                // differs. If it equals the ReadOnlyDisplay code, it is only marked Changed. Any
                // other value is left as it is.
                switch (concreteViewModel.EmDurationTestAcceptTime.Value)
                {
                    case (int) EmDurationTestAcceptTimeImplementation.Writable:
                        if (concreteViewModel.EmDurationTestAcceptTime.Value !=
                            concreteViewModel.DurationTestAustraliaDefault)
                        {
                            // Value and status are written together; the status here is Changed,
                            // where ValidateViewModel would set Invalid.
                            concreteViewModel.EmDurationTestAcceptTime.Value =
                                concreteViewModel.DurationTestAustraliaDefault;
                            concreteViewModel.EmDurationTestAcceptTime.Status = ParameterStatus.Changed;
                        }

                        break;
                    case (int) EmDurationTestAcceptTimeImplementation.ReadOnlyDisplay:
                        concreteViewModel.EmDurationTestAcceptTime.Status = ParameterStatus.Changed;
                        break;
                }

                break;
        }

        switch ((byte) concreteViewModel.EmSelfTestMode.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmSelfTestModeDefaults.Both:
                if (concreteViewModel.EmFunctionTestInterval.Value !=
                    concreteViewModel.FunctionTestIntervalFixedMode)
                {
                    // Example: in mode Both, an interval that differs from
                    // FunctionTestIntervalFixedMode is overwritten with that fixed value and
                    // marked Changed; an equal interval is not written at all.
                    concreteViewModel.EmFunctionTestInterval.Value =
                        concreteViewModel.FunctionTestIntervalFixedMode;
                    concreteViewModel.EmFunctionTestInterval.Status = ParameterStatus.Changed;
                }

                break;
        }

        switch ((byte) concreteViewModel.EmSelfTestMode.Value)
        {
            case (byte) SelfContainedEmergencyViewModelDefaults.EmSelfTestModeDefaults.Both:
                if (concreteViewModel.EmDurationTestInterval.Value !=
                    concreteViewModel.DurationTestIntervalFixedMode)
                {
                    concreteViewModel.EmDurationTestInterval.Value =
                        concreteViewModel.DurationTestIntervalFixedMode;
                    concreteViewModel.EmDurationTestInterval.Status = ParameterStatus.Changed;
                }

                break;
        }

        // A capacity already allowed for the battery type is kept; otherwise it is replaced by the
        // EightAh default, whichever type's table rejected it.
        if (IsBatteryCapacityValid(concreteViewModel)) return;
        concreteViewModel.EmBatteryCapacity.Value =
            (byte) SelfContainedEmergencyViewModelDefaults.BatteryCapacityParameterDefaults.EightAh;
        concreteViewModel.EmBatteryCapacity.Status = ParameterStatus.Changed;
    }

    /// <summary>
    /// Chooses the capacity table by battery type. Nimh, Nmc and Lifepo4 each require the capacity
    /// to be a key of their own table, and any other battery type is treated as valid whatever the
    /// capacity.
    /// </summary>
    private static bool IsBatteryCapacityValid(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        byte value = concreteViewModel.EmBatteryType.Value;
        if (value == (byte) SelfContainedEmergencyViewModelDefaults.EmBatteryTypeImplementation.Nimh)
            return SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults.ContainsKey(
                concreteViewModel.EmBatteryCapacity.Value);
        if (value == (byte) SelfContainedEmergencyViewModelDefaults.EmBatteryTypeImplementation.Nmc)
            return SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNmcDefaults.ContainsKey(
                concreteViewModel.EmBatteryCapacity.Value);

        // Short-circuit: a type that is not Lifepo4 returns true without a lookup. For example,
        // type Lifepo4 with a capacity missing from BatteryCapacityForLfpDefaults returns false.
        return concreteViewModel.EmBatteryType.Value !=
               (byte) SelfContainedEmergencyViewModelDefaults.EmBatteryTypeImplementation.Lifepo4 ||
               SelfContainedEmergencyViewModelDefaults.BatteryCapacityForLfpDefaults.ContainsKey(
                   concreteViewModel.EmBatteryCapacity.Value);
    }
}
