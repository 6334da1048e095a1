/*
 * Exposes a fixed catalogue of feature groups and answers name lookups over it. Each feature
 * property builds a new group object on every read. Two static tables are filled once, in textual
 * order, when the class is first used: _readableNames maps single setting keys to display long
 * names, and _features keeps one instance of most groups for searching. GetDisplayName reads the
 * key table and throws on an unknown key. The FeatureId and LongName lookups scan _features in
 * list order, take the first match and return null when nothing matches. An exception while either
 * table is built makes the whole class unusable.
 */
using System.Collections.Generic;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// Being static, the class has no instance state; the only shared state is the two readonly
    /// tables below, which the type initializer fills and no member shown here changes afterwards.
    /// </summary>
    public static class FeatureSet
	{
        /// <summary>
        /// Mask of the bits a four-channel fast fade time value uses; no file holds the number, so
        /// reading it throws.
        /// </summary>
        public static ulong Channel1FastFadeTimeMCVisibleBits =>
            throw new System.NotSupportedException("FeatureSet.Channel1FastFadeTimeMCVisibleBits");

        #region Features
        /// <summary>
        /// Like every property in this region, the getter calls the constructor on each read, so
        /// two reads give two distinct objects and nothing set on one is seen through the other.
        /// The objects held in _features are yet other instances, made once when the class is
        /// initialized.
        /// </summary>
        public static ActiLumeGeneralFeatures ActiLumeGeneral
		{
			get { return new ActiLumeGeneralFeatures(); }
		}

		public static ActiLumeModeFeatures ActiLumeMode
		{
			get { return new ActiLumeModeFeatures(); }
		}

		public static ActiLumeSceneFeatures ActiLumeScene
		{
			get { return new ActiLumeSceneFeatures(); }
		}

		public static ActiLumeWirelessGeneralFeatures ActiLumeWirelessGeneral
		{
			get { return new ActiLumeWirelessGeneralFeatures(); }
		}

		public static ActiLumeWirelessModeFeatures ActiLumeWirelessMode
			{
				get { return new ActiLumeWirelessModeFeatures(); }
			}
        
		public static ActiLumeWiredGeneralFeatures ActiLumeWiredGeneral
		{
			get { return new ActiLumeWiredGeneralFeatures(); }
		}

		public static ActiLumeWiredSceneFeatures ActiLumeWiredScene
			{
				get { return new ActiLumeWiredSceneFeatures(); }
			}

		/// <summary>
		/// Declared with the other ActiLume groups but appended as the very last entry of
		/// _features, so it loses any first-match tie with a group listed before it.
		/// </summary>
		public static ActiLumeWiredModeFeatures ActiLumeWiredMode
		{
			get { return new ActiLumeWiredModeFeatures(); }
		}

		public static ActiveCoolingFeatures ActiveCooling
		{
			get { return new ActiveCoolingFeatures(); }
		}

		public static AdjustableLightOutputFeatures Alo
		{
			get { return new AdjustableLightOutputFeatures(); }
		}

		public static AdjustableLightOutputMinFeatures AloMin
		{
			get { return new AdjustableLightOutputMinFeatures(); }
		}

		/// <summary>
		/// The property's type is named differently from the property, so each AmpDim.X expression
		/// in _readableNames calls this getter. Its seven entries read a key and a name each,
		/// constructing AmpDimFeatures fourteen times while the table is built; a constructor that
		/// throws there fails the type initializer.
		/// </summary>
		public static AmpDimFeatures AmpDim
		{
			get { return new AmpDimFeatures(); }
		}

		public static AmpDimLedFeatures AmpDimLed
		{
			get { return new AmpDimLedFeatures(); }
		}

		public static AocFeatures Aoc
		{
			get { return new AocFeatures(); }
		}

		public static AocMultiChannelFeatures AocMultiChannel
		{
			get { return new AocMultiChannelFeatures(); }
		}

		/// <summary>
		/// Listed near the end of _features, after TxPower, rather than beside Aoc and
		/// AocMultiChannel; the position matters only when another group reports the same FeatureId
		/// or LongName.
		/// </summary>
		public static AocDualChannelFeatures AocDualChannel
		{
			get { return new AocDualChannelFeatures(); }
		}

		public static AuxPowerSupplyFeatures AuxPowerSupply
			{
				get { return new AuxPowerSupplyFeatures(); }
			}

        public static APLFeatures Apl
        {
            get { return new APLFeatures(); }
        }
        
		public static BurnInFeatures BurnIn
		{
			get { return new BurnInFeatures(); }
		}

	    public static CctMultiChannelFeatures CctMultiChannel
	    {
	        get { return new CctMultiChannelFeatures(); }
	    }

		public static CloFeatures Clo
		{
			get { return new CloFeatures(); }
		}

		public static CloHidFeatures CloHid
		{
			get { return new CloHidFeatures(); }
		}

		public static CloLiteFeatures CloLite
		{
			get { return new CloLiteFeatures(); }
		}

		public static CloMultiChannelFeatures CloMultiChannel
		{
			get { return new CloMultiChannelFeatures(); }
		}

		public static CloDualChannelFeatures CloDualChannel
		{
			get { return new CloDualChannelFeatures(); }
		}

		public static CodedLightFeatures CodedLight
		{
			get { return new CodedLightFeatures(); }
		}

		public static CodedLightInjectorFeatures CodedLightInjector
		{
			get { return new CodedLightInjectorFeatures(); }
		}

		public static CodedLightPwmFeatures CodedLightPwm
		{
			get { return new CodedLightPwmFeatures(); }
		}

		public static CodedLightRandomizeFeatures CodedLightRandomize
		{
			get { return new CodedLightRandomizeFeatures(); }
		}

		public static CodedMainsFeatures CodedMains
		{
			get { return new CodedMainsFeatures(); }
		}

		public static CodedMainsReceiverFeatures CodedMainsReceiver
		{
			get { return new CodedMainsReceiverFeatures(); }
		}

		public static ComBoxFeatures ComBox
		{
			get { return new ComBoxFeatures(); }
		}

		public static ComBoxReadOnlyFeatures ComBoxReadOnly
		{
			get { return new ComBoxReadOnlyFeatures(); }
		}

		public static ControlsInterfaceSelectionFeatures ControlsInterfaceSelection
		{
			get { return new ControlsInterfaceSelectionFeatures(); }
		}

		public static CorridorModeFeatures CorridorMode
		{
			get { return new CorridorModeFeatures(); }
		}

		/// <summary>
		/// _readableNames takes twenty-six entries through this property: ten settings from
		/// PowerOnLevel to GearGroups plus Scene0 to Scene15. Each key and each name read builds
		/// its own Dali102Features.
		/// </summary>
		public static Dali102Features Dali102
		{
			get { return new Dali102Features(); }
		}

		public static Dali102DCFeatures Dali102DC
		{
			get { return new Dali102DCFeatures(); }
		}

		public static Dali102MCFeatures Dali102MC
		{
			get { return new Dali102MCFeatures(); }
		}

		public static Dali202Features Dali202
		{
			get { return new Dali202Features(); }
		}

		public static Dali207Features Dali207
		{
			get { return new Dali207Features(); }
		}

		public static Dali207DCFeatures Dali207DC
		{
			get { return new Dali207DCFeatures(); }
		}

		public static Dali207MCFeatures Dali207MC
		{
			get { return new Dali207MCFeatures(); }
		}

		/// <summary>
		/// The Dali209 scene keys are members separate from Dali102's Scene0 to Scene15, and both
		/// sets live in the same table, so their key strings must differ or the dictionary
		/// initializer throws.
		/// </summary>
		public static Dali209Features Dali209
		{
			get { return new Dali209Features(); }
		}

		public static DaliPowerSupplyFeatures DaliPowerSupply
		{
			get { return new DaliPowerSupplyFeatures(); }
		}

		public static DeviceInfoFeatures DeviceInfo
		{
			get { return new DeviceInfoFeatures(); }
		}

		/// <summary>
		/// Here the property and its type share a name, so in an expression such as
		/// DiagnosticsEmergency.FeatureId C# may bind to either the type or this property. It binds
		/// to the type when the member is static and to the property when it is an instance member;
		/// renaming either side can change which one is used.
		/// </summary>
		public static DiagnosticsEmergency DiagnosticsEmergency
		{
			get { return new DiagnosticsEmergency(); }
		}

		public static DiagnosticsFeatures Diagnostics
		{
			get { return new DiagnosticsFeatures(); }
		}

		public static DiagnosticsLed DiagnosticsLed
		{
			get { return new DiagnosticsLed(); }
		}

	    public static DiagnosticsLedSubset1 DiagnosticsLedSubset1
        {
	        get { return new DiagnosticsLedSubset1(); }
	    }

	    public static DiagnosticsLedSubset2 DiagnosticsLedSubset2
        {
	        get { return new DiagnosticsLedSubset2(); }
	    }

	    public static DiagnosticsLedSubset3 DiagnosticsLedSubset3
        {
	        get { return new DiagnosticsLedSubset3(); }
	    }

	    public static DiagnosticsLedSubset4 DiagnosticsLedSubset4
        {
	        get { return new DiagnosticsLedSubset4(); }
	    }

		public static DiagnosticsMotorController DiagnosticsMotorController
		{
			get { return new DiagnosticsMotorController(); }
		}

		public static DiiAActiveEnergy DiiAActiveEnergy
		{
			get { return new DiiAActiveEnergy(); }
		}

		public static DiiAApparentEnergy DiiAApparentEnergy
		{
			get { return new DiiAApparentEnergy(); }
		}

		public static DiiALoadSideEnergy DiiALoadSideEnergy
		{
			get { return new DiiALoadSideEnergy(); }
		}

		public static DiiAEnergyMeter DiiAEnergyMeter
		{
			get { return new DiiAEnergyMeter(); }
		}

		public static DiiADiagnostics DiiADiagnostics
		{
			get { return new DiiADiagnostics(); }
		}

		public static DiiADiagnosticsControlGear DiiADiagnosticsControlGear
		{
			get { return new DiiADiagnosticsControlGear(); }
		}

		public static DiiADiagnosticsLightSource DiiADiagnosticsLightSource
		{
			get { return new DiiADiagnosticsLightSource(); }
		}

		public static DiiADiagnosticsLuminaireMaintenance DiiADiagnosticsLuminaireMaintenance
		{
			get { return new DiiADiagnosticsLuminaireMaintenance(); }
		}

		public static DloDlsFeatures DloDls
		{
			get { return new DloDlsFeatures(); }
		}

		public static DynadimLedFeatures DynadimLed
		{
			get { return new DynadimLedFeatures(); }
		}

		public static DynadimFeatures Dynadim
		{
			get { return new DynadimFeatures(); }
		}

		/// <summary>
		/// Returns DynadimMultiChannelFeatures under the name DynadimmerDualChannel. _features
		/// lists it by this name, so a rename must change that entry too.
		/// </summary>
		public static DynadimMultiChannelFeatures DynadimmerDualChannel
		{
			get { return new DynadimMultiChannelFeatures(); }
		}

		public static DriverAddressing DriverAddressing
		{
			get { return new DriverAddressing(); }
		}

		public static DriverTemperatureProtection DriverTemperatureProtection
		{
			get { return new DriverTemperatureProtection(); }
		}

		/// <summary>
		/// DtlLock and DtlUnlock (next) have no entry in _features, so the FeatureId and LongName
		/// lookups return null for them. DtlUnlock is still read for two keys of _readableNames.
		/// </summary>
		public static DtlLock DtlLock
		{
			get { return new DtlLock(); }
		}

		public static DtlUnlock DtlUnlock
		{
			get { return new DtlUnlock(); }
		}

		public static DwellTimeFeatures DwellTime
		{
			get { return new DwellTimeFeatures(); }
		}

		public static EcoFactoryLinkFeatures EcoFactoryLink
		{
			get { return new EcoFactoryLinkFeatures(); }
		}

		public static EmergencyFeatures Emergency
		{
			get { return new EmergencyFeatures(); }
		}

		public static EndOfLifeIndicationFeatures Eol
		{
			get { return new EndOfLifeIndicationFeatures(); }
		}

		public static EnergyMeterFeatures EnergyMeter
		{
			get { return new EnergyMeterFeatures(); }
		}

		public static FccFeatures Fcc
		{
			get { return new FccFeatures(); }
		}

		public static FccRedFeatures FccRed
		{
			get { return new FccRedFeatures(); }
		}

        public static FieldTaskTuning FieldTaskTuning
        {
            get { return new FieldTaskTuning(); }
        }

        public static FttOsdh FttOsdh
        {
            get { return new FttOsdh(); }
        }

	    public static GenericLampSelectionFeatures GenericLampSelection
        {
	        get { return new GenericLampSelectionFeatures(); }
	    }

	    public static InterfaceSelectionFeatures InterfaceSelection
        {
	        get { return new InterfaceSelectionFeatures(); }
	    }

	    public static LampSelectionFeatures LampSelection
		{
			get { return new LampSelectionFeatures(); }
		}

		public static Lcu2070Features Lcu2070
		{
			get { return new Lcu2070Features(); }
		}

		public static Lcu2071Features Lcu2071
		{
			get { return new Lcu2071Features(); }
		}

	    public static LineSwitchFeatures LineSwitch
	    {
	        get { return new LineSwitchFeatures(); }
	    }

	    public static LptFeatures Lpt
		{
			get { return new LptFeatures(); }
		}

		public static ZenmetixFeatures Zenmetix
		{
			get { return new ZenmetixFeatures(); }
		}

		public static LumiStepFeatures LumiStep
		{
			get { return new LumiStepFeatures(); }
		}

		public static MinDimLevelFeatures MinDimLevel
		{
			get { return new MinDimLevelFeatures(); }
		}

		public static MinDimLevelOneToTenVoltFeatures MinDimLevelOneToTenVolt
		{
			get { return new MinDimLevelOneToTenVoltFeatures(); }
		}

		public static MotorControlFeatures MotorControl
		{
			get { return new MotorControlFeatures(); }
		}

		public static MtpIndoorFeatures MtpIndoor
		{
			get { return new MtpIndoorFeatures(); }
		}

		public static MtpOutdoorFeatures MtpOutdoor
		{
			get { return new MtpOutdoorFeatures(); }
		}

		public static MtpLiteFeatures MtpLite
		{
			get { return new MtpLiteFeatures(); }
		}

		public static MultiConfigModeFeatures MultiConfigMode
		{
			get { return new MultiConfigModeFeatures(); }
		}

		public static NtcOnLedSetFeatures NtcOnLedSet
		{
			get { return new NtcOnLedSetFeatures(); }
		}

		/// <summary>
		/// Its one entry in _readableNames uses OccAutoTimeDisplayLongName as both key and value,
		/// so GetDisplayName hands that text back unchanged.
		/// </summary>
		public static OccupancyDaylight OccupancyDaylight
		{
			get { return new OccupancyDaylight(); }
		}

		public static OemTraceability OemTraceability
		{
			get { return new OemTraceability(); }
		}

	    public static OsGlbFeatures OsGlb
	    {
	        get { return new OsGlbFeatures(); }
	    }

		public static WelvilorFeatures Welvilor
		{
			get { return new WelvilorFeatures(); }
		}

		public static PowerBoxFeatures PowerBox
		{
			get { return new PowerBoxFeatures(); }
		}

		public static ProgrammableDipswitchSettings Dipswitch
		{
			get { return new ProgrammableDipswitchSettings(); }
		}

	    public static QuickLampStartFeatures QuickLampStart
	    {
	        get { return new QuickLampStartFeatures(); }
	    }
        
		public static RemoteSoftwareUpdateFeature RemoteSoftwareUpdate
		{
			get { return new RemoteSoftwareUpdateFeature(); }
		}

		public static ResetModulesValuesCommandFeature ResetModulesValuesCommand
		{
			get { return new ResetModulesValuesCommandFeature(); }
		}

		public static StartUpFadeTimeFeatures StartUpFadeTime
		{
			get { return new StartUpFadeTimeFeatures(); }
		}

		public static SoftwareUpdateFeature SoftwareUpdate
		{
			get { return new SoftwareUpdateFeature(); }
		}

		public static SrBridgeLoadSpecificationFeatures SrBridgeLoadSpecification
            {
                get { return new SrBridgeLoadSpecificationFeatures(); }
            }

		public static SrBridgeRelaySwitchedOutputFeature SrBridgeRelaySwitchedOutput
            {
                get { return new SrBridgeRelaySwitchedOutputFeature(); }
            }

		public static SrBridgeZtvOutputFeature SrBridgeZtvOutput
            {
                get { return new SrBridgeZtvOutputFeature(); }
            }

		public static SrPowerSupplyFeatures SrPowerSupply
		{
			get { return new SrPowerSupplyFeatures(); }
		}

		public static StepDimmingFeature StepDimming
		{
			get { return new StepDimmingFeature(); }
		}

		/// <summary>
		/// Supplies three keys to _readableNames. Two of them, TouchAndDim and TWEnabled, map to
		/// the same GetTouchAndDimDisplayLongName text.
		/// </summary>
		public static TouchAndDimFeatures TouchAndDim
		{
			get { return new TouchAndDimFeatures(); }
		}

		/// <summary>
		/// The largest contributor to _readableNames, with thirty entries. Each key and each name
		/// is read through this getter, so building that table constructs TunableWhiteFeatures
		/// sixty times.
		/// </summary>
		public static TunableWhiteFeatures TunableWhite
		{
			get { return new TunableWhiteFeatures(); }
		}

		public static TxPowerFeatures TxPower
		{
			get { return new TxPowerFeatures(); }
		}

        public static SelfContainedEmergencyFeatures SelfContainedEmergency
        {
            get { return new SelfContainedEmergencyFeatures(); }
        }

	    public static UARTControlInterfaceFeatures UART
	    {
	        get { return new UARTControlInterfaceFeatures(); }
	    }

	    public static WorkingHoursFeatures WorkingHours
		{
			get { return new WorkingHoursFeatures(); }
		}

		/// <summary>
		/// LedIndoorProp and ControlsIndoorProp (next) return product-property types, yet both sit
		/// in _features. They must therefore implement IFeatures and take part in the id and
		/// long-name searches like any feature group.
		/// </summary>
		public static LedIndoorProductProperties LedIndoorProp
		{
			get { return new LedIndoorProductProperties(); }
		}

		public static ControlsProductProperties ControlsIndoorProp
		{
			get { return new ControlsProductProperties(); }
		}

		#endregion Features

		/// <summary>
		/// Feature version of features that only exist in version 1, such as the legacy diagnostics.
		/// </summary>
		public const int FeatureOnlyFeatureVersion1 = 1;

		/// <summary>
		/// Built once by the type initializer through a collection initializer, which calls Add for
		/// each pair. A key that appears twice makes Add throw ArgumentException, and every later
		/// use of the class then fails with TypeInitializationException. Keys use the default
		/// string comparer, so matching is ordinal and case-sensitive. Entries written as AmpDim.X
		/// or CodedLightPwm.X go through the feature properties, so each read builds a throwaway
		/// group object. A constructor or name getter that throws here breaks the whole class.
		/// </summary>
		private static readonly Dictionary<string, string> _readableNames = new Dictionary<string, string>()
        {
            {ComBoxFeatures.StaticLight_ST, ComBoxFeatures.GetStaticLightDisplayLongName()},
            {ComBoxFeatures.AbsoluteModulationLevel_BD, ComBoxFeatures.GetAbsoluteModulationLevelDisplayLongName()},
            {StepDimmingFeature.StepDimmingLevelCount_BW, StepDimmingFeature.GetStepDimmingFeatureCountDisplayLongName()},
            {CorridorModeFeatures.EnablePhaseModulatedCorridorMode_BR, CorridorModeFeatures.GetEnablePhaseModulatedCorridorModeDisplayLongName()},
            {DiagnosticsLed.FeatureId, DiagnosticsLed.GetLedDiagnosticsDisplayLongName()},
            {DiagnosticsEmergency.FeatureId, DiagnosticsEmergency.GetLedDiagnosticsDisplayLongName()},
            {DiagnosticsLedSubset1.FeatureId, DiagnosticsLedSubset1.GetLedDiagnosticsDisplayLongName()},
            {DiagnosticsLedSubset2.FeatureId, DiagnosticsLedSubset2.GetLedDiagnosticsDisplayLongName()},
            {DiagnosticsLedSubset3.FeatureId, DiagnosticsLedSubset3.GetLedDiagnosticsDisplayLongName()},
            {DiagnosticsLedSubset4.FeatureId, DiagnosticsLedSubset4.GetLedDiagnosticsDisplayLongName()},
            {AmpDim.AmplitudeDimming_AD, AmpDim.GetAmpDimDisplayLongName()},
            {AmpDim.MinimumDimmingLevel_AE, AmpDim.GetMinimumLevelDisplayLongName()},
            {AmpDim.MaximumDimmingLevel_AF, AmpDim.GetMaximumLevelDisplayLongName()},
            {AmpDim.FadeUpTime_AH, AmpDim.GetFadeUpTimeDisplayLongName()},
            {AmpDim.FadeDownTime_AI, AmpDim.GetFadeDownTimeDisplayLongName()},
            {AmpDim.DefaultDimLevel_AJ, AmpDim.GetDefaultDimmingDisplayLongName()},
            {AmpDim.DirectOutputDimMode_AK, AmpDim.GetDirectOutputModeDisplayLongName()},
            {AmpDimLed.FeatureId, AmpDimLed.GetAmpDimLedDisplayLongName()},
            {TouchAndDim.TouchAndDim, TouchAndDim.GetTouchAndDimDisplayLongName()},
            {DynadimLed.FeatureId, DynadimLed.GetDynadimLedDisplayLongName()},
            {OsGlb.OccupancySharingEnabled, OsGlb.GetOccShareEnableDisplayLongName()},
            {OccupancyDaylight.OccAutoTimeDisplayLongName, OccupancyDaylight.OccAutoTimeDisplayLongName},
            {CodedLightPwm.PwmDutyCycleValues, CodedLightPwm.GetPwmDutyCycleValuesDisplayLongName()},
            {CodedLightPwm.CalibratedLedCurrent, CodedLightPwm.GetCalibratedLedCurrentDisplayLongName()},
            {CodedLightPwm.ReferenceVoltage, CodedLightPwm.GetReferenceVoltageDisplayLongName()},
            {CodedLightPwm.ConfigurationCrc, CodedLightPwm.GetConfigurationCrcDisplayLongName()},
            {CodedLightPwm.PwmOffsets10Percent, CodedLightPwm.GetPwmOffsets10PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets20Percent, CodedLightPwm.GetPwmOffsets20PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets30Percent, CodedLightPwm.GetPwmOffsets30PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets40Percent, CodedLightPwm.GetPwmOffsets40PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets50Percent, CodedLightPwm.GetPwmOffsets50PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets60Percent, CodedLightPwm.GetPwmOffsets60PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets70Percent, CodedLightPwm.GetPwmOffsets70PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets80Percent, CodedLightPwm.GetPwmOffsets80PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets90Percent, CodedLightPwm.GetPwmOffsets90PercentDisplayLongName()},
            {CodedLightPwm.PwmOffsets100Percent, CodedLightPwm.GetPwmOffsets100PercentDisplayLongName()},
            {CodedLightPwm.Offset10To50Crc, CodedLightPwm.GetOffset10To50CrcDisplayLongName()},
            {CodedLightPwm.Offset60To100Crc, CodedLightPwm.GetOffset60To100CrcDisplayLongName()},
            {CodedLightPwm.PwmOffsetsValues, CodedLightPwm.GetPwmOffsetsValuesDisplayLongName()},
            {OemTraceability.OemGtin, OemTraceability.GetOemGtinDisplayLongName()},
            {OemTraceability.OemIdentificationNumber, OemTraceability.GetOemIdentificationNumberDisplayLongName()},
            {OemTraceability.FormatIdentifier, OemTraceability.GetOemFormatIdentifierDisplayLongName()},
            {OemTraceability.AdditionalInfo, OemTraceability.GetOemAdditionalInfoDisplayLongName()},
            {OemTraceability.UseDeviceUid, OemTraceability.GetUseDeviceUidDisplayLongName()},
            {Dali102.PowerOnLevel, Dali102.GetPowerOnLevelDisplayLongName()},
            { Dali102.SystemFailureLevel, Dali102.GetSystemFailureLevelDisplayLongName()},
            {Dali102.MinLevel, Dali102.GetMinDimDaliLevelDisplayLongName()},
            {Dali102.MaxLevel, Dali102.GetMaxLevelDisplayLongName()},
            {Dali102.FadeRate, Dali102.GetFadeRateDisplayLongName()},
            {Dali102.ExtendedFadeTimeBase, Dali102.GetExtendedFadingTimeBaseDisplayLongName()},
            {Dali102.ExtendedFadeTimeMultiplier, Dali102.GetExtendedFadingTimeMultiplierDisplayLongName()},
            {Dali102.ShortAddress, Dali102.GetShortAddressDisplayLongName()},
            {Dali102.OperatingMode, Dali102.GetOperatingModeDisplayLongName()},
            {Dali102.GearGroups, Dali102.GetGroupMembershipDisplayLongName()},
            {Dali102.Scene0, Dali102.GetScene0DisplayLongName()},
            {Dali102.Scene1, Dali102.GetScene1DisplayLongName()},
            {Dali102.Scene2, Dali102.GetScene2DisplayLongName()},
            {Dali102.Scene3, Dali102.GetScene3DisplayLongName()},
            {Dali102.Scene4, Dali102.GetScene4DisplayLongName()},
            {Dali102.Scene5, Dali102.GetScene5DisplayLongName()},
            {Dali102.Scene6, Dali102.GetScene6DisplayLongName()},
            {Dali102.Scene7, Dali102.GetScene7DisplayLongName()},
            {Dali102.Scene8, Dali102.GetScene8DisplayLongName()},
            {Dali102.Scene9, Dali102.GetScene9DisplayLongName()},
            {Dali102.Scene10, Dali102.GetScene10DisplayLongName()},
            {Dali102.Scene11, Dali102.GetScene11DisplayLongName()},
            {Dali102.Scene12, Dali102.GetScene12DisplayLongName()},
            {Dali102.Scene13, Dali102.GetScene13DisplayLongName()},
            {Dali102.Scene14, Dali102.GetScene14DisplayLongName()},
            {Dali102.Scene15, Dali102.GetScene15DisplayLongName()},
            {Dali102MC.ChannelThreeSettings_MC, Dali102MC.GetChannelThreeSettings_MCDisplayLongName()},
            {Dali102MC.ChannelFourSettings_MC, Dali102MC.GetChannelFourSettings_MCDisplayLongName()},
            {Dali202.EmergencyLevel, Dali202.EmergencyLevelDisplayLongName},
            {Dali202.ProlongTime, Dali202.ProlongTimeDisplayLongName},
            {Dali202.FunctionTestInterval, Dali202.FunctionTestIntervalDisplayLongName},
            {Dali202.DurationTestInterval, Dali202.DurationTestIntervalDisplayLongName},
            {Dali202.TestExecutionTimeout, Dali202.TestExecutionTimeoutDisplayLongName},
            {Dali202.LampEmergencyTime, Dali202.LampEmergencyTimeDisplayLongName},
            {Dali202.LampTotalOperationTime, Dali202.LampTotalOperationTimeDisplayLongName},
            {Lcu2070.GroupValues, Lcu2070.GetGroupValuesDisplayLongName()},
            {Lcu2070.RedGroupSettings, Lcu2070.GetRedGroupSettingsDisplayLongName()},
            {Lcu2070.PurpleGroupSettings, Lcu2070.GetPurpleGroupSettingsDisplayLongName()},
            {Lcu2070.GreenGroupSettings, Lcu2070.GetGreenGroupSettingsDisplayLongName()},
            {Lcu2070.YellowGroupSettings, Lcu2070.GetYellowGroupSettingsDisplayLongName()},
            {Lcu2071.SceneValues, Lcu2071.GetSceneValuesDisplayLongName()},
            {Lcu2071.RedSceneSettings, Lcu2071.GetRedSceneSettingsDisplayLongName()},
            {Lcu2071.PurpleSceneSettings, Lcu2071.GetPurpleSceneSettingsDisplayLongName()},
            {Lcu2071.GreenSceneSettings, Lcu2071.GetGreenSceneSettingsDisplayLongName()},
            {Lcu2071.YellowSceneSettings, Lcu2071.GetYellowSceneSettingsDisplayLongName()},
            {DriverTemperatureProtection.StartDim, DriverTemperatureProtection.GetStartDimDisplayLongName()},
            {DriverTemperatureProtection.StopDim, DriverTemperatureProtection.GetStopDimDisplayLongName()},
            {DriverTemperatureProtection.ShutDown, DriverTemperatureProtection.GetShutDownDisplayLongName()},
            {DriverTemperatureProtection.TemperatureValues, DriverTemperatureProtection.GetTemperatureValuesDisplayLongName()},
            {DtlUnlock.UnlockCommand, DtlUnlock.GetUnlockCommandDisplayLongName()},
            {DtlUnlock.LockStatus, DtlUnlock.GetLockStatusDisplayLongName() },
            {DloDls.Switching, DloDls.GetSwitchingDisplayLongName()},
            {OsGlb.GroupLightBehavior, OsGlb.GetGroupLightBehaviorDisplayLongName()},
            {SrBridgeZtvOutput.ZtvCurveSelection, SrBridgeZtvOutput.GetZtvCurveSelectionDisplayLongName()},
            {SrBridgeZtvOutput.UserSpecifiedCurves, SrBridgeZtvOutput.GetUserSpecifiedCurvesDisplayLongName()},
            {CodedMainsReceiver.ControlOutput, CodedMainsReceiver.GetControlOutputDisplayLongName()},
            {SrBridgeRelaySwitchedOutput.RelayBehavior, SrBridgeRelaySwitchedOutput.GetRelayBehaviorDisplayLongName()},
            {DwellTime.Active, DwellTime.GetActiveDisplayLongName()},
            {LineSwitch.LevelTwoEnabled, LineSwitch.GetLevelTwoEnabledDisplayLongName()},
            {LineSwitch.LevelTwoDelayTime, LineSwitch.GetLevelTwoDelayTimeDisplayLongName()},
            {LineSwitch.LevelTwoValue, LineSwitch.GetLevelTwoValueDisplayLongName()},
            {Diagnostics.FeatureId, Diagnostics.GetDiagnosticsDisplayLongName()},
            {MinDimLevelOneToTenVolt.DimToOffValues, MinDimLevelOneToTenVolt.DimToOffValuesDisplayLongName },
            {MinDimLevelOneToTenVolt.FastFadeValues, MinDimLevelOneToTenVolt.FastFadeValuesDisplayLongName },
            {MinDimLevelOneToTenVolt.MinDimCurrentLevel, MinDimLevelOneToTenVolt.MinDimCurrentLevelDisplayLongName},
            {Aoc.PwmCtrl, Aoc.GetPwmCtrlDisplayLongName()},
            {Aoc.PwmPulseWidth, Aoc.GetPwmPulseWidthDisplayLongName()},
            {Aoc.PwmPeriod, Aoc.GetPwmPeriodDisplayLongName()},
            {SelfContainedEmergency.EmBatteryCapacity, SelfContainedEmergency.GetEmBatteryCapacityDisplayLongName()},
            {SelfContainedEmergency.EmBatteryType, SelfContainedEmergency.GetEmBatteryTypeDisplayLongName()},
            {DriverAddressing.Personality, DriverAddressing.GetPersonalityDisplayLongName()},
            {SrPowerSupply.SrPsuCurrentSelect, SrPowerSupply.GetSrPsuCurrentSelectDisplayLongName()},
            {SrPowerSupply.SrPsuAutoDisable, SrPowerSupply.GetSrPsuAutoDisableDisplayLongName()},
            {SrPowerSupply.SrPsuHeartBeat, SrPowerSupply.GetSrPsuHeartBeatDisplayLongName()},
            {SrPowerSupply.SrPsuLastGasp, SrPowerSupply.GetSrPsuLastGaspDisplayLongName()},
            {AuxPowerSupply.AuxSupplyVoltage, AuxPowerSupply.GetAuxPowerSupplyDisplayLongName()},
            {TunableWhite.ConfigurationMethod, TunableWhite.GetConfigurationMethodDisplayLongName()},
            {TunableWhite.CoolX, TunableWhite.GetCoolXLongName()},
            {TunableWhite.CoolY, TunableWhite.GetCoolYLongName()},
            {TunableWhite.TcPhysicalCoolest, TunableWhite.GetTcPhysicalCoolestLongName()},
            {TunableWhite.CoolRatedLm, TunableWhite.GetCoolRatedLmLongName()},
            {TunableWhite.CoolRatedCurrent, TunableWhite.GetCoolRatedCurrentLongName()},
            {TunableWhite.WarmX, TunableWhite.GetWarmXLongName()},
            {TunableWhite.WarmY, TunableWhite.GetWarmYLongName()},
            {TunableWhite.TcPhysicalWarmest, TunableWhite.GetTcPhysicalWarmestLongName()},
            {TunableWhite.WarmRatedLm, TunableWhite.GetWarmRatedLmLongName()},
            {TunableWhite.WarmRatedCurrent, TunableWhite.GetWarmRatedCurrentLongName()},
            {TunableWhite.LightOutputOverTc, TunableWhite.GetLightOutputOverTcLongName()},
            {TunableWhite.PowerOnTc, TunableWhite.GetPowerOnTcLongName()},
            {TunableWhite.CoolAOC, TunableWhite.GetCoolAOCLongName()},
            {TunableWhite.WarmAOC, TunableWhite.GetWarmAOCLongName()},
            {TunableWhite.DutyCycles, TunableWhite.GetDutyCyclesLongName()},
            {TunableWhite.DutyCycle, TunableWhite.GetDutyCycleLongName()},
            {TunableWhite.Mirek, TunableWhite.GetMirekLongName()},
            {TunableWhite.TcCoolest, TunableWhite.GetTcCoolestName()},
            {TunableWhite.TcWarmest, TunableWhite.GetTcWarmestName()},
            {TunableWhite.SystemFailureTc, TunableWhite.GetSystemFailureTcName()},
            {TunableWhite.CoolTc, TunableWhite.GetCoolTcName()},
            {TunableWhite.WarmTc, TunableWhite.GetWarmTcName()},
            {TunableWhite.CoolLedLm, TunableWhite.GetCoolLedLmName()},
            {TunableWhite.WarmLedLm, TunableWhite.GetWarmLedLmName()},
            {TunableWhite.CoolLedAoc, TunableWhite.GetCoolLedAocName()},
            {TunableWhite.WarmLedAoc, TunableWhite.GetWarmLedAocName()},
            {TunableWhite.TcOffset, TunableWhite.GetTcOffsetName()},
            {TunableWhite.TcOffsetValues, TunableWhite.GetTcOffsetValuesName()},
            {TunableWhite.FlexTuneProperties, TunableWhite.GetFlexTunePropertiesName()},
            {FccRed.FRTExecutionState, FccRed.GetFRTExecutionError()},
            {FccRed.FRTTestId, FccRed.GetFRTTestId()},
            {FccRed.WirelessInterface, FccRed.GetWirelessIntefaceName()},
            {FccRed.Channel, FccRed.GetWirelessChannelName()},
            {FccRed.LightLevel, FccRed.GetWirelessLightLevelName()},
            {TxPower.TxPower, TxPower.GetTxPowerName()},
            {TouchAndDim.TWEnabled, TouchAndDim.GetTouchAndDimDisplayLongName()},
            {TouchAndDim.PowerOnCCT, TouchAndDim.GetTouchAndDimPowerOnCCTDisplayLongName()},
            {Dali207.FastFadeTime, Dali207.GetFastFadeTimeDisplayLongName()},
            {Dali207.DimmingCurve, Dali207.GetDimmingCurveDisplayLongName()},
            {Dali209.PowerOnCCTDali209, Dali209.GetPowerOnCCTDisplayLongName()},
            {Dali209.SystemFailureCCT, Dali209.GetSystemFailureCCTDisplayLongName()},
            {Dali209.CCTCoolest, Dali209.GetCCTCoolestDisplayLongName()},
            {Dali209.CCTWarmest, Dali209.GetCCTWarmestDisplayLongName()},
            {Dali209.CCTStep, Dali209.GetCCTStepDisplayLongName()},
            {Dali209.Scene0Dali209, Dali209.GetScene0DisplayLongName()},
            {Dali209.Scene1Dali209, Dali209.GetScene1DisplayLongName()},
            {Dali209.Scene2Dali209, Dali209.GetScene2DisplayLongName()},
            {Dali209.Scene3Dali209, Dali209.GetScene3DisplayLongName()},
            {Dali209.Scene4Dali209, Dali209.GetScene4DisplayLongName()},
            {Dali209.Scene5Dali209, Dali209.GetScene5DisplayLongName()},
            {Dali209.Scene6Dali209, Dali209.GetScene6DisplayLongName()},
            {Dali209.Scene7Dali209, Dali209.GetScene7DisplayLongName()},
            {Dali209.Scene8Dali209, Dali209.GetScene8DisplayLongName()},
            {Dali209.Scene9Dali209, Dali209.GetScene9DisplayLongName()},
            {Dali209.Scene10Dali209, Dali209.GetScene10DisplayLongName()},
            {Dali209.Scene11Dali209, Dali209.GetScene11DisplayLongName()},
            {Dali209.Scene12Dali209, Dali209.GetScene12DisplayLongName()},
            {Dali209.Scene13Dali209, Dali209.GetScene13DisplayLongName()},
            {Dali209.Scene14Dali209, Dali209.GetScene14DisplayLongName()},
            {Dali209.Scene15Dali209, Dali209.GetScene15DisplayLongName()},
            {MultiConfigMode.ConfigurationMode, MultiConfigMode.GetConfigurationModeDisplayLongName()},
            {MultiConfigMode.MultiConfigValues, MultiConfigMode.GetMultiConfigValuesName()},
            {MultiConfigMode.DefaultConfigurationMode, MultiConfigMode.GetDefaultConfigurationModeName()},
            {MultiConfigMode.OneOf207, MultiConfigMode.GetOneOf207ModeName()},
            {MultiConfigMode.TwoOf207, MultiConfigMode.GetTwoOf207ModeName()},
            {MultiConfigMode.ThreeOf207, MultiConfigMode.GetThreeOf207ModeName()},
            {MultiConfigMode.FourOf207, MultiConfigMode.GetFourOf207ModeName()},
            {MultiConfigMode.OneOf209TC, MultiConfigMode.GetOneOf209TCModeName()},
            {MultiConfigMode.TwoOf209TC, MultiConfigMode.GetTwoOf209TCModeName()},
            {MultiConfigMode.OneOf209RGBWAF, MultiConfigMode.GetOneOf209RGBWAFModeName()},
            {MultiConfigMode.OneOf209RGBWAFPlusXY, MultiConfigMode.GetOneOf209RGBWAFPlusXYModeName()},
            {MultiConfigMode.OneOf207PlusOneOf209TC, MultiConfigMode.GetOneOf207PlusOneOf209TCModeName()},
            // Dali207DC's channel fast fade time and dimming curve keys are the same as Dali207's
            // ("FastFadeTime", "DimmingCurve"), which have their entries above; a second entry per
            // key would make the type initializer throw.
            {Dali207DC.Channel1Dali207DC, Dali207DC.GetChannel1Dali207DCDisplayLongName()},
            {Dali207DC.Channel2Dali207DC, Dali207DC.GetChannel2Dali207DCDisplayLongName()},
            {Dali207DC.Dali207DCChannelValues, Dali207DC.GetDali207DCChannelValuesDisplayLongName()},
            {SrBridgeLoadSpecification.MinimumLampDetectionDimLevelEnabled, SrBridgeLoadSpecification.GetMinimumLampDetectionDimLevelEnabledDisplayLongName()},
            {UART.NumberOfActiveChannels, UART.GetNumberOfActiveChannelsDisplayLongName()},
            {UART.ControlProtocol, UART.GetControlProtocolDisplayLongName()},
            {UART.FailureDetectionTimeout, UART.GetFailureDetectionTimeoutDisplayLongName()},
            {UART.SlaveAddress, UART.GetSlaveAddressDisplayLongName()},
            {Dipswitch.Settings, Dipswitch.GetSettingsDisplayLongName()},
            {Dipswitch.NrOfProgDipswitchSettings, Dipswitch.GetNrOfProgDipswitchSettingsDisplayLongName()}
        };

        /// <summary>
        /// Filled after _readableNames, because static field initializers run in textual order.
        /// Each listed property is read once, so this list keeps its own instances, separate from
        /// any object the properties hand out later. The id and long-name lookups below walk it
        /// front to back and keep the first match. When two groups report the same FeatureId or
        /// LongName, the one listed earlier wins, so reordering entries can change results. A group
        /// that has a property but no entry here is never found by those lookups.
        /// </summary>
        private static readonly List<IFeatures> _features = new List<IFeatures>()
        {
            ActiLumeGeneral, ActiLumeMode, ActiLumeScene, 
            ActiLumeWirelessGeneral, ActiLumeWirelessMode,
            ActiLumeWiredGeneral, ActiLumeWiredScene,
            ActiveCooling, 
            Alo,
		    AloMin,
		    AmpDim,
            AmpDimLed,
            Aoc,
            AocMultiChannel,
            AuxPowerSupply,
            BurnIn,
            CctMultiChannel,
            Clo,
            CloHid,
            CloLite, CloMultiChannel,
            CloDualChannel,
            CodedLight,
            CodedLightPwm,
            CodedLightInjector, 
            CodedLightRandomize,
            ComBox, ComBoxReadOnly,
            ControlsInterfaceSelection,
            CorridorMode,
            ControlsIndoorProp,
            CodedMains, CodedMainsReceiver,
            Dali102, Dali102DC, Dali202, Dali207, Dali207DC, Dali209, DaliPowerSupply,
            DeviceInfo,
            Diagnostics, DiagnosticsEmergency, DiagnosticsLed, DiagnosticsLedSubset1, DiagnosticsLedSubset2, DiagnosticsLedSubset3, DiagnosticsLedSubset4, DiagnosticsMotorController,
            DiiAEnergyMeter, DiiAActiveEnergy, DiiAApparentEnergy, DiiALoadSideEnergy, DiiADiagnostics, DiiADiagnosticsControlGear, DiiADiagnosticsLightSource, DiiADiagnosticsLuminaireMaintenance, 
            DloDls,
		    DynadimLed,
            Dynadim,
            DynadimmerDualChannel,
            DriverAddressing,
            DriverTemperatureProtection,
            DwellTime,
            EcoFactoryLink,
            Emergency,
            Eol,
            EnergyMeter,
            Fcc, FccRed,
            FieldTaskTuning,
            FttOsdh,
            GenericLampSelection,
            InterfaceSelection,
            LampSelection,
		    Lcu2070,
		    Lcu2071,
            LedIndoorProp,
            LineSwitch,
            Lpt,
            Zenmetix,
            LumiStep,
            MinDimLevel,
            MinDimLevelOneToTenVolt,
            MotorControl,
            MtpIndoor, MtpOutdoor, MtpLite,
            NtcOnLedSet,
            OccupancyDaylight,
            OemTraceability,
            OsGlb,
            Welvilor,
            PowerBox,
            QuickLampStart,
            RemoteSoftwareUpdate, ResetModulesValuesCommand,
            StartUpFadeTime,
            SrBridgeLoadSpecification, SrBridgeRelaySwitchedOutput, SrBridgeZtvOutput, SrPowerSupply,
            StepDimming,
            SoftwareUpdate,
            TouchAndDim,
            SelfContainedEmergency,
            WorkingHours, 
            TunableWhite, MultiConfigMode, TxPower,
            AocDualChannel,
            Apl,
            Dali207MC,
			Dali102MC,
		    UART,
		    Dipswitch,
            ActiLumeWiredMode
        };
        
        /// <summary>
        /// Looks up the display name of a single setting key, unlike the methods below, which
        /// search whole feature groups. Several keys can map to one text, so a returned name can't
        /// be turned back into a unique key.
        /// </summary>
        public static string GetDisplayName(string featureName)
        {
            // Indexes the table directly with no fallback. A key not in _readableNames throws
            // KeyNotFoundException, and a null key throws ArgumentNullException.
            return _readableNames[featureName];
        }

        /// <summary>
        /// Returns the LongName of the first group in _features whose FeatureId equals featureId
        /// under ==, with no trimming or case folding. Example: if two groups reported the same id,
        /// both would be kept in _features order and the earlier one's LongName would come back.
        /// For an id no group reports, the filtered list is empty and the result is null. A null
        /// featureId matches a group whose FeatureId is null rather than throwing.
        /// </summary>
        public static string GetLongNameByFeatureId(string featureId)
        {
            // Where followed by ToList tests every group even though only the first match is used,
            // so each call makes one full pass over _features.
            var features = _features.Where(x => x.FeatureId == featureId).ToList();

            // Any guards First, which throws InvalidOperationException on an empty sequence. A
            // null result can mean either no match or a match whose LongName is null.
            return !features.Any() ? null : features.First().LongName;
        }

        /// <summary>
        /// Runs the same first-match search as GetLongNameByFeatureId, so for a given id both read
        /// from the same stored group object, and both give null for an unknown id.
        /// </summary>
        public static string GetShortNameByFeatureId(string featureId)
        {
            var features = _features.Where(x => x.FeatureId == featureId).ToList();

            // ShortName is read from the first match only. Later groups with the same id are never
            // consulted, even when the first one's ShortName is null or empty.
            return !features.Any() ? null : features.First().ShortName;
        }

        /// <summary>
        /// Returns the WelvilorExtendedShortName of the first group matching featureId, falling back to
        /// ShortName when that value is exactly string.Empty. Returns null when no group matches.
        /// </summary>
        public static string GetWelvilorExtendedShortNameByFeatureId(string featureId)
        {
            // Same first-match search as the other id lookups. The local list isn't changed
            // afterwards, so each First call below returns the same object. When
            // WelvilorExtendedShortName is non-empty it is read twice, once for the test and once
            // for the result.
            var features = _features.Where(x => x.FeatureId == featureId).ToList();

            // Returning here keeps the First calls below from throwing InvalidOperationException
            // on an empty list.
            if (!features.Any())
                return null;

            // Only an empty string triggers the fallback. A null WelvilorExtendedShortName is not equal
            // to string.Empty, so null is returned as is rather than replaced by ShortName.
            return features.First().WelvilorExtendedShortName != string.Empty
                ? features.First().WelvilorExtendedShortName
                : features.First().ShortName;
        }

        /// <summary>
        /// Returns the stored group object from _features, not a new one as the properties give, so
        /// every call with the same name yields the same object and any state on it is shared.
        /// Unlike the id lookups, FirstOrDefault stops at the first match instead of filtering the
        /// whole list, and gives null when nothing matches.
        /// </summary>
        public static IFeatures GetFeatureByLongName(string longName)
        {
            // Comparison is with ==, so names must match exactly. If two groups had the same
            // LongName, the one listed earlier in _features would be returned. A null longName
            // matches a group whose LongName is null.
            var feature = _features.FirstOrDefault(f => f.LongName == longName);

            return feature;
        }
    }
}
