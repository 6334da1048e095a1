/*
 * A flat property bag describing one device's capabilities, limits and settings, with no logic of
 * its own. It implements many feature property interfaces, so one instance can be handed out under
 * each of them while all views share the same stored values. Every member is an auto-property with
 * a public setter, filled by whatever builds the object and read by feature code. Most are
 * nullable, so null means the value was not given, which stays distinct from zero or false.
 * Collections start as null, not as empty lists.
 */
using System.Collections.Generic;
using DeviceLayerInterface.FeatureProperties;

namespace DeviceLayerInterface
{
    /// <summary>
    /// One object backs all these interfaces. A member that appears in more than one interface maps
    /// to the same single property, so a write through one view is seen by every other view.
    /// </summary>
    public class DeviceProperties :
        IDeviceProperties,
        IPropertiesAlo,
        IPropertiesAoc,
        IPropertiesAocMultiChannel,
        IPropertiesAocDualChannel,
        IPropertiesAocPwm,
        IPropertiesClo,
        IPropertiesCloMultiChannel,
        IPropertiesDali102,
        IPropertiesDiagnostics,
        IPropertiesDriverAddressing,
        IPropertiesDriverTemperatureProtection,
        IPropertiesDtlLock,
        IPropertiesDtlUnlock,
        IPropertiesDynadimmer,
        IPropertiesDynadimmerDualChannel,
        IPropertiesEmergency,
        IPropertiesInterfaceSelection,
        IPropertiesLineSwitch,
        IPropertiesLpt,
        IPropertiesLumiStep,
        IPropertiesMinDimLevel,
        IPropertiesMinDimLevel1To10V,
        IPropertiesMtpIndoor,
        IPropertiesMtpOutdoor,
        IPropertiesNtcOnLedSet,
        IPropertiesSelfContainedEmergency,
        IPropertiesSrBridgeLoadSpecification,
        IPropertiesStartFadeUpTime,
        IPropertiesStepDimming,
        IPropertiesSrPowerSupply,
        IPropertiesTunableWhite,
        IPropertiesFccRed,
        IPropertiesTxPower,
        IPropertiesTouchAndDim,
        IPropertiesCorridor,
        IPropertiesDali207,
        IPropertiesDali207DC,
        IPropertiesDali207MC,
        IPropertiesDali209,
        IPropertiesMultiConfigMode,
        IPropertiesAPL,
        IPropertiesUART,
        IPropertiesDipswitch
    {
        /// <summary>
        /// Min and max values come in separate nullable pairs throughout this class, and nothing
        /// here checks that a minimum stays at or below its maximum. Either side can be null alone.
        /// </summary>
        public int? AloValueMin { get; set; }

        public int? AloValueMax { get; set; }

        public int? AocMinCurrent { get; set; }

        public int? AocMaxCurrent { get; set; }

        public int? AocDefaultValue { get; set; }

        /// <summary>
        /// Enum-typed and nullable: null leaves the mode unspecified, instead of defaulting to the
        /// enum's zero value as a non-nullable enum would.
        /// </summary>
        public AocEnablingMode? AocEnablingMode { get; set; }

        public AocDefaultMode? AocDefaultMode { get; set; }

        public bool? ShowNtcOnLedSetWarningOnAocTab { get; set; }

        /// <summary>
        /// The per-channel current pairs below exist for channels one to six only. They are
        /// separate properties rather than a collection, so code reads them by name, not by index.
        /// Nothing here ties them to MultiChannelMaxNumberOfChannels.
        /// </summary>
        public int? MultiChannelMaxNumberOfChannels { get; set; }

        public int? MultiChannelMinNumberOfChannels { get; set; }

        public int? MultiChannelAocMinCurrentSum { get; set; }

        public int? MultiChannelAocMaxCurrentSum { get; set; }

        public int? MultiChannelAocMinCurrentChannel1 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel1 { get; set; }

        public int? MultiChannelAocMinCurrentChannel2 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel2 { get; set; }

        public int? MultiChannelAocMinCurrentChannel3 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel3 { get; set; }

        public int? MultiChannelAocMinCurrentChannel4 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel4 { get; set; }

        public int? MultiChannelAocMinCurrentChannel5 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel5 { get; set; }

        public int? MultiChannelAocMinCurrentChannel6 { get; set; }

        public int? MultiChannelAocMaxCurrentChannel6 { get; set; }

        /// <summary>
        /// An int?, not a bool, so it carries a number rather than a simple on or off.
        /// </summary>
        public int? MultiChannelAocEnableHide { get; set; }

        /// <summary>
        /// Default currents exist only for channels one and two, unlike the six min/max pairs
        /// above.
        /// </summary>
        public int? MultiChannelAocDefaultCurrentChannel1 { get; set; }

        public int? MultiChannelAocDefaultCurrentChannel2 { get; set; }

        /// <summary>
        /// Up to four current and pulse-width pairs follow as separate properties. Nothing here
        /// checks AocPwmNumberOfPoints against how many pairs are actually set.
        /// </summary>
        public int? AocPwmNumberOfPoints { get; set; }

        public int? AocPwmCurrentPoint1 { get; set; }

        public int? AocPwmPulseWidthPoint1 { get; set; }

        public int? AocPwmCurrentPoint2 { get; set; }

        public int? AocPwmPulseWidthPoint2 { get; set; }

        public int? AocPwmCurrentPoint3 { get; set; }

        public int? AocPwmPulseWidthPoint3 { get; set; }

        public int? AocPwmCurrentPoint4 { get; set; }

        public int? AocPwmPulseWidthPoint4 { get; set; }

        public int? BurninHoursClipInterval { get; set; }

        public int? MaxPowerLevel { get; set; }

        /// <summary>
        /// These four flags are plain bool, not nullable, so for a device that never sets them each
        /// reads as false.
        /// </summary>
        public bool IsLegacyOutdoor { get; set; }

        public bool IsHidDevice { get; set; }

        public bool IsControlDevice { get; set; }

        public bool IsLedDevice { get; set; }

        public int? MinimumDimLevel { get; set; }

        public int? MinimumAstValue { get; set; }

        public int? MaximumAstValue { get; set; }

        public ushort? AstUnit { get; set; }

        /// <summary>
        /// The Bi and Tri-line dim levels follow the same min/max pair pattern per line, with no
        /// cross-check between the pairs.
        /// </summary>
        public int? BiMinDimLevel { get; set; }

        public int? BiMaxDimLevel { get; set; }

        public int? TriLine1MinDimLevel { get; set; }

        public int? TriLine1MaxDimLevel { get; set; }

        public int? TriLine2MinDimLevel { get; set; }

        public int? TriLine2MaxDimLevel { get; set; }

        /// <summary>
        /// Nullable bools have three states: true, false, and null for not given. Callers must
        /// choose how null counts; for example, a test of == true treats null as false.
        /// </summary>
        public bool? StepDimmingHasEnabled { get; set; }

        public bool? HasSrPsuCurrentSelect { get; set; }

        public bool? HasSrPsuAutoDisable { get; set; }

        public bool? HasSrPsuHeartBeat { get; set; }

        public bool? HasSrPsuLastGasp { get; set; }

        public bool? SrPsuEnabled { get; set; }

        public bool? SrPsuCurrentSelect { get; set; }

        public bool? SrPsuAutoDisable { get; set; }

        public bool? SrPsuHBEnable { get; set; }

        public bool? SrPsuLastGaspEnable { get; set; }

        public int? MCDynadimNrOfScenes { get; set; }

        /// <summary>
        /// Display options typed as nullable enums; null leaves each one unspecified.
        /// </summary>
        public DynadimExtendedFadeTime? ShowExtendedFadetime { get; set; }

        public DynadimTimeBased? ShowTimeBased { get; set; }

        public DynadimTwBased? ShowTwBased { get; set; }

        public bool? ShowOverride { get; set; }

        public bool? ShowFadeTime { get; set; }

        public bool? ShowCctPower { get; set; }

        public int? DynadimMaxNumberOfScenes { get; set; }

        public bool? ClipToMinDimLevel { get; set; }

        public bool? HideEnable { get; set; }

        public bool? DtlHideShutdown { get; set; }

        public bool? DtlHideStopDim { get; set; }

        public int? MaxStartDim { get; set; }

        public int? MaxStopDim { get; set; }

        public int? MaxShutDown { get; set; }

        /// <summary>
        /// DtlLockSupported and DtlLockUnsupported are independent properties, so nothing keeps
        /// them opposite. Both can be true, both false, or either null.
        /// </summary>
        public bool? DtlLockSupported { get; set; }

        public bool? DtlLockUnsupported { get; set; }

        /// <summary>
        /// The TMax values and the Dtl values below are stored separately, and no code here relates
        /// one set to the other.
        /// </summary>
        public int? TMaxStart { get; set; }

        public int? TMaxStop { get; set; }

        public int? TMaxShutdown { get; set; }

        public int? DtlStartdim { get; set; }

        public int? DtlStopdim { get; set; }

        public int? DtlShutdown { get; set; }

        public int? DtlDimlevel { get; set; }

        public bool? DtlEnable { get; set; }

        public int? DiagnosticsMaximumNominalCurrent { get; set; }

        public int? MaxLedVoltage { get; set; }

        public int? NtcResistance { get; set; }

        public int? NtcBeta { get; set; }

        public int? DiagnosticsBinSetNumber { get; set; }

        public int? MainsStartingVoltage { get; set; }

        public int? MainsNominalLowVoltage { get; set; }

        public int? MainsNominalHighVoltage { get; set; }

        public int? MainsPerformanceLowVoltage { get; set; }

        public int? MainsPerformanceHighVoltage { get; set; }

        public bool? EmergencyHasEnabled { get; set; }

        public bool? EmergencyAllowDimmingAvailable { get; set; }

        public int? EmergencyMin { get; set; }

        public int? EmergencyMax { get; set; }

        public EmergencyLevelUnit? EmergencyLevelUnit { get; set; }

        public bool? LineSwitchHasEnabled { get; set; }

        public bool? LineSwitchShowNote2 { get; set; }

        public int? LineSwitchNote1HighVoltageMaxValue { get; set; }

        public bool? LineSwitchShowFadeOptions { get; set; }

        public bool? LineSwitchHasLevelTwo { get; set; }

        /// <summary>
        /// The 1-10V group pairs an integer range with separate per-curve selectable flags, so any
        /// number of curves can be marked selectable at the same time.
        /// </summary>
        public int? MinDimLvl1To10VMin { get; set; }

        public int? MinDimLvl1To10VMax { get; set; }

        public bool? MinDimLvl1To10VCurveSelection { get; set; }

        public bool? MinDimLvl1To10VHasEnabled { get; set; }

        public bool? MinDimLvl1To10VCurvedSelectable { get; set; }

        public bool? MinDimLvl1To8VLinearSelectable { get; set; }

        public bool? MinDimLvl1To9VLinearSelectable { get; set; }

        public bool? MinDimLvl1To8VLogSelectable { get; set; }

        public bool? MinDimLvl1To9VReversedLinearSelectable { get; set; }

        public bool? MinDimLvl0To5VReversedLinearSelectable { get; set; }

        public bool? HasDimToOff { get; set; }

        public bool? HasDimOffEnabled { get; set; }

        public bool? HasDimOffThreshold { get; set; }

        public bool? HasFadeOnFadeOff { get; set; }

        public bool? HasFastFade { get; set; }

        public int? MinDimCurrentLevel { get; set; }

        /// <summary>
        /// These four are int? values, not booleans, despite sharing the Has prefix with the flags
        /// above.
        /// </summary>
        public int? HasMinimumMinDimCurrentLevel { get; set; }

        public int? HasMaximumMinDimCurrentLevel { get; set; }

        public int? HasDefaultDimCurrentLevel { get; set; }

        public int? HasMinDimCurrentLevel { get; set; }
        
        public int? DimStartStopDelta { get; set; }

        public bool? ShutdownTemperatureMtpConfigurable { get; set; }

        public bool? HasLedLightEngines { get; set; }

        /// <summary>
        /// Five separate Ntc selectable flags sit beside NtcSelectedIndex. Nothing here checks that
        /// the index refers to a selectable entry.
        /// </summary>
        public bool? Ntc1Selectable { get; set; }

        public bool? Ntc2Selectable { get; set; }

        public bool? Ntc3Selectable { get; set; }

        public bool? Ntc4Selectable { get; set; }

        public bool? Ntc5Selectable { get; set; }

        public bool? MtpEnabled { get; set; }

        public bool? LightEnginesEnabled { get; set; }

        public int? NtcSelectedIndex { get; set; }

        /// <summary>
        /// Beta and Resistance are stored apart from NtcBeta and NtcResistance; each pair is set
        /// and read on its own.
        /// </summary>
        public int? Beta { get; set; }

        public int? Resistance { get; set; }

        public int? Startdim { get; set; }

        public int? Stopdim { get; set; }

        public int? Shutdown { get; set; }

        public int? Dimlevel { get; set; }

        public bool? Startstopdimhasvalue { get; set; }

        /// <summary>
        /// Plain bool, so it defaults to false when never set, unlike most flags in this class.
        /// </summary>
        public bool AccessLevelRequired { get; set; }

        public bool? SupportsZentevikTraceability { get; set; }

        public bool? SupportsOemReadoutProtection { get; set; }

        public bool? SupportsOemWriteProtection { get; set; }

        /// <summary>
        /// Also plain bool, unlike the nullable SupportsOem flags beside it.
        /// </summary>
        public bool SupportsWriteProtectionError { get; set; }

        public bool? AutoResetEnergyConsumedEnabled { get; set; }

        public StoreSubmbToNvram? StoreSubmbToNvram { get; set; }

        public bool? ResetToFactoryDefaultsEnabled { get; set; }

        public bool? FactoryLoggingEnabled { get; set; }

        public bool? FirmwareUpdateUsingUuFileEnabled { get; set; }

        public bool? FeatureSelling { get; set; }

        public bool? WelvilorPerFeatureSupported { get; set; }

        public bool? ResetToFactoryDefaultsViaCommand { get; set; }

        /// <summary>
        /// The major and minor parts are separate ints; either can be null on its own.
        /// </summary>
        public int? DaliMajorVersion { get; set; }

        public int? DaliMinorVersion { get; set; }

        public int? SelfContainedEmergencyBatteryType { get; set; }

        public bool? SelfContainedEmergencyBatteryTypeConfigurable { get; set; }

        /// <summary>
        /// Null until assigned. Code iterating this list must handle null, and an empty list is
        /// distinct from null.
        /// </summary>
        public List<string> AvailableInterfaces { get; set; }

        public bool? SupportsAmpDim { get; set; }

        public bool? SupportsMinDimLevel { get; set; }

        public bool? SupportsLineSwitch { get; set; }

        public int? LedSetMinResistorValue { get; set; }

        public int? LedSetMaxResistorValue { get; set; }

        public bool? ShowAocWarningOnNtcOnLedSetTab { get; set; }

        public int? SrbMaxPowerLimit { get; set; }

        public bool? SrbEnabledFeatures { get; set; }

        public bool? SrbHasEnabled { get; set; }

        public bool? MinLampDetectionDimLevelEnabled { get; set; }

        /// <summary>
        /// A mutable list returned by reference, so any view that changes its contents changes what
        /// every other view sees.
        /// </summary>
        public List<byte> LptTestIdMask { get; set; }

        public byte? NrOfDmxPersonalities { get; set; }

        /// <summary>
        /// The colour-temperature group gives the cool and warm ends a matching set of X, Y, Tc,
        /// rated lm and rated current. ushort values range from 0 to 65535 and byte values from 0
        /// to 255.
        /// </summary>
        public ushort? CctMinimumAoc { get; set; }
        public ushort? CctMaximumAoc { get; set; }
        public byte? CctLightOutputControlOptions { get; set; }
        public ushort? CoolX { get; set; }
        public ushort? CoolY { get; set; }
        public int? TcPhysicalCoolest { get; set; }
        public int? CoolRatedLm { get; set; }
        public int? CoolRatedCurrent { get; set; }
        public ushort? WarmX { get; set; }
        public ushort? WarmY { get; set; }
        public int? TcPhysicalWarmest { get; set; }
        public int? WarmRatedLm { get; set; }
        public int? WarmRatedCurrent { get; set; }
        public ushort? PowerOnTc { get; set; }
        public ushort? CoolAoc { get; set; }
        public ushort? WarmAoc { get; set; }
        public ushort? SystemFailureTc { get; set; }
        public byte? LightOutputOverTc { get; set; }
        public int? FlexTuneProperties { get; set; }

        public byte? FccRedWirelessInterfaces { get; set; }

        /// <summary>
        /// Same null-until-assigned and shared-reference rules as LptTestIdMask.
        /// </summary>
        public List<byte> FccRedTestIdMask { get; set; }

        /// <summary>
        /// sbyte, so both limits range from -128 to 127 and can be negative.
        /// </summary>
        public sbyte? TxPowerMinimum { get; set; }

        public sbyte? TxPowerMaximum { get; set; }

        public bool? TouchDimEnabled { get; set; }

        public bool? TouchDimTWEnabled { get; set; }

        public ushort? PowerOnCCT { get; set; }

        public bool? CorridorEnabled { get; set; }
        
        /// <summary>
        /// These three are byte? rather than bool?, so each holds a raw byte value, not only on or
        /// off.
        /// </summary>
        public byte? EnableDtlLock { get; set; }

        public byte? UnlockCommand { get; set; }

        public byte? LockStatus { get; set; }

        public int? CorridorTimeFadeDelay { get; set; }

        public byte? FastfadeTimelevel { get; set; }

        public int? CCTstepValue { get; set; }

        public byte? ConfigurationMode { get; set; }

        /// <summary>
        /// Byte values for the 207 and 209 configuration combinations, stored as separate
        /// properties. Nothing here ties ConfigurationMode or DefaultConfigurationMode to one of
        /// them.
        /// </summary>
        public byte? OneOf207 { get; set; }

        public byte? TwoOf207 { get; set; }

        public byte? ThreeOf207 { get; set; }

        public byte? FourOf207 { get; set; }

        public byte? OneOf209TC { get; set; }

        public byte? TwoOf209TC { get; set; }

        public byte? OneOf209RGBWAF { get; set; }

        public byte? OneOf209RGBWAFPlusXY { get; set; }

        public byte? OneOf207PlusOneOf209TC { get; set; }

        public byte? DefaultConfigurationMode { get; set; }

        public int? Dali209TCPhysicalCoolest { get; set; }

        public int? Dali209TCPhysicalWarmest { get; set; }

        /// <summary>
        /// The APL group repeats the Aoc pattern: a min, a max, a default value and two nullable
        /// enum modes.
        /// </summary>
        public int? APLMinPower { get; set; }

        public int? APLMaxPower { get; set; }

        public int? APLDefaultValue { get; set; }

        public APLEnablingMode? APLEnablingMode { get; set; }

        public APLDefaultMode? APLDefaultMode { get; set; }

        /// <summary>
        /// The UART group holds a channel-count range plus three separate int? values for the modes
        /// listed.
        /// </summary>
        public int? UARTMaxNumberOfChannels { get; set; }

        public int? UARTMinNumberOfChannels { get; set; }

        public int? UniDirectionalModbus { get; set; }

        public int? BidirectionalModbus { get; set; }

        public int? DALIOverUART { get; set; }

	    /// <summary>
	    /// NrOfProgDipswitchSettings sits beside eight fixed DefaultCurrentSetting properties,
	    /// numbered 0 to 7. Nothing here limits the count to eight.
	    /// </summary>
	    public int? NrOfProgDipswitchSettings { get; set; }

		public int? DefaultCurrentSetting0 { get; set; }

		public int? DefaultCurrentSetting1 { get; set; }

		public int? DefaultCurrentSetting2 { get; set; }

		public int? DefaultCurrentSetting3 { get; set; }

		public int? DefaultCurrentSetting4 { get; set; }

		public int? DefaultCurrentSetting5 { get; set; }

		public int? DefaultCurrentSetting6 { get; set; }

		public int? DefaultCurrentSetting7 { get; set; }
	}
}
