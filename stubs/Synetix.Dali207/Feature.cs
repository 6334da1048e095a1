// Stand-in for the Synetix DALI 207 settings library that 017 uses: one class per setting with its description; see Synetix.Dali207.csproj.
namespace Synetix.Dali207.Feature
{
    // One class per DALI part 207 setting or dimming curve; Desc describes it.
    public static class EmergencyTest { public const string Desc = "Emergency test"; }
    public static class ControlGear { public const string Desc = "Control gear"; }
    public static class SwitchStatus { public const string Desc = "Switch status"; }
    public static class StatusDescription { public const string Desc = "Status description"; }
    public static class ResetDisable { public const string Desc = "Reset disable"; }
    public static class ActualLevel { public const string Desc = "Actual level"; }
    public static class DapcSequence { public const string Desc = "DAPC sequence"; }
    public static class DimmingLevelUp { public const string Desc = "Dimming level up"; }
    public static class DimmingLevelDownOn { public const string Desc = "Dimming level down on"; }
    public static class FailureStatus { public const string Desc = "Failure status"; }
    public static class MaximumLevelOn { public const string Desc = "Maximum level on"; }
    public static class MinimumLevelOn { public const string Desc = "Minimum level on"; }
    public static class SystemFailureLevel { public const string Desc = "System failure level"; }
    public static class SystemPowerOnLevel { public const string Desc = "System power on level"; }
    public static class InputDeviceType { public const string Desc = "Input device type"; }
    public static class Instance { public const string Desc = "Instance"; }
    public static class InputDeviceDescription { public const string Desc = "Input device description"; }
    public static class PrimaryValue { public const string Desc = "Primary value"; }
    public static class SecondaryValue { public const string Desc = "Secondary value"; }
    public static class MaxInstances { public const string Desc = "Maximum instances"; }
    public static class LightSource1Type { public const string Desc = "Light source 1 type"; }
    public static class LightSource1Lifetime { public const string Desc = "Light source 1 lifetime"; }
    public static class LightSource2Type { public const string Desc = "Light source 2 type"; }
    public static class LightSource2Lifetime { public const string Desc = "Light source 2 lifetime"; }
    public static class LightSource3Type { public const string Desc = "Light source 3 type"; }
    public static class LightSource3Lifetime { public const string Desc = "Light source 3 lifetime"; }
    public static class LightSource4Type { public const string Desc = "Light source 4 type"; }
    public static class LightSource4Lifetime { public const string Desc = "Light source 4 lifetime"; }
    public static class DimmingCurveStandard { public const string Desc = "Standard dimming curve"; }
    public static class DimmingCurveLinear { public const string Desc = "Linear dimming curve"; }
}
