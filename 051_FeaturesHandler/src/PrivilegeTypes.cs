using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Utility;

/// <summary>
/// The privileges of the licence, as the features handler asks for them; see PrivilegesNative.
/// </summary>
internal interface IPrivilegeSet
{
    bool IsFeatureOperationAllowed(Feature2 feature, PrivilegeKind operation);

    bool IsFeatureShown(Feature2 feature);
}

/// <summary>
/// An operation of the licence on a feature.
/// </summary>
internal enum PrivilegeKind
{
    PublicRead,
    PublicWrite,
    PrivateRead,
    PrivateWrite,
    ProjectLevelAllowReadEnabled,
    ProjectLevelAllowReadConfiguration,
    ProjectLevelAllowWriteEnabled,
    ProjectLevelAllowWriteConfiguration,
    ProjectLevelAllowSFaveInNetwork,
    ProjectLevelAllowLoadingEnabled,
    ProjectLevelAllowLoadingConfiguration,
    PrivilegesVisitor,
    PrivilegesUser,
    PrivilegesApplication,
    PrivilegesExpert
}

/// <summary>
/// A feature as the licence knows it: one value per feature of <see cref="FeatureSet"/>, named
/// like its FeatureSet member.
/// </summary>
internal enum Feature2
{
    ActiLumeGeneral, ActiLumeMode, ActiLumeScene, ActiLumeWirelessGeneral, ActiLumeWirelessMode, ActiLumeWiredGeneral,
    ActiLumeWiredScene, ActiLumeWiredMode, ActiveCooling, Alo, AloMin, AmpDim, AmpDimLed, Aoc, AocMultiChannel,
    AocDualChannel, AuxPowerSupply, Apl, BurnIn, CctMultiChannel, Clo, CloHid, CloLite, CloMultiChannel, CloDualChannel,
    CodedLight, CodedLightInjector, CodedLightPwm, CodedLightRandomize, CodedMains, CodedMainsReceiver, ComBox,
    ComBoxReadOnly, ControlsInterfaceSelection, CorridorMode, Dali102, Dali102DC, Dali102MC, Dali202, Dali207, Dali207DC,
    Dali207MC, Dali209, DaliPowerSupply, DeviceInfo, DiagnosticsEmergency, Diagnostics, DiagnosticsLed,
    DiagnosticsLedSubset1, DiagnosticsLedSubset2, DiagnosticsLedSubset3, DiagnosticsLedSubset4, DiagnosticsMotorController,
    DiiAActiveEnergy, DiiAApparentEnergy, DiiALoadSideEnergy, DiiAEnergyMeter, DiiADiagnostics, DiiADiagnosticsControlGear,
    DiiADiagnosticsLightSource, DiiADiagnosticsLuminaireMaintenance, DloDls, DynadimLed, Dynadim, DynadimmerDualChannel,
    DriverAddressing, DriverTemperatureProtection, DtlLock, DtlUnlock, DwellTime, EcoFactoryLink, Emergency, Eol,
    EnergyMeter, Fcc, FccRed, FieldTaskTuning, FttOsdh, GenericLampSelection, InterfaceSelection, LampSelection, Lcu2070,
    Lcu2071, LineSwitch, Lpt, Zenmetix, LumiStep, MinDimLevel, MinDimLevelOneToTenVolt, MotorControl, MtpIndoor,
    MtpOutdoor, MtpLite, MultiConfigMode, NtcOnLedSet, OccupancyDaylight, OemTraceability, OsGlb, Welvilor, PowerBox,
    Dipswitch, QuickLampStart, RemoteSoftwareUpdate, ResetModulesValuesCommand, StartUpFadeTime, SoftwareUpdate,
    SrBridgeLoadSpecification, SrBridgeRelaySwitchedOutput, SrBridgeZtvOutput, SrPowerSupply, StepDimming, TouchAndDim,
    TunableWhite, TxPower, SelfContainedEmergency, UART, WorkingHours
}

/// <summary>
/// Maps a feature id to the licence's feature.
/// </summary>
internal static class FeatureKeys
{
    /// <summary>
    /// The first FeatureSet member with this feature id gives the feature; null when no member
    /// has the id or the member has no licence feature.
    /// </summary>
    internal static Feature2? ToFeature(string featureId)
    {
        PropertyInfo member = typeof(FeatureSet).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(p => typeof(IFeatures).IsAssignableFrom(p.PropertyType) && ((IFeatures)p.GetValue(null)).FeatureId == featureId);

        return member != null && Enum.TryParse(member.Name, out Feature2 feature) ? feature : (Feature2?)null;
    }
}

internal enum Plugin
{
}

internal enum PluginOperation
{
}

internal enum ProxyUpdateResult
{
}

internal enum GenuineCheckResult
{
}

/// <summary>
/// Head of a native block of licence details: the number of details and where they start.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct DetailsHeader
{
    public int NumberOfDetails;
    public IntPtr Details;
}

/// <summary>
/// One named licence detail of a native block.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct LicenseDetail
{
    [MarshalAs(UnmanagedType.LPStr)]
    public string Name;

    [MarshalAs(UnmanagedType.LPStr)]
    public string Details;
}

internal class PrivilegesChangedEventArgs : EventArgs
{
    public PrivilegesChangedEventArgs(bool result)
    {
        Result = result;
    }

    public bool Result { get; }
}
