// The bodies first found under these two names (DeviceConfigurationModifier.cs and
// half_sw_hdlr-_1.0.4226.3993_1.cs) are foreign and stay out of the build; the GUI factory picks
// these classes for the feature-settings mode, which uses the batch lines unchanged.

/// <summary>
/// The DALI batch line in the feature-settings mode, as the base factory builds and modifies it.
/// </summary>
internal class DeviceConfigurationModifier : WorkflowStateMachineFactory
{
}

/// <summary>
/// The NFC batch line in the feature-settings mode, as the base factory builds and modifies it.
/// </summary>
internal class ConfigurationModeModifier : WorkflowStateMachineFactory3
{
}
