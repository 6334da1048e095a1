using System.Collections.Generic;

namespace DeviceLayerInterface.FeatureProperties
{
    /// <summary>
    /// ALO limits.
    /// </summary>
    public interface IPropertiesAlo
    {
        int? AloValueMin { get; set; }
        int? AloValueMax { get; set; }
    }

    /// <summary>
    /// AOC limits, enabling and default mode.
    /// </summary>
    public interface IPropertiesAoc
    {
        int? AocMinCurrent { get; set; }
        int? AocMaxCurrent { get; set; }
        int? AocDefaultValue { get; set; }
        AocEnablingMode? AocEnablingMode { get; set; }
        AocDefaultMode? AocDefaultMode { get; set; }
        bool? ShowNtcOnLedSetWarningOnAocTab { get; set; }
    }

    /// <summary>
    /// Multichannel AOC limits for up to six channels.
    /// </summary>
    public interface IPropertiesAocMultiChannel
    {
        int? MultiChannelMaxNumberOfChannels { get; set; }
        int? MultiChannelMinNumberOfChannels { get; set; }
        int? MultiChannelAocMinCurrentSum { get; set; }
        int? MultiChannelAocMaxCurrentSum { get; set; }
        int? MultiChannelAocMinCurrentChannel1 { get; set; }
        int? MultiChannelAocMaxCurrentChannel1 { get; set; }
        int? MultiChannelAocMinCurrentChannel2 { get; set; }
        int? MultiChannelAocMaxCurrentChannel2 { get; set; }
        int? MultiChannelAocMinCurrentChannel3 { get; set; }
        int? MultiChannelAocMaxCurrentChannel3 { get; set; }
        int? MultiChannelAocMinCurrentChannel4 { get; set; }
        int? MultiChannelAocMaxCurrentChannel4 { get; set; }
        int? MultiChannelAocMinCurrentChannel5 { get; set; }
        int? MultiChannelAocMaxCurrentChannel5 { get; set; }
        int? MultiChannelAocMinCurrentChannel6 { get; set; }
        int? MultiChannelAocMaxCurrentChannel6 { get; set; }
        int? MultiChannelAocEnableHide { get; set; }
        int? MultiChannelAocDefaultCurrentChannel1 { get; set; }
        int? MultiChannelAocDefaultCurrentChannel2 { get; set; }
    }

    /// <summary>
    /// Dual channel AOC limits (the multichannel properties for two channels).
    /// </summary>
    public interface IPropertiesAocDualChannel
    {
        int? MultiChannelMaxNumberOfChannels { get; set; }
        int? MultiChannelMinNumberOfChannels { get; set; }
        int? MultiChannelAocMinCurrentSum { get; set; }
        int? MultiChannelAocMaxCurrentSum { get; set; }
        int? MultiChannelAocMinCurrentChannel1 { get; set; }
        int? MultiChannelAocMaxCurrentChannel1 { get; set; }
        int? MultiChannelAocMinCurrentChannel2 { get; set; }
        int? MultiChannelAocMaxCurrentChannel2 { get; set; }
        int? MultiChannelAocEnableHide { get; set; }
        int? MultiChannelAocDefaultCurrentChannel1 { get; set; }
        int? MultiChannelAocDefaultCurrentChannel2 { get; set; }
    }

    /// <summary>
    /// PWM points of the AOC.
    /// </summary>
    public interface IPropertiesAocPwm
    {
        int? AocPwmNumberOfPoints { get; set; }
        int? AocPwmCurrentPoint1 { get; set; }
        int? AocPwmPulseWidthPoint1 { get; set; }
        int? AocPwmCurrentPoint2 { get; set; }
        int? AocPwmPulseWidthPoint2 { get; set; }
        int? AocPwmCurrentPoint3 { get; set; }
        int? AocPwmPulseWidthPoint3 { get; set; }
        int? AocPwmCurrentPoint4 { get; set; }
        int? AocPwmPulseWidthPoint4 { get; set; }
    }

    /// <summary>
    /// CLO limits.
    /// </summary>
    public interface IPropertiesClo
    {
        int? BurninHoursClipInterval { get; set; }
        int? MaxPowerLevel { get; set; }
    }

    /// <summary>
    /// Multichannel CLO limits.
    /// </summary>
    public interface IPropertiesCloMultiChannel
    {
        int? MultiChannelMaxNumberOfChannels { get; set; }
        int? MultiChannelMinNumberOfChannels { get; set; }
        int? BurninHoursClipInterval { get; set; }
        int? MaxPowerLevel { get; set; }
    }

    /// <summary>
    /// DALI 102 limits.
    /// </summary>
    public interface IPropertiesDali102
    {
        int? MinimumDimLevel { get; set; }
    }

    /// <summary>
    /// Electrical, NTC and mains limits used by diagnostics.
    /// </summary>
    public interface IPropertiesDiagnostics
    {
        int? NtcResistance { get; set; }
        int? NtcBeta { get; set; }
        int? DiagnosticsBinSetNumber { get; set; }
        int? DiagnosticsMaximumNominalCurrent { get; set; }
        int? MaxLedVoltage { get; set; }
        int? MainsStartingVoltage { get; set; }
        int? MainsNominalLowVoltage { get; set; }
        int? MainsNominalHighVoltage { get; set; }
        int? MainsPerformanceLowVoltage { get; set; }
        int? MainsPerformanceHighVoltage { get; set; }
    }

    /// <summary>
    /// Driver addressing limits.
    /// </summary>
    public interface IPropertiesDriverAddressing
    {
        byte? NrOfDmxPersonalities { get; set; }
    }

    /// <summary>
    /// Driver temperature protection limits and values.
    /// </summary>
    public interface IPropertiesDriverTemperatureProtection
    {
        bool? HideEnable { get; set; }
        bool? DtlHideShutdown { get; set; }
        bool? DtlHideStopDim { get; set; }
        int? MaxStartDim { get; set; }
        int? MaxStopDim { get; set; }
        int? MaxShutDown { get; set; }
        int? TMaxStart { get; set; }
        int? TMaxStop { get; set; }
        int? TMaxShutdown { get; set; }
        int? DtlStartdim { get; set; }
        int? DtlStopdim { get; set; }
        int? DtlShutdown { get; set; }
        int? DtlDimlevel { get; set; }
        bool? DtlEnable { get; set; }
        int? MinimumDimLevel { get; set; }
    }

    /// <summary>
    /// DTL lock properties.
    /// </summary>
    public interface IPropertiesDtlLock
    {
        byte? EnableDtlLock { get; set; }
        bool? DtlLockSupported { get; set; }
        bool? DtlLockUnsupported { get; set; }
    }

    /// <summary>
    /// DTL unlock properties.
    /// </summary>
    public interface IPropertiesDtlUnlock
    {
        byte? UnlockCommand { get; set; }
        byte? LockStatus { get; set; }
    }

    /// <summary>
    /// Dynadimmer options.
    /// </summary>
    public interface IPropertiesDynadimmer
    {
        DynadimTimeBased? ShowTimeBased { get; set; }
        DynadimTwBased? ShowTwBased { get; set; }
        bool? ShowOverride { get; set; }
        bool? ShowFadeTime { get; set; }
        DynadimExtendedFadeTime? ShowExtendedFadetime { get; set; }
        int? DynadimMaxNumberOfScenes { get; set; }
        bool? ClipToMinDimLevel { get; set; }
        int? MinimumDimLevel { get; set; }
    }

    /// <summary>
    /// Dual channel dynadimmer options.
    /// </summary>
    public interface IPropertiesDynadimmerDualChannel
    {
        int? MCDynadimNrOfScenes { get; set; }
        DynadimTimeBased? ShowTimeBased { get; set; }
        bool? ShowOverride { get; set; }
        bool? ShowFadeTime { get; set; }
        DynadimExtendedFadeTime? ShowExtendedFadetime { get; set; }
        bool? ClipToMinDimLevel { get; set; }
        int? MinimumDimLevel { get; set; }
    }

    /// <summary>
    /// Emergency level limits.
    /// </summary>
    public interface IPropertiesEmergency
    {
        bool? EmergencyHasEnabled { get; set; }
        bool? EmergencyAllowDimmingAvailable { get; set; }
        int? EmergencyMin { get; set; }
        int? EmergencyMax { get; set; }
        EmergencyLevelUnit? EmergencyLevelUnit { get; set; }
    }

    /// <summary>
    /// Available control interfaces and the features they support.
    /// </summary>
    public interface IPropertiesInterfaceSelection
    {
        List<string> AvailableInterfaces { get; set; }
        bool? SupportsAmpDim { get; set; }
        bool? SupportsMinDimLevel { get; set; }
        bool? SupportsLineSwitch { get; set; }
    }

    /// <summary>
    /// Line switch options.
    /// </summary>
    public interface IPropertiesLineSwitch
    {
        bool? LineSwitchHasEnabled { get; set; }
        bool? LineSwitchShowNote2 { get; set; }
        int? LineSwitchNote1HighVoltageMaxValue { get; set; }
        bool? LineSwitchShowFadeOptions { get; set; }
        bool? LineSwitchHasLevelTwo { get; set; }
    }

    /// <summary>
    /// LPT test mask.
    /// </summary>
    public interface IPropertiesLpt
    {
        List<byte> LptTestIdMask { get; set; }
    }

    /// <summary>
    /// LumiStep; the device reports nothing for it.
    /// </summary>
    public interface IPropertiesLumiStep
    {
    }

    /// <summary>
    /// Minimum dim level; the device reports nothing for it.
    /// </summary>
    public interface IPropertiesMinDimLevel
    {
    }

    /// <summary>
    /// 1-10V minimum dim level limits and curve options.
    /// </summary>
    public interface IPropertiesMinDimLevel1To10V
    {
        int? MinDimLvl1To10VMin { get; set; }
        int? MinDimLvl1To10VMax { get; set; }
        bool? MinDimLvl1To10VCurveSelection { get; set; }
        bool? MinDimLvl1To10VHasEnabled { get; set; }
        bool? MinDimLvl1To10VCurvedSelectable { get; set; }
        bool? MinDimLvl1To8VLinearSelectable { get; set; }
        bool? MinDimLvl1To9VLinearSelectable { get; set; }
        bool? MinDimLvl1To8VLogSelectable { get; set; }
        bool? MinDimLvl1To9VReversedLinearSelectable { get; set; }
        bool? MinDimLvl0To5VReversedLinearSelectable { get; set; }
        bool? HasDimToOff { get; set; }
        bool? HasDimOffEnabled { get; set; }
        bool? HasDimOffThreshold { get; set; }
        bool? HasFadeOnFadeOff { get; set; }
        bool? HasFastFade { get; set; }
        int? MinDimCurrentLevel { get; set; }
        int? HasMinimumMinDimCurrentLevel { get; set; }
        int? HasMaximumMinDimCurrentLevel { get; set; }
        int? HasDefaultDimCurrentLevel { get; set; }
        int? HasMinDimCurrentLevel { get; set; }
    }

    /// <summary>
    /// Indoor MTP options and NTC values.
    /// </summary>
    public interface IPropertiesMtpIndoor
    {
        bool? ShutdownTemperatureMtpConfigurable { get; set; }
        int? DimStartStopDelta { get; set; }
        bool? HasLedLightEngines { get; set; }
        bool? Ntc1Selectable { get; set; }
        bool? Ntc2Selectable { get; set; }
        bool? Ntc3Selectable { get; set; }
        bool? Ntc4Selectable { get; set; }
        bool? Ntc5Selectable { get; set; }
        bool? MtpEnabled { get; set; }
        bool? LightEnginesEnabled { get; set; }
        int? NtcSelectedIndex { get; set; }
        int? Beta { get; set; }
        int? Resistance { get; set; }
        int? Startdim { get; set; }
        int? Stopdim { get; set; }
        int? Shutdown { get; set; }
        int? Dimlevel { get; set; }
        bool? Startstopdimhasvalue { get; set; }
        int? MinimumDimLevel { get; set; }
    }

    /// <summary>
    /// Outdoor MTP options.
    /// </summary>
    public interface IPropertiesMtpOutdoor
    {
        bool? HasLedLightEngines { get; set; }
        bool? MtpEnabled { get; set; }
    }

    /// <summary>
    /// NTC on LED set limits.
    /// </summary>
    public interface IPropertiesNtcOnLedSet
    {
        int? LedSetMinResistorValue { get; set; }
        int? LedSetMaxResistorValue { get; set; }
        bool? ShowNtcOnLedSetWarningOnAocTab { get; set; }
        bool? ShowAocWarningOnNtcOnLedSetTab { get; set; }
        int? DimStartStopDelta { get; set; }
        bool? ShutdownTemperatureMtpConfigurable { get; set; }
    }

    /// <summary>
    /// Self contained emergency battery.
    /// </summary>
    public interface IPropertiesSelfContainedEmergency
    {
        int? SelfContainedEmergencyBatteryType { get; set; }
        bool? SelfContainedEmergencyBatteryTypeConfigurable { get; set; }
    }

    /// <summary>
    /// SR bridge load specification.
    /// </summary>
    public interface IPropertiesSrBridgeLoadSpecification
    {
        int? SrbMaxPowerLimit { get; set; }
        bool? SrbEnabledFeatures { get; set; }
        bool? SrbHasEnabled { get; set; }
        bool? MinLampDetectionDimLevelEnabled { get; set; }
    }

    /// <summary>
    /// Adjustable startup time limits.
    /// </summary>
    public interface IPropertiesStartFadeUpTime
    {
        int? MinimumAstValue { get; set; }
        int? MaximumAstValue { get; set; }
        ushort? AstUnit { get; set; }
    }

    /// <summary>
    /// Step dimming dim-level ranges.
    /// </summary>
    public interface IPropertiesStepDimming
    {
        int? BiMinDimLevel { get; set; }
        int? BiMaxDimLevel { get; set; }
        int? TriLine1MinDimLevel { get; set; }
        int? TriLine1MaxDimLevel { get; set; }
        int? TriLine2MinDimLevel { get; set; }
        int? TriLine2MaxDimLevel { get; set; }
        bool? StepDimmingHasEnabled { get; set; }
    }

    /// <summary>
    /// SR power supply options and settings.
    /// </summary>
    public interface IPropertiesSrPowerSupply
    {
        bool? HasSrPsuCurrentSelect { get; set; }
        bool? HasSrPsuAutoDisable { get; set; }
        bool? HasSrPsuHeartBeat { get; set; }
        bool? HasSrPsuLastGasp { get; set; }
        bool? SrPsuEnabled { get; set; }
        bool? SrPsuCurrentSelect { get; set; }
        bool? SrPsuAutoDisable { get; set; }
        bool? SrPsuHBEnable { get; set; }
        bool? SrPsuLastGaspEnable { get; set; }
    }

    /// <summary>
    /// Tunable white data of the coolest and warmest channels.
    /// </summary>
    public interface IPropertiesTunableWhite
    {
        ushort? CctMinimumAoc { get; set; }
        ushort? CctMaximumAoc { get; set; }
        byte? CctLightOutputControlOptions { get; set; }
        ushort? CoolX { get; set; }
        ushort? CoolY { get; set; }
        int? TcPhysicalCoolest { get; set; }
        int? CoolRatedLm { get; set; }
        int? CoolRatedCurrent { get; set; }
        ushort? WarmX { get; set; }
        ushort? WarmY { get; set; }
        int? TcPhysicalWarmest { get; set; }
        int? WarmRatedLm { get; set; }
        int? WarmRatedCurrent { get; set; }
        ushort? PowerOnTc { get; set; }
        ushort? CoolAoc { get; set; }
        ushort? WarmAoc { get; set; }
        ushort? SystemFailureTc { get; set; }
        byte? LightOutputOverTc { get; set; }
        int? FlexTuneProperties { get; set; }
        bool? TouchDimTWEnabled { get; set; }
    }

    /// <summary>
    /// FCC RED wireless interfaces and test mask.
    /// </summary>
    public interface IPropertiesFccRed
    {
        byte? FccRedWirelessInterfaces { get; set; }
        List<byte> FccRedTestIdMask { get; set; }
    }

    /// <summary>
    /// Transmit power limits.
    /// </summary>
    public interface IPropertiesTxPower
    {
        sbyte? TxPowerMinimum { get; set; }
        sbyte? TxPowerMaximum { get; set; }
    }

    /// <summary>
    /// Touch and dim options.
    /// </summary>
    public interface IPropertiesTouchAndDim
    {
        bool? TouchDimEnabled { get; set; }
        bool? TouchDimTWEnabled { get; set; }
        ushort? PowerOnTc { get; set; }
    }

    /// <summary>
    /// Corridor options.
    /// </summary>
    public interface IPropertiesCorridor
    {
        bool? CorridorEnabled { get; set; }
        int? CorridorTimeFadeDelay { get; set; }
    }

    /// <summary>
    /// DALI 207; the device reports nothing for it.
    /// </summary>
    public interface IPropertiesDali207
    {
    }

    /// <summary>
    /// DALI 207 DC; the device reports nothing for it.
    /// </summary>
    public interface IPropertiesDali207DC
    {
    }

    /// <summary>
    /// DALI 207 MC; the device reports nothing for it.
    /// </summary>
    public interface IPropertiesDali207MC
    {
    }

    /// <summary>
    /// DALI 209 physical colour temperature limits.
    /// </summary>
    public interface IPropertiesDali209
    {
        int? Dali209TCPhysicalCoolest { get; set; }
        int? Dali209TCPhysicalWarmest { get; set; }
    }

    /// <summary>
    /// Per-combination values of the DALI 207/209 configuration modes.
    /// </summary>
    public interface IPropertiesMultiConfigMode
    {
        byte? OneOf207 { get; set; }
        byte? TwoOf207 { get; set; }
        byte? ThreeOf207 { get; set; }
        byte? FourOf207 { get; set; }
        byte? OneOf209TC { get; set; }
        byte? TwoOf209TC { get; set; }
        byte? OneOf209RGBWAF { get; set; }
        byte? OneOf209RGBWAFPlusXY { get; set; }
        byte? OneOf207PlusOneOf209TC { get; set; }
        byte? DefaultConfigurationMode { get; set; }
    }

    /// <summary>
    /// APL limits, enabling and default mode.
    /// </summary>
    public interface IPropertiesAPL
    {
        int? APLMinPower { get; set; }
        int? APLMaxPower { get; set; }
        int? APLDefaultValue { get; set; }
        APLEnablingMode? APLEnablingMode { get; set; }
        APLDefaultMode? APLDefaultMode { get; set; }
    }

    /// <summary>
    /// UART channel range and protocol values.
    /// </summary>
    public interface IPropertiesUART
    {
        int? UARTMaxNumberOfChannels { get; set; }
        int? UARTMinNumberOfChannels { get; set; }
        int? UniDirectionalModbus { get; set; }
        int? BidirectionalModbus { get; set; }
        int? DALIOverUART { get; set; }
    }

    /// <summary>
    /// Programmable dipswitch settings and the AOC range they lie in.
    /// </summary>
    public interface IPropertiesDipswitch
    {
        int? NrOfProgDipswitchSettings { get; set; }
        int? DefaultCurrentSetting0 { get; set; }
        int? DefaultCurrentSetting1 { get; set; }
        int? DefaultCurrentSetting2 { get; set; }
        int? DefaultCurrentSetting3 { get; set; }
        int? DefaultCurrentSetting4 { get; set; }
        int? DefaultCurrentSetting5 { get; set; }
        int? DefaultCurrentSetting6 { get; set; }
        int? DefaultCurrentSetting7 { get; set; }
        int? AocMinCurrent { get; set; }
        int? AocMaxCurrent { get; set; }
    }
}
