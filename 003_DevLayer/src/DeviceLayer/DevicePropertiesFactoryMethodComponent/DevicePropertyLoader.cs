/*
 * Copies per-feature configuration values, held as text in nested string dictionaries, onto a
 * DeviceProperties object as typed numbers, flags, enums, lists and byte arrays. UpdateProperties
 * takes a map from feature id to that feature's key/value table and runs one reader per feature in
 * a fixed order. Each reader returns at once when its feature id is absent; otherwise it parses
 * only the keys present, so a property with no matching key keeps whatever value it already had.
 * Several readers write the same property, so in that sequence the later reader wins. AddFeatures
 * reads a separate flat table of device-level keys, and any parse failure propagates as an
 * exception that stops the remaining steps.
 */
using DeviceLayerInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utility;

namespace DeviceLayer.DevicePropertiesFactoryMethodComponent
{
    /// <summary>
    /// This class is holding feature information for devices
    /// </summary>
    internal static class DevicePropertyLoader
    {
        #region CONSTs - Features Parameter

        //Alo
        private const string ALO_MIN = "Min";
        /// <summary>
        /// Key names are looked up inside one feature's own table, so the same text, such as "Min",
        /// "Max", "HasEnabled" or "Enabled", can serve several features without clashing.
        /// </summary>
        private const string ALO_MAX = "Max";

        //Aoc
        private const string AOC_MIN = "Min";
        private const string AOC_MAX = "Max";
        private const string AOC_DEFAULT_VALUE = "DefaultValue";
        private const string AOC_ENABLING_MODE = "EnablingMode";
        /// <summary>
        /// The enabling-mode and default-mode values go through Enum.Parse into AocEnablingMode and
        /// AocDefaultMode, so their text must be a member name or a number of those enums.
        /// </summary>
        private const string AOC_DEFAULT_MODE = "DefaultMode";

        //Clo
        private const string CLO_CLIP_INTERVAL = "BurningHoursClipInterval";
        /// <summary>
        /// The clip-interval key above and this power-level key are read from the Clo,
        /// CloMultiChannel and CloDualChannel tables alike, and a clip interval of zero makes each
        /// of those readers throw.
        /// </summary>
        private const string CLO_MAX_POWER_LEVEL = "MaxPowerLevel";

        //CloMultiChannel
        private const string CLOMC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
        /// <summary>
        /// These texts are identical to the AocMultiChannel, AocDualChannel and UART channel-count
        /// keys; the Aoc and Clo channel readers all write the same MultiChannel properties, while
        /// the UART reader writes its own.
        /// </summary>
        private const string CLOMC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";

        //Dynadimmer
        private const string DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL = "ClipToMinDimLevel";
        private const string DYNADIMMER_SHOW_TIME_BASED = "ShowTimeBased";
        private const string DYNADIMMER_SHOW_TW = "ShowTwBased";
        private const string DYNADIMMER_SHOW_OVERRIDE = "ShowOverride";
        private const string DYNADIMMER_SHOW_FADETIME = "ShowFadeTime";
        private const string DYNADIMMER_EXTENDED_FADETIME = "ShowExtendedFadeTime";
        /// <summary>
        /// The scene count goes to DynadimMaxNumberOfScenes for the Dynadim and DynadimLed tables,
        /// but to MCDynadimNrOfScenes for the dual-channel table.
        /// </summary>
        private const string DYNADIMMER_MAX_NUMBER_OF_SCENES = "MaxNumberOfScenes";

        //Minimum Dim LEvel 1 To 10 V
        private const string MIN_DIM_LEVEL_1_TO_10_V_MIN = "Min";
        private const string MIN_DIM_LEVEL_1_TO_10_V_MAX = "Max";
        private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED = "HasEnabled";
        private const string MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION = "HasCurveSelection";
        private const string MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE = "OneToTenVoltCurvedSelectable";
        private const string MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE = "OneToEightVoltLinearSelectable";
        private const string MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE = "OneToEightVoltLogSelectable";
        private const string MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE = "OneToNineVoltLinearSelectable";
        private const string MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE = "OneToNineVoltReversedLinearSelectable";
        private const string MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE = "ZeroToFiveVoltReversedLinearSelectable";
        private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF = "HasDimToOff";
        private const string MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED = "HasDimOffEnabled";
        /// <summary>
        /// HasDimOffEnabled is read as integer text and turned into a flag, while
        /// HasDimOffThreshold is read with bool.Parse and needs "True" or "False".
        /// </summary>
        private const string MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD = "HasDimOffThreshold";
        private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE = "HasFastFade";
        private const string MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF = "HasFadeOnFadeOff";
        /// <summary>
        /// MinDimCurrentLevel and the HasMinDimCurrent key below are parsed as booleans and stored
        /// as 1 or 0, not read as numbers.
        /// </summary>
        private const string MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel = "MinDimCurrentLevel";
        private const string MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel = "HasMinDimCurrent";
        private const string MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue = "MinimumMinDimCurrent";
        private const string MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue = "MaximumMinDimCurrent";
        private const string MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue = "DefaultMinDimCurrentValue";
        private const string MIN_DIM_CURRENT_1_TO_10_V_EnableDimCurrentLevelValue = "EnableDimCurrentLevelValue";

        //Mtp Indoor
        private const string MTP_HAS_LED_LIGHT_ENGINES = "HasLedLightEngines";
        private const string MTP_INDOOR_SHUTDOWN_CONFIGURABLE = "ShutdownTemperatureMtpConfigurable";
        private const string MTP_INDOOR_DIM_START_STOP_DELTA = "DimStartStopDelta";
        /// <summary>
        /// AvailableNtcs holds a comma-separated list. Exact entries "Ntc1" to "Ntc5" set the five
        /// NtcNSelectable flags.
        /// </summary>
        private const string MTP_AVAILABLE_NTCS = "AvailableNtcs";

        //Mtp Outdoor
        private const string MTP_ENABLED = "MtpEnabled";
        /// <summary>
        /// These two keys are grouped under outdoor, but the indoor reader parses both of them; the
        /// outdoor reader reads only MtpEnabled of the two.
        /// </summary>
        private const string MTP_LIGHTENGINE_ENABLED = "LightEnginesEnabled";

        /// <summary>
        /// Generic Usage by Indoor And Outdoor
        /// </summary>
        private const string MTP_NTCSELECTEDINDEX = "NtcSelectedIndex";
        /// <summary>
        /// In the readers shown, these generic keys are parsed only from the MtpIndoor table.
        /// </summary>
        private const string MTP_BETA = "Beta";
        private const string MTP_RESISTANCE = "Resistance";
        private const string MTP_STARTDIM = "Startdim";
        /// <summary>
        /// Finding either Startdim or Stopdim clears Startstopdimhasvalue in the indoor reader.
        /// </summary>
        private const string MTP_STOPDIM = "Stopdim";
        private const string MTP_SHUTDOWN = "Shutdown";
        private const string MTP_DIMLEVEL = "Dimlevel";

        //Ast
        private const string AST_MIN = "Min";
        private const string AST_MAX = "Max";
        /// <summary>
        /// AstUnit is parsed as a ushort, so its text must lie between 0 and 65535. Min and Max are
        /// plain ints.
        /// </summary>
        private const string AST_UNIT = "AstUnit";

        //LineSwitch
        private const string LINESWITCH_HAS_ENABLED = "HasEnabled";
        private const string LINESWITCH_SHOW_NOTE_2 = "ShowNote2";
        private const string LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE = "Note1HighVoltageMaxValue";
        private const string LINESWITCH_SHOW_FADE_OPTIONS = "ShowFadeOptions";
        /// <summary>
        /// All five line-switch keys except the note-1 maximum are flags parsed with bool.Parse.
        /// </summary>
        private const string LINESWITCH_HAS_LEVEL_TWO = "HasLevelTwo";

        //Emergency
        private const string EMERGENCY_ALLOW_DIMMING_AVAILABLE = "AllowDimmingAvailable";
        private const string EMERGENCY_MIN = "Min";
        private const string EMERGENCY_MAX = "Max";
        /// <summary>
        /// LevelUnit is converted to the EmergencyLevelUnit enum. Min and Max are ints.
        /// </summary>
        private const string EMERGENCY_LEVEL_UNIT = "LevelUnit";

        /// <summary>
        /// These four keys belong to the flat device table handled by AddFeatures, not to a feature
        /// table. MinDimLevel is also read from the Dali102 feature table.
        /// </summary>
        private const string STORE_SUBMB_TO_NVRAM = "StoreSubmbToNvram";
        private const string MIN_DIM_LEVEL = "MinDimLevel";
        private const string DALI_MAJOR_VERSION = "DaliMajorVersion";
        private const string DALI_MINOR_VERSION = "DaliMinorVersion";

        //DiagnosticsLed
        private const string DIAGNOSTICSLED_NTCR = "NtcR";
        private const string DIAGNOSTICSLED_BETA = "NtcBeta";
        private const string DIAGNOSTICSLED_BINSET = "DiagnosticsBinSetNumber";
        /// <summary>
        /// The DiagnosticsLed keys are all parsed as ints, including the current and voltage
        /// figures, so decimal text is refused.
        /// </summary>
        private const string DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT = "MaximumNominalCurrent";
        private const string DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE = "MaximumLedVoltage";
        private const string DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE = "MainsStartingVoltage";
        private const string DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE = "MainsNominalLowVoltage";
        private const string DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE = "MainsNominalHighVoltage";
        private const string DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE = "MainsPerformanceLowVoltage";
        /// <summary>
        /// The mains low and high bounds are stored independently. Their order is not compared when
        /// they are read.
        /// </summary>
        private const string DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE = "MainsPerformanceHighVoltage";

        //ControlsInterfaceSelection
        private const string AVAILABLE_INTERFACES = "AvailableInterfaces";

        //Energy Meter
        private const string ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED = "AutoResetEnergyConsumedEnabled";

        //Step Dimming
        private const string STEPDIMMING_BI_DIM_LEVEL_MIN = "BiMin";
        /// <summary>
        /// Bi-level and the two tri-level lines each have a separate min and max key.
        /// </summary>
        private const string STEPDIMMING_BI_DIM_LEVEL_MAX = "BiMax";
        private const string STEPDIMMING_TRILINE1_DIM_LEVEL_MIN = "TriLine1Min";
        private const string STEPDIMMING_TRILINE1_DIM_LEVEL_MAX = "TriLine1Max";
        private const string STEPDIMMING_TRILINE2_DIM_LEVEL_MIN = "TriLine2Min";
        private const string STEPDIMMING_TRILINE2_DIM_LEVEL_MAX = "TriLine2Max";
        /// <summary>
        /// This "HasEnabled" text is shared with the line-switch and 1-to-10 V keys. Each is looked
        /// up only in its own feature table.
        /// </summary>
        private const string STEPDIMMING_HAS_ENABLED = "HasEnabled";

        //NTC on LED set
        private const string NTC_ON_LED_SET_MIN_RESISTOR = "MinResistor";
        private const string NTC_ON_LED_SET_MAX_RESISTOR = "MaxResistor";
        private const string NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_AOC_TAB = "ShowLedSetWarningOnAocTab";
        /// <summary>
        /// Both warning keys are bool.Parse flags. The resistor bounds above are ints.
        /// </summary>
        private const string NTC_ON_LED_SET_SHOW_AOC_WARNING_ON_LEDSET_TAB = "ShowAocWarningOnLedSetTab";

        //Driver Temperature Protection
        private const string DTP_HIDE_ENABLED = "HideEnabled";
        /// <summary>
        /// HideEnabled is stored in HideEnable, while the other two hide keys go to Dtl-prefixed
        /// properties.
        /// </summary>
        private const string DTP_HIDE_SHUTDOWN = "HideShutdown";
        private const string DTP_HIDE_STOP_DIM = "HideStopDim";
        private const string DTP_MAX_START_DIM = "MaxStartDim";
        private const string DTP_MAX_STOP_DIM = "MaxStopDim";
        private const string DTP_MAX_SHUTDOWN = "MaxShutdown";
        private const string DTP_STARTDIM = "DTLStartdim";
        private const string DTP_STOPDIM = "DTLStopdim";
        private const string DTP_SHUTDOWN = "DTLShutdown";
        private const string DTP_DIMLEVEL = "DTLDimLevel";
        /// <summary>
        /// The DTL-prefixed values are ints except DTLEnabled, which is a flag.
        /// </summary>
        private const string DTP_ENABLED = "DTLEnabled";

        //SrBridgeLoadSpecification
        private const string SRB_MAX_POWER_LIMIT = "MaxPowerLimit";
        private const string SRB_ENABLED_FEATURES = "EnabledFeatures";
        private const string SRB_HAS_ENABLED = "Enabled";
        /// <summary>
        /// This key has no SRB prefix, but it is read from the SrBridgeLoadSpecification table.
        /// </summary>
        private const string MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED = "MinimumLampDetectionDimLevelEnabled";

        //Aoc MultiChannel
        private const string AOCMC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
        private const string AOCMC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
        private const string AOCMC_MIN_SUM_CHANNELS = "MultiChannelAocMinCurrentSum";
        private const string AOCMC_MAX_SUM_CHANNELS = "MultiChannelAocMaxCurrentSum";
        private const string AOCMC_MIN_CHANNEL1 = "MultiChannelAocMinCurrentChannel1";
        private const string AOCMC_MAX_CHANNEL1 = "MultiChannelAocMaxCurrentChannel1";
        private const string AOCMC_MIN_CHANNEL2 = "MultiChannelAocMinCurrentChannel2";
        private const string AOCMC_MAX_CHANNEL2 = "MultiChannelAocMaxCurrentChannel2";
        private const string AOCMC_MIN_CHANNEL3 = "MultiChannelAocMinCurrentChannel3";
        private const string AOCMC_MAX_CHANNEL3 = "MultiChannelAocMaxCurrentChannel3";
        private const string AOCMC_MIN_CHANNEL4 = "MultiChannelAocMinCurrentChannel4";
        private const string AOCMC_MAX_CHANNEL4 = "MultiChannelAocMaxCurrentChannel4";
        private const string AOCMC_MIN_CHANNEL5 = "MultiChannelAocMinCurrentChannel5";
        private const string AOCMC_MAX_CHANNEL5 = "MultiChannelAocMaxCurrentChannel5";
        private const string AOCMC_MIN_CHANNEL6 = "MultiChannelAocMinCurrentChannel6";
        private const string AOCMC_MAX_CHANNEL6 = "MultiChannelAocMaxCurrentChannel6";
        private const string AOCMC_ENABLE_HIDE = "MultiChannelAocEnableHide";
        private const string AOCMC_DEFAULT_CHANNEL1 = "MultiChannelAocDefaultCurrentChannel1";
        /// <summary>
        /// Only channels 1 and 2 have default-current keys; channels 3 to 6 carry only min and max.
        /// </summary>
        private const string AOCMC_DEFAULT_CHANNEL2 = "MultiChannelAocDefaultCurrentChannel2";

        // AocDualChannel
        private const string AOCDC_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
        private const string AOCDC_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
        private const string AOCDC_MIN_SUM_CHANNELS = "MultiChannelAocMinCurrentSum";
        private const string AOCDC_MAX_SUM_CHANNELS = "MultiChannelAocMaxCurrentSum";
        private const string AOCDC_MIN_CHANNEL1 = "MultiChannelAocMinCurrentChannel1";
        private const string AOCDC_MAX_CHANNEL1 = "MultiChannelAocMaxCurrentChannel1";
        private const string AOCDC_MIN_CHANNEL2 = "MultiChannelAocMinCurrentChannel2";
        private const string AOCDC_MAX_CHANNEL2 = "MultiChannelAocMaxCurrentChannel2";
        private const string AOCDC_ENABLE_HIDE = "MultiChannelAocEnableHide";
        private const string AOCDC_DEFAULT_CHANNEL1 = "MultiChannelAocDefaultCurrentChannel1";
        /// <summary>
        /// The dual-channel keys use the same texts as the multi-channel ones and write the same
        /// properties. The dual-channel reader runs second in UpdateProperties, so its values
        /// replace multi-channel ones when a device carries both tables.
        /// </summary>
        private const string AOCDC_DEFAULT_CHANNEL2 = "MultiChannelAocDefaultCurrentChannel2";

        //AocPWM
        private const string AOCPWM_NUMBER_OF_POINTS = "AocPwmNumberOfPoints";
        private const string AOCPWM_CURRENT_POINT1 = "AocPwmCurrentPoint1";
        private const string AOCPWM_PULSE_WIDTH_POINT1 = "AocPwmPulseWidthPoint1";
        private const string AOCPWM_CURRENT_POINT2 = "AocPwmCurrentPoint2";
        private const string AOCPWM_PULSE_WIDTH_POINT2 = "AocPwmPulseWidthPoint2";
        private const string AOCPWM_CURRENT_POINT3 = "AocPwmCurrentPoint3";
        private const string AOCPWM_PULSE_WIDTH_POINT3 = "AocPwmPulseWidthPoint3";
        private const string AOCPWM_CURRENT_POINT4 = "AocPwmCurrentPoint4";
        /// <summary>
        /// The four PWM points are read from the Aoc table only, each as a separate current and
        /// pulse-width key.
        /// </summary>
        private const string AOCPWM_PULSE_WIDTH_POINT4 = "AocPwmPulseWidthPoint4";

        //TrustSight Emergency
        private const string TRUSTSIGHT_EMERGENCY_BATTERY_TYPE = "BatteryType";
        /// <summary>
        /// The battery type is a name mapped through _batteryTypes. The configurable key is a flag.
        /// </summary>
        private const string TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE = "BatteryTypeConfigurable";

        //TrustSight LPT
        private const string LPT_TEST_ID_MASK = "LuminaireProductionTestTestIdMask";

        //DMX
        private const string NR_OF_DMX_PERSONALITIES = "NrOfDmxPersonalities";

        //SR Psu
        private const string HAS_SR_PSU_CURRENT_SELECT = "HasSrPsuCurrentSelect";
        private const string HAS_SR_PSU_AUTO_DISABLE = "HasSrPsuAutoDisable";
        private const string HAS_SR_PSU_HEART_BEAT = "HasSrPsuHeartBeat";
        private const string HAS_SR_PSU_LAST_GASP = "HasSrPsuLastGasp";
        private const string SR_PSU_ENABLED = "SrPsuEnabled";
        private const string SR_PSU_CURRENT_SELECT = "SrPsuCurrentSelect";
        private const string SR_PSU_AUTO_DISABLE = "SrPsuAutoDisable";
        private const string SR_PSU_HEARTBEAT_ENABLE = "SrPsuHBEnable";
        /// <summary>
        /// The four Has-prefixed keys and the five setting keys are all bool.Parse flags, read
        /// independently of each other.
        /// </summary>
        private const string SR_PSU_LAST_GASP_ENABLE = "SrPsuLastGaspEnable";

        //TW
        private const string TW_CCT_MINIMUM_AOC = "CctMinimumAoc";
        private const string TW_CCT_MAXIMUM_AOC = "CctMaximumAoc";
        private const string TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS = "CctLightOutputControlOptions";
        private const string TW_COOL_X = "CoolX";
        private const string TW_COOL_Y = "CoolY";
        private const string TW_TC_PHYSICAL_COOLEST = "TcPhysicalCoolest";
        private const string TW_COOL_RATED_LM = "CoolRatedLm";
        private const string TW_COOL_RATED_CURRENT = "CoolRatedCurrent";
        private const string TW_WARM_X = "WarmX";
        private const string TW_WARM_Y = "WarmY";
        private const string TW_TC_PHYSICAL_WARMEST = "TcPhysicalWarmest";
        private const string TW_WARM_RATED_LM = "WarmRatedLm";
        private const string TW_WARM_RATED_CURRENT = "WarmRatedCurrent";
        private const string TW_POWER_ON_TC = "PowerOnTc";
        private const string TW_COOL_AOC = "CoolAoc";
        private const string TW_WARM_AOC = "WarmAoc";
        private const string TW_SYSTEM_FAILURE_TC = "SystemFailureTc";
        private const string TW_LIGHT_OUTPUT_OVER_TC = "LightOutputOverTc";
        /// <summary>
        /// FlexTuneProperties is parsed as a plain int, with no further decoding.
        /// </summary>
        private const string TW_FLEXTUNE_PROPERTIES = "FlexTuneProperties";

        //Touch And Dim
        private const string TD_TOUCHDIM_ENABLED = "Enabled";
        private const string TD_TUNABLE_WHITE_ENABLED = "TWEnabled";
        /// <summary>
        /// PowerOnCCT writes PowerOnTc, the same property the tunable-white PowerOnTc key writes.
        /// Touch-and-dim runs later, so its value wins.
        /// </summary>
        private const string TD_POWER_ON_CCT = "PowerOnCCT";

        //FCC RED
        private const string FCC_RED_WIRELESS_INTERFACES = "FccRedWirelessInterfaces";
        /// <summary>
        /// The wireless-interface value is a byte. The test id mask becomes a four-byte list.
        /// </summary>
        private const string FCC_RED_TEST_ID_MASK = "FccRedTestIdMask";

        //TxPower
        private const string TX_POWER_MINIMUM = "TxPowerMinimum";
        /// <summary>
        /// Both transmit power bounds are signed bytes.
        /// </summary>
        private const string TX_POWER_MAXIMUM = "TxPowerMaximum";

        //Corridor
        private const string CORRIDOR_MODE_ENABLED = "Enabled";
        /// <summary>
        /// This corridor "Enabled" text matches the touch-and-dim and SR bridge enable keys, but it
        /// is looked up only in the corridor table.
        /// </summary>
        private const string CORRIDOR_FADE_TIME_DELAY = "FadeDelayTime";
        
        //Multi-Config-Mode
        private const string ONE_OF_207 = "1x207";
        private const string TWO_OF_207 = "2x207";
        private const string THREE_OF_207 = "3x207";
        private const string FOUR_OF_207 = "4x207";
        private const string ONE_OF_209_TC = "1x209Tc";
        private const string TWO_OF_209_TC = "2x209Tc";
        private const string ONE_OF_209_RGBWAF = "1x209RGBWAF";
        /// <summary>
        /// Keys are matched as whole strings, including the spaces and plus signs in these compound
        /// entries.
        /// </summary>
        private const string ONE_OF_209_RGBWAFPLUSXY = "1x209Tc + RGBWAF + xy";
        private const string ONE_OF_207_PLUUS_ONE_OF_209_TC = "1x207 + 1x209Tc";
        /// <summary>
        /// The default mode is a byte, like each per-configuration value above.
        /// </summary>
        private const string DEFAULT_MULTICONFIGMODE = "DefaultMultiConfigMode";

        //DALI209
        private const string DALI209_TC_PHYSICAL_COOLEST = "Dali209TCPhysicalCoolest";
        /// <summary>
        /// These Dali209 colour temperatures go to their own properties, separate from the
        /// tunable-white physical coolest and warmest.
        /// </summary>
        private const string DALI209_TC_PHYSICAL_WARMEST = "Dali209TCPhysicalWarmest";

        //APL
        private const string APL_MinAdjustablePowerLimit = "MinAdjustablePowerLimit";
        /// <summary>
        /// The maximum adjustable power limit also becomes the APL default value.
        /// </summary>
        private const string APL_MaxAdjustablePowerLimit = "MaxAdjustablePowerLimit";

        //UART
        private const string UART_MAX_NUMBER_OF_CHANNELS = "MultiChannelMaxNumberOfChannels";
        private const string UART_MIN_NUMBER_OF_CHANNELS = "MultiChannelMinNumberOfChannels";
        private const string UNIDIRECTIONAL_MODBUS = "UnidirectionalModbus";
        private const string BIDIRECTIONAL_MODBUS = "BidirectionalModbus";
        /// <summary>
        /// The two Modbus values and DALI-over-UART are stored as ints, not flags.
        /// </summary>
        private const string DALI_OVER_UART = "DALIOverUART";

        //Dipswitch
        private const string NUMBER_OF_PROG_DIPSWITCH_SETTINGS = "NrOfProgDipswitchSettings";
        private const string DEFAULT_CURRENT_SETTING_0 = "DefaultCurrentSetting0";
        private const string DEFAULT_CURRENT_SETTING_1 = "DefaultCurrentSetting1";
        private const string DEFAULT_CURRENT_SETTING_2 = "DefaultCurrentSetting2";
        private const string DEFAULT_CURRENT_SETTING_3 = "DefaultCurrentSetting3";
        private const string DEFAULT_CURRENT_SETTING_4 = "DefaultCurrentSetting4";
        private const string DEFAULT_CURRENT_SETTING_5 = "DefaultCurrentSetting5";
        private const string DEFAULT_CURRENT_SETTING_6 = "DefaultCurrentSetting6";
        /// <summary>
        /// Eight default current settings, indexed 0 to 7, are each read only when present.
        /// </summary>
        private const string DEFAULT_CURRENT_SETTING_7 = "DefaultCurrentSetting7";

        #endregion

        /// <summary>
        /// Maps a battery type name to the integer stored in SelfContainedEmergencyBatteryType. It
        /// is built without a comparer, so lookups are ordinal and case-sensitive: "NiCd" gives 0,
        /// while "nicd" is not found.
        /// </summary>
        private static readonly Dictionary<string, int> _batteryTypes = new Dictionary<string, int>
        {
            {"NiCd", 0},
            {"LiFePo4", 1},
            {"Lithium", 2}
        };

        /// <summary>
        /// Runs every feature reader against the feature map in the order below; all results land
        /// on deviceProperties. Map keys are compared against FeatureSet.*.FeatureId, and each
        /// value is that feature's parameter table. An empty map leaves deviceProperties untouched,
        /// and a null map throws on the first ContainsKey. There is no rollback: if the Clo reader
        /// throws, every reader before it has already written its values and no reader after it
        /// runs.
        /// </summary>
        public static void UpdateProperties(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            AddAloLimits(features, deviceProperties);
            AddAocLimits(features, deviceProperties);
            AddAplLimits(features, deviceProperties);
            // AocMultiChannel, AocDualChannel and CloMultiChannel all write
            // MultiChannelMaxNumberOfChannels and MultiChannelMinNumberOfChannels. With this
            // order, a map holding both AocMultiChannel and CloMultiChannel ends with the
            // CloMultiChannel counts, so reordering these calls changes which feature's limits
            // survive.
            AddAocMultiChannelLimits(features, deviceProperties);
            AddAocDualChannelLimits(features, deviceProperties);
            // Clo, CloMultiChannel and CloDualChannel each write BurninHoursClipInterval and
            // MaxPowerLevel, so the last of them present in the map decides the final values.
            AddCloLimits(features, deviceProperties);
            AddCloMultiChannelLimits(features, deviceProperties);
            AddCloDualChannelLimits(features, deviceProperties);
            AddControlsInterfaceSelectionLimits(features, deviceProperties);
            AddCorridorMode(features, deviceProperties);
            AddDali102Limits(features, deviceProperties);
            AddDiagnosticsLedLimits(features, deviceProperties);
            AddDipswitchLimits(features, deviceProperties);
            AddDriverAddressingLimits(features, deviceProperties);
            AddDriverTemperatureProtectionLimits(features, deviceProperties);
            // The three Dynadim readers share ShowTimeBased, ShowOverride, ShowFadeTime and
            // ShowExtendedFadetime. When more than one Dynadim feature is present,
            // DynadimmerDualChannel's values stay, because it runs last of the three.
            AddDynadimmerAndDyndimmerDualChannel(features, deviceProperties);
            AddDynadimmerLed(features, deviceProperties);
            AddDynadimmerDualChannel(features, deviceProperties);
            AddEmergenceLimits(features, deviceProperties);
            AddEnergyMeterLimits(features, deviceProperties);
            AddLineSwitchLimits(features, deviceProperties);
            AddLptFeatures(features, deviceProperties);
            AddMinimumDimLevelLimits(features, deviceProperties);
            // MtpOutdoor runs after MtpIndoor, so when both are present its HasLedLightEngines and
            // MtpEnabled replace the indoor ones.
            AddMtpIndoorLimits(features, deviceProperties);
            AddMtpOutdoorLimits(features, deviceProperties);
            AddNtcOnLedSetLimits(features, deviceProperties);
            AddSelfContainedEmergencyLimits(features, deviceProperties);
            AddSrBridgeLoadSpecificationLimits(features, deviceProperties);
            AddSrPsuLimits(features, deviceProperties);
            AddStartUpFadeTimeLimits(features, deviceProperties);
            AddStepDimmingLimits(features, deviceProperties);
            // TunableWhite sets PowerOnTc from its PowerOnTc key. TouchAndDim, three calls later,
            // overwrites it from PowerOnCCT when that key exists.
            AddTunableWhiteLimits(features, deviceProperties);
            AddFccRedLimits(features, deviceProperties);
            AddTxPowerLimits(features, deviceProperties);
            AddTouchAndDimLimits(features, deviceProperties);
            AddMultiConfigMode(features, deviceProperties);
            AddDali209Limits(features, deviceProperties);
            AddUartLimits(features, deviceProperties);
        }

        /// <summary>
        /// Reads the four device-level keys from a flat key/value table rather than a feature map.
        /// Each key is optional, and an absent key leaves its property as it was. MinimumDimLevel
        /// is also written by the Dali102 reader in UpdateProperties, so whichever of the two runs
        /// later sets the final level.
        /// </summary>
        public static void AddFeatures(Dictionary<string, string> deviceParameters, DeviceProperties deviceProperties)
        {
            if (deviceParameters.ContainsKey(STORE_SUBMB_TO_NVRAM))
            {
                // Enum.Parse accepts a StoreSubmbToNvram member name, case-sensitively, or a
                // numeric string. A numeric string is accepted even when no member has that value,
                // and an unknown name throws ArgumentException.
                deviceProperties.StoreSubmbToNvram =
                    (StoreSubmbToNvram)Enum.Parse(typeof(StoreSubmbToNvram), deviceParameters[STORE_SUBMB_TO_NVRAM]);
            }
            if (deviceParameters.ContainsKey(MIN_DIM_LEVEL))
            {
                // int.Parse throws FormatException for non-numeric text and OverflowException
                // outside the Int32 range. Leading and trailing whitespace is allowed.
                deviceProperties.MinimumDimLevel = int.Parse(deviceParameters[MIN_DIM_LEVEL]);
            }
            if (deviceParameters.ContainsKey(DALI_MAJOR_VERSION))
            {
                // Major and minor versions are stored as separate plain integers; no range or
                // consistency check ties them together here.
                deviceProperties.DaliMajorVersion = int.Parse(deviceParameters[DALI_MAJOR_VERSION]);
            }
            if (deviceParameters.ContainsKey(DALI_MINOR_VERSION))
            {
                deviceProperties.DaliMinorVersion = int.Parse(deviceParameters[DALI_MINOR_VERSION]);
            }
        }

        #region Add Features
        /// <summary>
        /// Copies the Alo minimum and maximum. They are parsed independently, so a table with only
        /// Max leaves AloValueMin unchanged, and the two are not compared with each other here.
        /// </summary>
        private static void AddAloLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            // Returning early when the feature id is missing is what lets UpdateProperties call
            // every reader unconditionally.
            if (features.ContainsKey(FeatureSet.Alo.FeatureId))
            {
                var aloParameters = features[FeatureSet.Alo.FeatureId];
                if (aloParameters.ContainsKey(ALO_MIN))
                {
                    deviceProperties.AloValueMin = int.Parse(aloParameters[ALO_MIN]);
                }
                if (aloParameters.ContainsKey(ALO_MAX))
                {
                    deviceProperties.AloValueMax = int.Parse(aloParameters[ALO_MAX]);
                }
            }
        }

        private static void AddAocLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            // Reads the Aoc current limits, the default value and two enum modes, then hands the
            // same table to ParsePWMParameters. PWM keys are therefore only recognised inside the
            // Aoc feature table.
            if (features.ContainsKey(FeatureSet.Aoc.FeatureId))
            {
                var aocParameters = features[FeatureSet.Aoc.FeatureId];
                if (aocParameters.ContainsKey(AOC_MIN))
                {
                    // Min and Max land in AocMinCurrent and AocMaxCurrent. The DefaultValue key
                    // below is stored as given, with no clamp to that range.
                    deviceProperties.AocMinCurrent = int.Parse(aocParameters[AOC_MIN]);
                }
                if (aocParameters.ContainsKey(AOC_MAX))
                {
                    deviceProperties.AocMaxCurrent = int.Parse(aocParameters[AOC_MAX]);
                }
                if (aocParameters.ContainsKey(AOC_DEFAULT_VALUE))
                {
                    deviceProperties.AocDefaultValue = int.Parse(aocParameters[AOC_DEFAULT_VALUE]);
                }
                if (aocParameters.ContainsKey(AOC_ENABLING_MODE))
                {
                    // Enum.Parse takes either an AocEnablingMode member name or its numeric value
                    // as text. A misspelled name throws ArgumentException and stops the remaining
                    // readers in UpdateProperties.
                    deviceProperties.AocEnablingMode =
                        (AocEnablingMode)Enum.Parse(typeof(AocEnablingMode), aocParameters[AOC_ENABLING_MODE]);
                }
                if (aocParameters.ContainsKey(AOC_DEFAULT_MODE))
                {
                    deviceProperties.AocDefaultMode =
                        (AocDefaultMode)Enum.Parse(typeof(AocDefaultMode), aocParameters[AOC_DEFAULT_MODE]);
                }

                // This call comes last, so a PWM parse failure leaves the basic Aoc limits already
                // set.
                ParsePWMParameters(deviceProperties, aocParameters);
            }
        }

        /// <summary>
        /// Copies the point count and up to four current/pulse-width pairs. Each key is
        /// independent: the count does not decide which points are read, so a table with
        /// AocPwmNumberOfPoints "2" and keys for point 3 still fills point 3.
        /// </summary>
        private static void ParsePWMParameters(DeviceProperties deviceProperties, Dictionary<string, string> featureParameters)
        {
            //Pwm Parameter
            if (featureParameters.ContainsKey(AOCPWM_NUMBER_OF_POINTS))
            {
                deviceProperties.AocPwmNumberOfPoints = int.Parse(featureParameters[AOCPWM_NUMBER_OF_POINTS]);
            }

            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT1))
            {
                // Each point's current and pulse width are separate keys. A point that carries
                // only one of the two keeps the old value of the other.
                deviceProperties.AocPwmCurrentPoint1 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT1]);
            }

            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT1))
            {
                deviceProperties.AocPwmPulseWidthPoint1 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT1]);
            }

            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT2))
            {
                deviceProperties.AocPwmCurrentPoint2 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT2]);
            }

            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT2))
            {
                deviceProperties.AocPwmPulseWidthPoint2 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT2]);
            }

            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT3))
            {
                deviceProperties.AocPwmCurrentPoint3 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT3]);
            }

            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT3))
            {
                deviceProperties.AocPwmPulseWidthPoint3 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT3]);
            }

            if (featureParameters.ContainsKey(AOCPWM_CURRENT_POINT4))
            {
                deviceProperties.AocPwmCurrentPoint4 = int.Parse(featureParameters[AOCPWM_CURRENT_POINT4]);
            }

            if (featureParameters.ContainsKey(AOCPWM_PULSE_WIDTH_POINT4))
            {
                deviceProperties.AocPwmPulseWidthPoint4 = int.Parse(featureParameters[AOCPWM_PULSE_WIDTH_POINT4]);
            }
        }

        /// <summary>
        /// Copies the channel-count limits, summed-current limits, per-channel min and max for
        /// channels 1 to 6, the enable/hide value and two default currents from the AocMultiChannel
        /// table. The local named cloParameters holds that AocMultiChannel table.
        /// </summary>
        private static void AddAocMultiChannelLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.AocMultiChannel.FeatureId))
            {
                var cloParameters = features[FeatureSet.AocMultiChannel.FeatureId];
                if (cloParameters.ContainsKey(AOCMC_MAX_NUMBER_OF_CHANNELS))
                {
                    // This property is shared with AocDualChannel and CloMultiChannel. Both run
                    // after this reader and overwrite it if their tables carry the key.
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(cloParameters[AOCMC_MAX_NUMBER_OF_CHANNELS]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(cloParameters[AOCMC_MIN_NUMBER_OF_CHANNELS]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_SUM_CHANNELS))
                {
                    // Sum limits are stored separately from per-channel limits. No relation
                    // between them, such as a sum maximum of 1000 against channel maxima of 600
                    // each, is checked here.
                    deviceProperties.MultiChannelAocMinCurrentSum = int.Parse(cloParameters[AOCMC_MIN_SUM_CHANNELS]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_SUM_CHANNELS))
                {
                    deviceProperties.MultiChannelAocMaxCurrentSum = int.Parse(cloParameters[AOCMC_MAX_SUM_CHANNELS]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL1))
                {
                    // Each channel's min and max are separate optional keys; a channel listed with
                    // only a max keeps its previous min.
                    deviceProperties.MultiChannelAocMinCurrentChannel1 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL1]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL1))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel1 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL1]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel2 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL2]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel2 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL2]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL3))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel3 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL3]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL3))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel3 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL3]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL4))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel4 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL4]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL4))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel4 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL4]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL5))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel5 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL5]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL5))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel5 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL5]);
                }

                if (cloParameters.ContainsKey(AOCMC_MIN_CHANNEL6))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel6 = int.Parse(cloParameters[AOCMC_MIN_CHANNEL6]);
                }

                if (cloParameters.ContainsKey(AOCMC_MAX_CHANNEL6))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel6 = int.Parse(cloParameters[AOCMC_MAX_CHANNEL6]);
                }

                if (cloParameters.ContainsKey(AOCMC_ENABLE_HIDE))
                {
                    // MultiChannelAocEnableHide is stored as an integer, not a flag, so text such
                    // as "True" throws FormatException.
                    deviceProperties.MultiChannelAocEnableHide = int.Parse(cloParameters[AOCMC_ENABLE_HIDE]);
                }

                if (cloParameters.ContainsKey(AOCMC_DEFAULT_CHANNEL1))
                {
                    // Only channels 1 and 2 get defaults; channels 3 to 6 keep whatever default
                    // they had.
                    deviceProperties.MultiChannelAocDefaultCurrentChannel1 = int.Parse(cloParameters[AOCMC_DEFAULT_CHANNEL1]);
                }

                if (cloParameters.ContainsKey(AOCMC_DEFAULT_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocDefaultCurrentChannel2 = int.Parse(cloParameters[AOCMC_DEFAULT_CHANNEL2]);
                }
            }
        }

        /// <summary>
        /// Copies the adjustable power limit range. The maximum doubles as the default: a Max of
        /// "75" sets both APLMaxPower and APLDefaultValue to 75, and if the key is absent neither
        /// changes.
        /// </summary>
        private static void AddAplLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Apl.FeatureId))
            {
                var aplParameters = features[FeatureSet.Apl.FeatureId];
                if (aplParameters.ContainsKey(APL_MinAdjustablePowerLimit))
                {
                    deviceProperties.APLMinPower = int.Parse(aplParameters[APL_MinAdjustablePowerLimit]);
                }
                if (aplParameters.ContainsKey(APL_MaxAdjustablePowerLimit))
                {
                    deviceProperties.APLMaxPower = int.Parse(aplParameters[APL_MaxAdjustablePowerLimit]);
                    // Parses the same text a second time instead of copying APLMaxPower; both give
                    // the same number.
                    deviceProperties.APLDefaultValue = int.Parse(aplParameters[APL_MaxAdjustablePowerLimit]);
                }
            }
        }

        /// <summary>
        /// Reads the same key names as AocMultiChannel but only channels 1 and 2, and writes the
        /// same MultiChannel properties. It runs after AocMultiChannel, so it replaces any values
        /// the multi-channel table gave for these keys, while channels 3 to 6 stay as the
        /// multi-channel reader left them.
        /// </summary>
        private static void AddAocDualChannelLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.AocDualChannel.FeatureId))
            {
                var cloParameters = features[FeatureSet.AocDualChannel.FeatureId];
                if (cloParameters.ContainsKey(AOCDC_MAX_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(cloParameters[AOCDC_MAX_NUMBER_OF_CHANNELS]);
                }
                if (cloParameters.ContainsKey(AOCDC_MIN_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(cloParameters[AOCDC_MIN_NUMBER_OF_CHANNELS]);
                }
                if (cloParameters.ContainsKey(AOCDC_MIN_SUM_CHANNELS))
                {
                    deviceProperties.MultiChannelAocMinCurrentSum = int.Parse(cloParameters[AOCDC_MIN_SUM_CHANNELS]);
                }
                if (cloParameters.ContainsKey(AOCDC_MAX_SUM_CHANNELS))
                {
                    deviceProperties.MultiChannelAocMaxCurrentSum = int.Parse(cloParameters[AOCDC_MAX_SUM_CHANNELS]);
                }
                if (cloParameters.ContainsKey(AOCDC_MIN_CHANNEL1))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel1 = int.Parse(cloParameters[AOCDC_MIN_CHANNEL1]);
                }
                if (cloParameters.ContainsKey(AOCDC_MAX_CHANNEL1))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel1 = int.Parse(cloParameters[AOCDC_MAX_CHANNEL1]);
                }
                if (cloParameters.ContainsKey(AOCDC_MIN_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocMinCurrentChannel2 = int.Parse(cloParameters[AOCDC_MIN_CHANNEL2]);
                }
                if (cloParameters.ContainsKey(AOCDC_MAX_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocMaxCurrentChannel2 = int.Parse(cloParameters[AOCDC_MAX_CHANNEL2]);
                }
                if (cloParameters.ContainsKey(AOCDC_ENABLE_HIDE))
                {
                    deviceProperties.MultiChannelAocEnableHide = int.Parse(cloParameters[AOCDC_ENABLE_HIDE]);
                }
                if (cloParameters.ContainsKey(AOCDC_DEFAULT_CHANNEL1))
                {
                    deviceProperties.MultiChannelAocDefaultCurrentChannel1 = int.Parse(cloParameters[AOCDC_DEFAULT_CHANNEL1]);
                }
                if (cloParameters.ContainsKey(AOCDC_DEFAULT_CHANNEL2))
                {
                    deviceProperties.MultiChannelAocDefaultCurrentChannel2 = int.Parse(cloParameters[AOCDC_DEFAULT_CHANNEL2]);
                }
            }
        }

        /// <summary>
        /// Copies the burn-in hours clip interval and the maximum power level from the Clo table,
        /// and rejects a zero interval with InvalidOperationException.
        /// </summary>
        private static void AddCloLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Clo.FeatureId))
            {
                var cloParameters = features[FeatureSet.Clo.FeatureId];
                if (cloParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    // The value is stored before it is checked. When the exception is thrown,
                    // BurninHoursClipInterval already holds 0 and MaxPowerLevel has not been read.
                    // Negative values pass the check; only exactly 0 is refused.
                    deviceProperties.BurninHoursClipInterval = int.Parse(cloParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                    {
                        throw new InvalidOperationException("Dali series 102 driver is using old protocol which does not support ValueBasedIncreaseDecreasePWM!!");
                    }
                    
                }
                if (cloParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                {
                    deviceProperties.MaxPowerLevel = int.Parse(cloParameters[CLO_MAX_POWER_LEVEL]);
                }
            }
        }

        /// <summary>
        /// Handles the clip interval and power level like AddCloLimits, and also reads the
        /// channel-count limits shared with the Aoc multi- and dual-channel readers. It runs after
        /// both Aoc channel readers, so a CloMultiChannel channel count is the one that remains.
        /// </summary>
        private static void AddCloMultiChannelLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.CloMultiChannel.FeatureId))
            {
                var cloMultiChannelParameters = features[FeatureSet.CloMultiChannel.FeatureId];
                if (cloMultiChannelParameters.ContainsKey(CLOMC_MAX_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.MultiChannelMaxNumberOfChannels = int.Parse(cloMultiChannelParameters[CLOMC_MAX_NUMBER_OF_CHANNELS]);
                }
                if (cloMultiChannelParameters.ContainsKey(CLOMC_MIN_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.MultiChannelMinNumberOfChannels = int.Parse(cloMultiChannelParameters[CLOMC_MIN_NUMBER_OF_CHANNELS]);
                }

                // Reads the same BurningHoursClipInterval key text as the single-channel table and
                // applies the same zero check. A value of "0" throws InvalidOperationException
                // after the property is set.
                if (cloMultiChannelParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    deviceProperties.BurninHoursClipInterval = int.Parse(cloMultiChannelParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                    {
                        throw new InvalidOperationException("Dali series 102 driver is using old protocol which does not support ValueBasedIncreaseDecreasePWM!!");
                    }
                }
                if (cloMultiChannelParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                {
                    deviceProperties.MaxPowerLevel = int.Parse(cloMultiChannelParameters[CLO_MAX_POWER_LEVEL]);
                }
            }
        }

        /// <summary>
        /// The dual-channel Clo table only supplies the clip interval and power level; no channel
        /// counts are read for it. It runs after the other Clo readers, so its values are final for
        /// these two properties.
        /// </summary>
        private static void AddCloDualChannelLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.CloDualChannel.FeatureId))
            {
                var primaryCloParameters = features[FeatureSet.CloDualChannel.FeatureId];
                if (primaryCloParameters.ContainsKey(CLO_CLIP_INTERVAL))
                {
                    deviceProperties.BurninHoursClipInterval = int.Parse(primaryCloParameters[CLO_CLIP_INTERVAL]);
                    if (deviceProperties.BurninHoursClipInterval == 0)
                    {
                        throw new InvalidOperationException("Dali series 102 driver is using old protocol which does not support ValueBasedIncreaseDecreasePWM!!");
                    }
                }

                if (primaryCloParameters.ContainsKey(CLO_MAX_POWER_LEVEL))
                {
                    deviceProperties.MaxPowerLevel = int.Parse(primaryCloParameters[CLO_MAX_POWER_LEVEL]);
                }
            }
        }

        /// <summary>
        /// Turns the comma-separated AvailableInterfaces text into a list of trimmed names; an
        /// input of "A, B ,C" yields "A", "B" and "C".
        /// </summary>
        private static void AddControlsInterfaceSelectionLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                var controlIntfParameters = features[FeatureSet.ControlsInterfaceSelection.FeatureId];
                if (controlIntfParameters.ContainsKey(AVAILABLE_INTERFACES))
                {
                    // A new list replaces any earlier one instead of being appended to. Empty
                    // entries are kept: "" gives one empty string, and "A,,B" gives "A", "" and
                    // "B".
                    deviceProperties.AvailableInterfaces = new List<string>();
                    var avaInterfaces = controlIntfParameters[AVAILABLE_INTERFACES];
                    string[] strAvlInterfaces = avaInterfaces.Split(',');
                    foreach (var strAvlInterface in strAvlInterfaces)
                    {
                        deviceProperties.AvailableInterfaces.Add(strAvlInterface.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Reads the corridor enable flag and fade delay. The local named primaryCloParameters
        /// holds the CorridorMode table.
        /// </summary>
        private static void AddCorridorMode(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.CorridorMode.FeatureId))
            {
                var primaryCloParameters = features[FeatureSet.CorridorMode.FeatureId];
                if (primaryCloParameters.ContainsKey(CORRIDOR_MODE_ENABLED))
                {
                    // bool.Parse accepts "True" or "False" in any letter case, with surrounding
                    // whitespace, but not "1" or "0".
                    deviceProperties.CorridorEnabled = bool.Parse(primaryCloParameters[CORRIDOR_MODE_ENABLED]);
                }

                if (primaryCloParameters.ContainsKey(CORRIDOR_FADE_TIME_DELAY))
                {
                    deviceProperties.CorridorTimeFadeDelay = int.Parse(primaryCloParameters[CORRIDOR_FADE_TIME_DELAY]);
                }
            }
        }
        
        /// <summary>
        /// Reads only the MinDimLevel key from the Dali102 table, writing the same MinimumDimLevel
        /// that AddFeatures writes from the flat device table.
        /// </summary>
        private static void AddDali102Limits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Dali102.FeatureId))
            {
                var aocParameters = features[FeatureSet.Dali102.FeatureId];
                // Reads the minimum dim level of the Dali102 table into MinimumDimLevel. The zero
                // check used by the Clo readers is not applied here, so zero is accepted.
                if (aocParameters.ContainsKey(MIN_DIM_LEVEL))
                {
                    deviceProperties.MinimumDimLevel = int.Parse(aocParameters[MIN_DIM_LEVEL]);
                }
            }
        }

        /// <summary>
        /// Every DiagnosticsLed key is parsed with int.Parse, so decimal text such as "12.5" throws
        /// FormatException. Keys are independent, and an absent one leaves its property unchanged.
        /// </summary>
        private static void AddDiagnosticsLedLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.DiagnosticsLed.FeatureId))
            {
                var diagnosticsLedParameters = features[FeatureSet.DiagnosticsLed.FeatureId];
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_NTCR))
                {
                    // NtcR and NtcBeta go to NtcResistance and NtcBeta. These are separate from
                    // the Resistance and Beta properties that the MtpIndoor reader fills.
                    deviceProperties.NtcResistance = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_NTCR]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_BETA))
                {
                    deviceProperties.NtcBeta = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_BETA]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_BINSET))
                {
                    deviceProperties.DiagnosticsBinSetNumber = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_BINSET]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT))
                {
                    deviceProperties.DiagnosticsMaximumNominalCurrent = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAXIMUM_NOMINAL_CURRENT]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE))
                {
                    deviceProperties.MaxLedVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAXIMUM_LED_VOLTAGE]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE))
                {
                    deviceProperties.MainsStartingVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAINS_STARTING_VOLTAGE]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE))
                {
                    deviceProperties.MainsNominalLowVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAINS_NOMINAL_LOW_VOLTAGE]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE))
                {
                    deviceProperties.MainsNominalHighVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAINS_NOMINAL_HIGH_VOLTAGE]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE))
                {
                    deviceProperties.MainsPerformanceLowVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAINS_PERFORMANCE_LOW_VOLTAGE]);
                }
                if (diagnosticsLedParameters.ContainsKey(DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE))
                {
                    deviceProperties.MainsPerformanceHighVoltage = int.Parse(diagnosticsLedParameters[DIAGNOSTICSLED_MAINS_PERFORMANCE_HIGH_VOLTAGE]);
                }
            }
        }

        /// <summary>
        /// Reads the number of programmable dipswitch settings and up to eight default currents,
        /// settings 0 to 7. The count does not limit which defaults are read: with a count of "3",
        /// a DefaultCurrentSetting7 key is still parsed.
        /// </summary>
        private static void AddDipswitchLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Dipswitch.FeatureId))
            {
                var dipswitchParameters = features[FeatureSet.Dipswitch.FeatureId];
                if (dipswitchParameters.ContainsKey(NUMBER_OF_PROG_DIPSWITCH_SETTINGS))
                {
                    deviceProperties.NrOfProgDipswitchSettings = int.Parse(dipswitchParameters[NUMBER_OF_PROG_DIPSWITCH_SETTINGS]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_0))
                {
                    deviceProperties.DefaultCurrentSetting0 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_0]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_1))
                {
                    deviceProperties.DefaultCurrentSetting1 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_1]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_2))
                {
                    deviceProperties.DefaultCurrentSetting2 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_2]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_3))
                {
                    deviceProperties.DefaultCurrentSetting3 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_3]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_4))
                {
                    deviceProperties.DefaultCurrentSetting4 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_4]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_5))
                {
                    deviceProperties.DefaultCurrentSetting5 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_5]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_6))
                {
                    deviceProperties.DefaultCurrentSetting6 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_6]);
                }
                if (dipswitchParameters.ContainsKey(DEFAULT_CURRENT_SETTING_7))
                {
                    deviceProperties.DefaultCurrentSetting7 = int.Parse(dipswitchParameters[DEFAULT_CURRENT_SETTING_7]);
                }
            }
        }

        /// <summary>
        /// Reads only the DMX personality count from the DriverAddressing table.
        /// </summary>
        private static void AddDriverAddressingLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.DriverAddressing.FeatureId))
            {
                var driverAddressingParameters = features[FeatureSet.DriverAddressing.FeatureId];
                if (driverAddressingParameters.ContainsKey(NR_OF_DMX_PERSONALITIES))
                {
                    // byte.Parse limits the count to 0 through 255; "256" and "-1" both throw
                    // OverflowException.
                    deviceProperties.NrOfDmxPersonalities = byte.Parse(driverAddressingParameters[NR_OF_DMX_PERSONALITIES]);
                }
            }
        }

        /// <summary>
        /// Copies the driver temperature protection settings. The three hide keys and DTLEnabled
        /// are booleans; the max limits and the DTL start-dim, stop-dim, shutdown and dim-level
        /// values are ints.
        /// </summary>
        private static void AddDriverTemperatureProtectionLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.DriverTemperatureProtection.FeatureId))
            {
                //Dtp
                var dtpParameters = features[FeatureSet.DriverTemperatureProtection.FeatureId];
                if (dtpParameters.ContainsKey(DTP_HIDE_ENABLED))
                {
                    // HideEnabled writes HideEnable, not a Dtl-prefixed property. The other two
                    // hide keys write DtlHideShutdown and DtlHideStopDim.
                    deviceProperties.HideEnable = bool.Parse(dtpParameters[DTP_HIDE_ENABLED]);
                }

                if (dtpParameters.ContainsKey(DTP_HIDE_SHUTDOWN))
                {
                    deviceProperties.DtlHideShutdown = bool.Parse(dtpParameters[DTP_HIDE_SHUTDOWN]);
                }

                if (dtpParameters.ContainsKey(DTP_HIDE_STOP_DIM))
                {
                    deviceProperties.DtlHideStopDim = bool.Parse(dtpParameters[DTP_HIDE_STOP_DIM]);
                }

                if (dtpParameters.ContainsKey(DTP_MAX_START_DIM))
                {
                    // The Max* values and the DTL* values are stored independently; DtlStartdim,
                    // for example, is not held at or below MaxStartDim here.
                    deviceProperties.MaxStartDim = int.Parse(dtpParameters[DTP_MAX_START_DIM]);
                }

                if (dtpParameters.ContainsKey(DTP_MAX_STOP_DIM))
                {
                    deviceProperties.MaxStopDim = int.Parse(dtpParameters[DTP_MAX_STOP_DIM]);
                }

                if (dtpParameters.ContainsKey(DTP_MAX_SHUTDOWN))
                {
                    deviceProperties.MaxShutDown = int.Parse(dtpParameters[DTP_MAX_SHUTDOWN]);
                }

                if (dtpParameters.ContainsKey(DTP_STARTDIM))
                {
                    deviceProperties.DtlStartdim = int.Parse(dtpParameters[DTP_STARTDIM]);
                }

                if (dtpParameters.ContainsKey(DTP_STOPDIM))
                {
                    deviceProperties.DtlStopdim = int.Parse(dtpParameters[DTP_STOPDIM]);
                }

                if (dtpParameters.ContainsKey(DTP_SHUTDOWN))
                {
                    deviceProperties.DtlShutdown = int.Parse(dtpParameters[DTP_SHUTDOWN]);
                }

                if (dtpParameters.ContainsKey(DTP_DIMLEVEL))
                {
                    deviceProperties.DtlDimlevel = int.Parse(dtpParameters[DTP_DIMLEVEL]);
                }

                if (dtpParameters.ContainsKey(DTP_ENABLED))
                {
                    deviceProperties.DtlEnable = bool.Parse(dtpParameters[DTP_ENABLED]);
                }
            }
        }

        /// <summary>
        /// Reads only the FeatureSet.Dynadim table; the dual-channel table is read by
        /// AddDynadimmerDualChannel. Enum-valued keys go through Enum.Parse, and plain flags go
        /// through Convert.ToBoolean.
        /// </summary>
        private static void AddDynadimmerAndDyndimmerDualChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Dynadim.FeatureId))
            {
                var dynaDimParameters = features[FeatureSet.Dynadim.FeatureId];
                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                {
                    // ShowTimeBased, ShowTwBased and ShowExtendedFadetime are enums, so their text
                    // can be a member name or a number. Numeric text is accepted even when no
                    // member has that value.
                    deviceProperties.ShowTimeBased =
                        (DynadimTimeBased)
                            Enum.Parse(typeof(DynadimTimeBased), dynaDimParameters[DYNADIMMER_SHOW_TIME_BASED]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_TW))
                {
                    deviceProperties.ShowTwBased =
                        (DynadimTwBased)Enum.Parse(typeof(DynadimTwBased), dynaDimParameters[DYNADIMMER_SHOW_TW]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                {
                    // Convert.ToBoolean accepts the same "True"/"False" text as bool.Parse, but
                    // returns false for a null value instead of throwing.
                    deviceProperties.ShowOverride = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_OVERRIDE]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                {
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                {
                    deviceProperties.ShowExtendedFadetime =
                        (DynadimExtendedFadeTime)
                            Enum.Parse(typeof(DynadimExtendedFadeTime),
                                dynaDimParameters[DYNADIMMER_EXTENDED_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                {
                    deviceProperties.DynadimMaxNumberOfScenes =
                        int.Parse(dynaDimParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]);
                }

                // ClipToMinDimLevel is read here and by the dual-channel reader, but not by the
                // DynadimLed reader.
                if (dynaDimParameters.ContainsKey(DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL))
                {
                    deviceProperties.ClipToMinDimLevel =
                        Convert.ToBoolean(dynaDimParameters[DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL]);
                }
            }
        }

        /// <summary>
        /// Reads the DynadimLed table with the same keys and conversions as the Dynadim reader,
        /// minus ClipToMinDimLevel. It runs after that reader, so it overwrites the shared Show*
        /// properties and DynadimMaxNumberOfScenes when both tables are present.
        /// </summary>
        private static void AddDynadimmerLed(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.DynadimLed.FeatureId))
            {
                var dynaDimParameters = features[FeatureSet.DynadimLed.FeatureId];
                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                {
                    deviceProperties.ShowTimeBased = (DynadimTimeBased)Enum.Parse(typeof(DynadimTimeBased), dynaDimParameters[DYNADIMMER_SHOW_TIME_BASED]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_TW))
                {
                    deviceProperties.ShowTwBased = (DynadimTwBased)Enum.Parse(typeof(DynadimTwBased), dynaDimParameters[DYNADIMMER_SHOW_TW]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                {
                    deviceProperties.ShowOverride = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_OVERRIDE]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                {
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                {
                    deviceProperties.ShowExtendedFadetime = (DynadimExtendedFadeTime)Enum.Parse(typeof(DynadimExtendedFadeTime), dynaDimParameters[DYNADIMMER_EXTENDED_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                {
                    deviceProperties.DynadimMaxNumberOfScenes = int.Parse(dynaDimParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]);
                }
            }
        }

        /// <summary>
        /// Reads the dual-channel Dynadim table. Its scene count goes to MCDynadimNrOfScenes,
        /// leaving the other readers' DynadimMaxNumberOfScenes alone. Its Show* flags and
        /// ClipToMinDimLevel do overwrite theirs, and ShowTwBased is not read from this table.
        /// </summary>
        private static void AddDynadimmerDualChannel(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.DynadimmerDualChannel.FeatureId))
            {
                var dynaDimParameters = features[FeatureSet.DynadimmerDualChannel.FeatureId];
                if (dynaDimParameters.ContainsKey(DYNADIMMER_MAX_NUMBER_OF_SCENES))
                {
                    deviceProperties.MCDynadimNrOfScenes = int.Parse(dynaDimParameters[DYNADIMMER_MAX_NUMBER_OF_SCENES]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_TIME_BASED))
                {
                    deviceProperties.ShowTimeBased = (DynadimTimeBased)Enum.Parse(typeof(DynadimTimeBased), dynaDimParameters[DYNADIMMER_SHOW_TIME_BASED]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_OVERRIDE))
                {
                    deviceProperties.ShowOverride = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_OVERRIDE]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_SHOW_FADETIME))
                {
                    deviceProperties.ShowFadeTime = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_SHOW_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_EXTENDED_FADETIME))
                {
                    deviceProperties.ShowExtendedFadetime = (DynadimExtendedFadeTime)Enum.Parse(typeof(DynadimExtendedFadeTime), dynaDimParameters[DYNADIMMER_EXTENDED_FADETIME]);
                }

                if (dynaDimParameters.ContainsKey(DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL))
                {
                    deviceProperties.ClipToMinDimLevel = Convert.ToBoolean(dynaDimParameters[DYNADIMMER_CLIP_TO_MIN_DIM_LEVEL]);
                }
            }
        }

        /// <summary>
        /// Copies the emergency dimming availability, level range and level unit. The unit is an
        /// EmergencyLevelUnit enum parsed from a name or a number, and Min and Max are not compared
        /// here.
        /// </summary>
        private static void AddEmergenceLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Emergency.FeatureId))
            {
                var emergeParameters = features[FeatureSet.Emergency.FeatureId];
                if (emergeParameters.ContainsKey(EMERGENCY_ALLOW_DIMMING_AVAILABLE))
                {
                    deviceProperties.EmergencyAllowDimmingAvailable =
                        bool.Parse(emergeParameters[EMERGENCY_ALLOW_DIMMING_AVAILABLE]);
                }
                if (emergeParameters.ContainsKey(EMERGENCY_MIN))
                {
                    deviceProperties.EmergencyMin = int.Parse(emergeParameters[EMERGENCY_MIN]);
                }
                if (emergeParameters.ContainsKey(EMERGENCY_MAX))
                {
                    deviceProperties.EmergencyMax = int.Parse(emergeParameters[EMERGENCY_MAX]);
                }
                if (emergeParameters.ContainsKey(EMERGENCY_LEVEL_UNIT))
                {
                    deviceProperties.EmergencyLevelUnit =
                        (EmergencyLevelUnit)Enum.Parse(typeof(EmergencyLevelUnit), emergeParameters[EMERGENCY_LEVEL_UNIT]);
                }
            }
        }

        /// <summary>
        /// Reads the single flag AutoResetEnergyConsumedEnabled through Convert.ToBoolean, so "1"
        /// is not accepted and throws FormatException.
        /// </summary>
        private static void AddEnergyMeterLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.EnergyMeter.FeatureId))
            {
                var energyMeterParameters = features[FeatureSet.EnergyMeter.FeatureId];
                if (energyMeterParameters.ContainsKey(ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED))
                {
                    deviceProperties.AutoResetEnergyConsumedEnabled = Convert.ToBoolean(energyMeterParameters[ENERGY_METER_AUTO_RESET_ENERGY_CONSUMED_ENABLED]);
                }
            }
        }

        /// <summary>
        /// Reads the line-switch flags and the note-1 high-voltage maximum. Every flag uses
        /// bool.Parse, so only "True" or "False" text, in any case, is valid; the maximum is an
        /// int.
        /// </summary>
        private static void AddLineSwitchLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.LineSwitch.FeatureId))
            {
                var lineSwitchParameters = features[FeatureSet.LineSwitch.FeatureId];
                if (lineSwitchParameters.ContainsKey(LINESWITCH_HAS_ENABLED))
                {
                    deviceProperties.LineSwitchHasEnabled = bool.Parse(lineSwitchParameters[LINESWITCH_HAS_ENABLED]);
                }
                if (lineSwitchParameters.ContainsKey(LINESWITCH_SHOW_NOTE_2))
                {
                    deviceProperties.LineSwitchShowNote2 = bool.Parse(lineSwitchParameters[LINESWITCH_SHOW_NOTE_2]);
                }
                if (lineSwitchParameters.ContainsKey(LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE))
                {
                    deviceProperties.LineSwitchNote1HighVoltageMaxValue =
                        int.Parse(lineSwitchParameters[LINESWITCH_NOTE_1_HIGH_VOLTAGE_MAX_VALUE]);
                }
                if (lineSwitchParameters.ContainsKey(LINESWITCH_SHOW_FADE_OPTIONS))
                {
                    deviceProperties.LineSwitchShowFadeOptions =
                        bool.Parse(lineSwitchParameters[LINESWITCH_SHOW_FADE_OPTIONS]);
                }
                if (lineSwitchParameters.ContainsKey(LINESWITCH_HAS_LEVEL_TWO))
                {
                    deviceProperties.LineSwitchHasLevelTwo = bool.Parse(lineSwitchParameters[LINESWITCH_HAS_LEVEL_TWO]);
                }
            }
        }

        /// <summary>
        /// Converts the LPT test id mask from a decimal integer into a list of four bytes in the
        /// machine's byte order. On a little-endian machine, "258" becomes [2, 1, 0, 0]. Values
        /// above 2147483647 throw OverflowException, and "-1" gives four bytes of 255.
        /// </summary>
        private static void AddLptFeatures(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Lpt.FeatureId))
            {
                var lptParameters = features[FeatureSet.Lpt.FeatureId];
                if (lptParameters.ContainsKey(LPT_TEST_ID_MASK))
                {
                    deviceProperties.LptTestIdMask = BitConverter.GetBytes(int.Parse(lptParameters[LPT_TEST_ID_MASK])).ToList();
                }
            }
        }

        /// <summary>
        /// Copies the 1-to-10 V minimum dim level settings: the Min/Max range, selectable-curve
        /// flags, dim-to-off and fade flags, and the min-dim-current values. The keys use three
        /// different conversions, so the expected text differs from key to key.
        /// </summary>
        private static void AddMinimumDimLevelLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                var oneToTenVoltParameter = features[FeatureSet.MinDimLevelOneToTenVolt.FeatureId];
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MIN))
                {
                    deviceProperties.MinDimLvl1To10VMin = int.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_MIN]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MAX))
                {
                    deviceProperties.MinDimLvl1To10VMax = int.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_MAX]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED))
                {
                    deviceProperties.MinDimLvl1To10VHasEnabled =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_HAS_ENABLED]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION))
                {
                    deviceProperties.MinDimLvl1To10VCurveSelection =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_CURVE_SELECTION]);
                }
                // Each Selectable key is an independent flag; none of them is read on condition of
                // HasCurveSelection being true.
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE))
                {
                    deviceProperties.MinDimLvl1To10VCurvedSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_CURVED_SELECTABLE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE))
                {
                    deviceProperties.MinDimLvl1To8VLinearSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_8_V_LINEAR_SELECTABLE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE))
                {
                    deviceProperties.MinDimLvl1To8VLogSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_8_V_LOG_SELECTABLE]);
                }

                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE))
                {
                    deviceProperties.MinDimLvl1To9VLinearSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_9_V_LINEAR_SELECTABLE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE))
                {
                    deviceProperties.MinDimLvl1To9VReversedLinearSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_9_V_REVERSED_LINEAR_SELECTABLE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE))
                {
                    deviceProperties.MinDimLvl0To5VReversedLinearSelectable =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_0_TO_5_V_REVERSED_LINEAR_SELECTABLE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF))
                {
                    deviceProperties.HasDimToOff = bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_HAS_DIM_TO_OFF]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED))
                {
                    // Read as an integer and then turned into a flag: "0" gives false, and any
                    // other integer, such as "1" or "5", gives true. Text like "True" throws
                    // FormatException here, even though the neighbouring keys expect that form.
                    var enable = Convert.ToInt32(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFENABLED]);
                    deviceProperties.HasDimOffEnabled = Convert.ToBoolean(enable);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD))
                {
                    deviceProperties.HasDimOffThreshold =
                        bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_Has_DIMOFFTHRESHOLD]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE))
                {
                    deviceProperties.HasFastFade = bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_HAS_FASTFADE]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF))
                {
                    deviceProperties.HasFadeOnFadeOff = bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_HAS_FADEONFADEOFF]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel))
                {
                    // Parsed as a boolean and stored as an int: "True" becomes 1 and "False"
                    // becomes 0. Numeric text like "20" throws FormatException.
                    deviceProperties.MinDimCurrentLevel = Convert.ToInt32(bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_MinDimCurrentLevel]));
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel))
                {
                    // Same boolean-to-int conversion as the key above, so HasMinDimCurrentLevel
                    // ends as 1 or 0.
                    deviceProperties.HasMinDimCurrentLevel = Convert.ToInt32(bool.Parse(oneToTenVoltParameter[MIN_DIM_LEVEL_1_TO_10_V_HasMinDimCurrentLevel]));
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue))
                {
                    // The minimum min-dim-current value goes through Convert.ToInt32. Unlike
                    // int.Parse, used for the maximum and default below, it returns 0 for a null
                    // value rather than throwing.
                    deviceProperties.HasMinimumMinDimCurrentLevel = Convert.ToInt32(oneToTenVoltParameter[MIN_DIM_CURRENT_1_TO_10_V_MinDimCurrentLevelValue]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue))
                {
                    deviceProperties.HasMaximumMinDimCurrentLevel = int.Parse(oneToTenVoltParameter[MIN_DIM_CURRENT_1_TO_10_V_MaxDimCurrentLevelValue]);
                }
                if (oneToTenVoltParameter.ContainsKey(MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue))
                {
                    deviceProperties.HasDefaultDimCurrentLevel = int.Parse(oneToTenVoltParameter[MIN_DIM_CURRENT_1_TO_10_V_DefaultDimCurrentLevelValue]);
                }
            }
        }

        /// <summary>
        /// Reads the MtpIndoor table and fills in defaults: ShutdownTemperatureMtpConfigurable
        /// becomes true and DimStartStopDelta becomes 8 when their keys are missing.
        /// Startstopdimhasvalue records whether the table supplied Startdim or Stopdim.
        /// </summary>
        private static void AddMtpIndoorLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.MtpIndoor.FeatureId))
            {
                var mtpIndoorParameters = features[FeatureSet.MtpIndoor.FeatureId];
                // Set to true first and cleared by either Startdim or Stopdim below. A table with
                // neither leaves it true, while a table with only Stopdim leaves it false even
                // though Startdim was not supplied.
                deviceProperties.Startstopdimhasvalue = true;
                if (mtpIndoorParameters.ContainsKey(MTP_INDOOR_SHUTDOWN_CONFIGURABLE))
                {
                    deviceProperties.ShutdownTemperatureMtpConfigurable =
                        bool.Parse(mtpIndoorParameters[MTP_INDOOR_SHUTDOWN_CONFIGURABLE]);
                }
                else
                {
                    // Unlike most keys, absence here writes a value instead of leaving the
                    // property untouched.
                    deviceProperties.ShutdownTemperatureMtpConfigurable = true;
                }
                if (mtpIndoorParameters.ContainsKey(MTP_INDOOR_DIM_START_STOP_DELTA))
                {
                    deviceProperties.DimStartStopDelta = int.Parse(mtpIndoorParameters[MTP_INDOOR_DIM_START_STOP_DELTA]);
                }
                else
                {
                    // A delta of 8 is written when the table gives none; a supplied "0" is kept as
                    // 0.
                    deviceProperties.DimStartStopDelta = 8;
                }
                if (mtpIndoorParameters.ContainsKey(MTP_HAS_LED_LIGHT_ENGINES))
                {
                    deviceProperties.HasLedLightEngines = bool.Parse(mtpIndoorParameters[MTP_HAS_LED_LIGHT_ENGINES]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_AVAILABLE_NTCS))
                {
                    // Split has no trim step, so "Ntc1,Ntc2" sets both flags but "Ntc1, Ntc2" sets
                    // only Ntc1, because the second entry is " Ntc2". Matching is exact and
                    // case-sensitive, and the flag of every name not in the list is set to false.
                    var avalNtcsString = mtpIndoorParameters[MTP_AVAILABLE_NTCS];
                    string[] avalNtcs = avalNtcsString.Split(',');
                    deviceProperties.Ntc1Selectable = avalNtcs.Contains("Ntc1");
                    deviceProperties.Ntc2Selectable = avalNtcs.Contains("Ntc2");
                    deviceProperties.Ntc3Selectable = avalNtcs.Contains("Ntc3");
                    deviceProperties.Ntc4Selectable = avalNtcs.Contains("Ntc4");
                    deviceProperties.Ntc5Selectable = avalNtcs.Contains("Ntc5");
                }
                if (mtpIndoorParameters.ContainsKey(MTP_ENABLED))
                {
                    // MtpEnabled and LightEnginesEnabled are read here even though their constants
                    // are grouped under outdoor.
                    deviceProperties.MtpEnabled = bool.Parse(mtpIndoorParameters[MTP_ENABLED]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_LIGHTENGINE_ENABLED))
                {
                    // Parsed as an integer and then turned into a flag: "0" gives false, any other
                    // integer gives true, and "True" throws FormatException.
                    deviceProperties.LightEnginesEnabled =
                        Convert.ToBoolean(int.Parse(mtpIndoorParameters[MTP_LIGHTENGINE_ENABLED]));
                }
                if (mtpIndoorParameters.ContainsKey(MTP_NTCSELECTEDINDEX))
                {
                    deviceProperties.NtcSelectedIndex = int.Parse(mtpIndoorParameters[MTP_NTCSELECTEDINDEX]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_BETA))
                {
                    deviceProperties.Beta = int.Parse(mtpIndoorParameters[MTP_BETA]);
                }

                if (mtpIndoorParameters.ContainsKey(MTP_RESISTANCE))
                {
                    deviceProperties.Resistance = int.Parse(mtpIndoorParameters[MTP_RESISTANCE]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_STARTDIM))
                {
                    // Either start or stop dim marks the pair as supplied. The flag is cleared
                    // before the value is parsed, so a bad number still leaves it false.
                    deviceProperties.Startstopdimhasvalue = false;
                    deviceProperties.Startdim = int.Parse(mtpIndoorParameters[MTP_STARTDIM]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_STOPDIM))
                {
                    deviceProperties.Startstopdimhasvalue = false;
                    deviceProperties.Stopdim = int.Parse(mtpIndoorParameters[MTP_STOPDIM]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_SHUTDOWN))
                {
                    deviceProperties.Shutdown = int.Parse(mtpIndoorParameters[MTP_SHUTDOWN]);
                }
                if (mtpIndoorParameters.ContainsKey(MTP_DIMLEVEL))
                {
                    deviceProperties.Dimlevel = int.Parse(mtpIndoorParameters[MTP_DIMLEVEL]);
                }
            }
        }

        /// <summary>
        /// Reads only the LED light engine flag and MtpEnabled from the MtpOutdoor table; none of
        /// the indoor defaults are applied here.
        /// </summary>
        private static void AddMtpOutdoorLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.MtpOutdoor.FeatureId))
            {
                var mtpOutdoorParameters = features[FeatureSet.MtpOutdoor.FeatureId];
                if (mtpOutdoorParameters.ContainsKey(MTP_HAS_LED_LIGHT_ENGINES))
                {
                    deviceProperties.HasLedLightEngines = bool.Parse(mtpOutdoorParameters[MTP_HAS_LED_LIGHT_ENGINES]);
                }
                if (mtpOutdoorParameters.ContainsKey(MTP_ENABLED))
                {
                    deviceProperties.MtpEnabled = bool.Parse(mtpOutdoorParameters[MTP_ENABLED]);
                }
            }
        }

        /// <summary>
        /// Copies the LED-set resistor range as ints and two warning flags, named for the Aoc and
        /// LED-set tabs, with bool.Parse.
        /// </summary>
        private static void AddNtcOnLedSetLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.NtcOnLedSet.FeatureId))
            {
                var ntcOnLedSetParameters = features[FeatureSet.NtcOnLedSet.FeatureId];
                if (ntcOnLedSetParameters.ContainsKey(NTC_ON_LED_SET_MIN_RESISTOR))
                {
                    deviceProperties.LedSetMinResistorValue = int.Parse(ntcOnLedSetParameters[NTC_ON_LED_SET_MIN_RESISTOR]);
                }
                if (ntcOnLedSetParameters.ContainsKey(NTC_ON_LED_SET_MAX_RESISTOR))
                {
                    deviceProperties.LedSetMaxResistorValue = int.Parse(ntcOnLedSetParameters[NTC_ON_LED_SET_MAX_RESISTOR]);
                }
                if (ntcOnLedSetParameters.ContainsKey(NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_AOC_TAB))
                {
                    deviceProperties.ShowNtcOnLedSetWarningOnAocTab = 
                        bool.Parse(ntcOnLedSetParameters[NTC_ON_LED_SET_SHOW_LEDSET_WARNING_ON_AOC_TAB]);
                }
                if (ntcOnLedSetParameters.ContainsKey(NTC_ON_LED_SET_SHOW_AOC_WARNING_ON_LEDSET_TAB))
                {
                    deviceProperties.ShowAocWarningOnNtcOnLedSetTab = 
                        bool.Parse(ntcOnLedSetParameters[NTC_ON_LED_SET_SHOW_AOC_WARNING_ON_LEDSET_TAB]);
                }
            }
        }

        /// <summary>
        /// Maps the battery type name through _batteryTypes and reads whether the type is
        /// configurable.
        /// </summary>
        private static void AddSelfContainedEmergencyLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.SelfContainedEmergency.FeatureId))
            {
                var selfContainedEmergencyParameters = features[FeatureSet.SelfContainedEmergency.FeatureId];
                if (selfContainedEmergencyParameters.ContainsKey(TRUSTSIGHT_EMERGENCY_BATTERY_TYPE))
                {
                    // The name must match a dictionary key exactly: "LiFePo4" gives 1, while
                    // "lifepo4" or any unlisted name throws KeyNotFoundException.
                    deviceProperties.SelfContainedEmergencyBatteryType = _batteryTypes[selfContainedEmergencyParameters[TRUSTSIGHT_EMERGENCY_BATTERY_TYPE]];
                }
                if (selfContainedEmergencyParameters.ContainsKey(TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE))
                {
                    deviceProperties.SelfContainedEmergencyBatteryTypeConfigurable = Convert.ToBoolean(
                        selfContainedEmergencyParameters[TRUSTSIGHT_EMERGENCY_BATTERY_TYPE_CONFIGURABLE]);
                }
            }
        }

        /// <summary>
        /// Copies the SR bridge power limit as an int and three flags with bool.Parse.
        /// SrbEnabledFeatures is a single flag here, not a list.
        /// </summary>
        private static void AddSrBridgeLoadSpecificationLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.SrBridgeLoadSpecification.FeatureId))
            {
                var srBridgeLoadSpecificationParameters = features[FeatureSet.SrBridgeLoadSpecification.FeatureId];
                if (srBridgeLoadSpecificationParameters.ContainsKey(SRB_MAX_POWER_LIMIT))
                {
                    deviceProperties.SrbMaxPowerLimit = int.Parse(srBridgeLoadSpecificationParameters[SRB_MAX_POWER_LIMIT]);
                }
                if (srBridgeLoadSpecificationParameters.ContainsKey(SRB_ENABLED_FEATURES))
                {
                    deviceProperties.SrbEnabledFeatures = bool.Parse(
                        srBridgeLoadSpecificationParameters[SRB_ENABLED_FEATURES]);
                }
                if (srBridgeLoadSpecificationParameters.ContainsKey(SRB_HAS_ENABLED))
                {
                    deviceProperties.SrbHasEnabled = bool.Parse(srBridgeLoadSpecificationParameters[SRB_HAS_ENABLED]);
                }
                if (srBridgeLoadSpecificationParameters.ContainsKey(MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED))
                {
                    deviceProperties.MinLampDetectionDimLevelEnabled = bool.Parse(
                        srBridgeLoadSpecificationParameters[MIN_LAMP_DETECTION_DIM_LEVEL_ENABLED]);
                }
            }
        }
        /// <summary>
        /// Reads nine SR power-supply flags with bool.Parse: four capability flags (HasSrPsu*) and
        /// five setting flags. They are read separately, so a setting such as SrPsuHBEnable is
        /// stored even when HasSrPsuHeartBeat is false.
        /// </summary>
        private static void AddSrPsuLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.SrPowerSupply.FeatureId))
            {
                var srPsuSpecificationParameters = features[FeatureSet.SrPowerSupply.FeatureId];
                if (srPsuSpecificationParameters.ContainsKey(HAS_SR_PSU_CURRENT_SELECT))
                {
                    deviceProperties.HasSrPsuCurrentSelect = bool.Parse(
                        srPsuSpecificationParameters[HAS_SR_PSU_CURRENT_SELECT]);
                }
                if (srPsuSpecificationParameters.ContainsKey(HAS_SR_PSU_AUTO_DISABLE))
                {
                    deviceProperties.HasSrPsuAutoDisable = bool.Parse(
                        srPsuSpecificationParameters[HAS_SR_PSU_AUTO_DISABLE]);
                }
                if (srPsuSpecificationParameters.ContainsKey(HAS_SR_PSU_HEART_BEAT))
                {
                    deviceProperties.HasSrPsuHeartBeat = bool.Parse(
                        srPsuSpecificationParameters[HAS_SR_PSU_HEART_BEAT]);
                }
                if (srPsuSpecificationParameters.ContainsKey(HAS_SR_PSU_LAST_GASP))
                {
                    deviceProperties.HasSrPsuLastGasp = bool.Parse(
                        srPsuSpecificationParameters[HAS_SR_PSU_LAST_GASP]);
                }
                if (srPsuSpecificationParameters.ContainsKey(SR_PSU_ENABLED))
                {
                    deviceProperties.SrPsuEnabled = bool.Parse(
                        srPsuSpecificationParameters[SR_PSU_ENABLED]);
                }
                if (srPsuSpecificationParameters.ContainsKey(SR_PSU_CURRENT_SELECT))
                {
                    deviceProperties.SrPsuCurrentSelect = bool.Parse(
                        srPsuSpecificationParameters[SR_PSU_CURRENT_SELECT]);
                }
                if (srPsuSpecificationParameters.ContainsKey(SR_PSU_AUTO_DISABLE))
                {
                    deviceProperties.SrPsuAutoDisable = bool.Parse(
                        srPsuSpecificationParameters[SR_PSU_AUTO_DISABLE]);
                }
                if (srPsuSpecificationParameters.ContainsKey(SR_PSU_HEARTBEAT_ENABLE))
                {
                    deviceProperties.SrPsuHBEnable = bool.Parse(
                        srPsuSpecificationParameters[SR_PSU_HEARTBEAT_ENABLE]);
                }
                if (srPsuSpecificationParameters.ContainsKey(SR_PSU_LAST_GASP_ENABLE))
                {
                    deviceProperties.SrPsuLastGaspEnable = bool.Parse(
                        srPsuSpecificationParameters[SR_PSU_LAST_GASP_ENABLE]);
                }
            }
        }

        /// <summary>
        /// Reads the start-up fade time range and unit. AstUnit is a ushort, so "70000" throws
        /// OverflowException.
        /// </summary>
        private static void AddStartUpFadeTimeLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.StartUpFadeTime.FeatureId))
            {
                var startUpFadeTimeParameters = features[FeatureSet.StartUpFadeTime.FeatureId];
                if (startUpFadeTimeParameters.ContainsKey(AST_MIN))
                {
                    deviceProperties.MinimumAstValue = int.Parse(startUpFadeTimeParameters[AST_MIN]);
                }
                if (startUpFadeTimeParameters.ContainsKey(AST_MAX))
                {
                    deviceProperties.MaximumAstValue = int.Parse(startUpFadeTimeParameters[AST_MAX]);
                }
                if (startUpFadeTimeParameters.ContainsKey(AST_UNIT))
                {
                    deviceProperties.AstUnit = ushort.Parse(startUpFadeTimeParameters[AST_UNIT]);
                }
            }
        }

        /// <summary>
        /// Copies the bi-level range, two tri-level line ranges and an enable flag. Each bound is
        /// its own key, and the min and max of a pair are not compared.
        /// </summary>
        private static void AddStepDimmingLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.StepDimming.FeatureId))
            {
                var stepDimmingParameters = features[FeatureSet.StepDimming.FeatureId];
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_BI_DIM_LEVEL_MIN))
                {
                    deviceProperties.BiMinDimLevel = int.Parse(stepDimmingParameters[STEPDIMMING_BI_DIM_LEVEL_MIN]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_BI_DIM_LEVEL_MAX))
                {
                    deviceProperties.BiMaxDimLevel = int.Parse(stepDimmingParameters[STEPDIMMING_BI_DIM_LEVEL_MAX]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_TRILINE1_DIM_LEVEL_MIN))
                {
                    deviceProperties.TriLine1MinDimLevel =
                        int.Parse(stepDimmingParameters[STEPDIMMING_TRILINE1_DIM_LEVEL_MIN]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_TRILINE1_DIM_LEVEL_MAX))
                {
                    deviceProperties.TriLine1MaxDimLevel =
                        int.Parse(stepDimmingParameters[STEPDIMMING_TRILINE1_DIM_LEVEL_MAX]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_TRILINE2_DIM_LEVEL_MIN))
                {
                    deviceProperties.TriLine2MinDimLevel =
                        int.Parse(stepDimmingParameters[STEPDIMMING_TRILINE2_DIM_LEVEL_MIN]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_TRILINE2_DIM_LEVEL_MAX))
                {
                    deviceProperties.TriLine2MaxDimLevel =
                        int.Parse(stepDimmingParameters[STEPDIMMING_TRILINE2_DIM_LEVEL_MAX]);
                }
                if (stepDimmingParameters.ContainsKey(STEPDIMMING_HAS_ENABLED))
                {
                    deviceProperties.StepDimmingHasEnabled = bool.Parse(stepDimmingParameters[STEPDIMMING_HAS_ENABLED]);
                }
            }
        }

        /// <summary>
        /// Reads tunable-white data: CCT Aoc bounds, output-control options, cool and warm endpoint
        /// data through two helpers, power-on and failure colour temperatures, per-channel Aoc
        /// values and FlexTune properties. Target widths differ: ushort for the CCT, Tc and Aoc
        /// values, byte for the option values, and int for the physical and rated figures, so each
        /// text must fit its type.
        /// </summary>
        private static void AddTunableWhiteLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.TunableWhite.FeatureId))
            {
                var tunableWhiteParameters = features[FeatureSet.TunableWhite.FeatureId];
                if (tunableWhiteParameters.ContainsKey(TW_CCT_MINIMUM_AOC))
                {
                    deviceProperties.CctMinimumAoc = ushort.Parse(tunableWhiteParameters[TW_CCT_MINIMUM_AOC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_CCT_MAXIMUM_AOC))
                {
                    deviceProperties.CctMaximumAoc = ushort.Parse(tunableWhiteParameters[TW_CCT_MAXIMUM_AOC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS))
                {
                    deviceProperties.CctLightOutputControlOptions =
                        byte.Parse(tunableWhiteParameters[TW_CCT_LIGHT_OUTPUT_CONTROL_OPTIONS]);
                }
                // The cool and warm helpers read from the same table and write disjoint
                // properties, so their order relative to each other and to the surrounding keys
                // has no effect.
                AddTwPropertiesCool(deviceProperties, tunableWhiteParameters);
                AddTwPropertiesWarm(deviceProperties, tunableWhiteParameters);
                if (tunableWhiteParameters.ContainsKey(TW_POWER_ON_TC))
                {
                    // This PowerOnTc can be overwritten by the TouchAndDim reader, which runs
                    // later in UpdateProperties.
                    deviceProperties.PowerOnTc = ushort.Parse(tunableWhiteParameters[TW_POWER_ON_TC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_COOL_AOC))
                {
                    deviceProperties.CoolAoc = ushort.Parse(tunableWhiteParameters[TW_COOL_AOC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_WARM_AOC))
                {
                    deviceProperties.WarmAoc = ushort.Parse(tunableWhiteParameters[TW_WARM_AOC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_SYSTEM_FAILURE_TC))
                {
                    deviceProperties.SystemFailureTc = ushort.Parse(tunableWhiteParameters[TW_SYSTEM_FAILURE_TC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_LIGHT_OUTPUT_OVER_TC))
                {
                    // LightOutputOverTc is parsed as a byte, which limits it to 0 through 255.
                    deviceProperties.LightOutputOverTc = byte.Parse(tunableWhiteParameters[TW_LIGHT_OUTPUT_OVER_TC]);
                }
                if (tunableWhiteParameters.ContainsKey(TW_FLEXTUNE_PROPERTIES))
                {
                    deviceProperties.FlexTuneProperties = int.Parse(tunableWhiteParameters[TW_FLEXTUNE_PROPERTIES]);
                }
            }
        }

        /// <summary>
        /// Reads the cool endpoint: chromaticity x and y as ushort, and the physical coolest colour
        /// temperature, rated lumens and rated current as int.
        /// </summary>
        private static void AddTwPropertiesCool(DeviceProperties deviceProperties,
            Dictionary<string, string> tunableWhiteParameters)
        {
            if (tunableWhiteParameters.ContainsKey(TW_COOL_X))
            {
                deviceProperties.CoolX = ushort.Parse(tunableWhiteParameters[TW_COOL_X]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_COOL_Y))
            {
                deviceProperties.CoolY = ushort.Parse(tunableWhiteParameters[TW_COOL_Y]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_TC_PHYSICAL_COOLEST))
            {
                deviceProperties.TcPhysicalCoolest = int.Parse(tunableWhiteParameters[TW_TC_PHYSICAL_COOLEST]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_COOL_RATED_LM))
            {
                deviceProperties.CoolRatedLm = int.Parse(tunableWhiteParameters[TW_COOL_RATED_LM]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_COOL_RATED_CURRENT))
            {
                deviceProperties.CoolRatedCurrent = int.Parse(tunableWhiteParameters[TW_COOL_RATED_CURRENT]);
            }
        }

        /// <summary>
        /// Mirrors the cool helper for the warm endpoint, with the same type for each key.
        /// </summary>
        private static void AddTwPropertiesWarm(DeviceProperties deviceProperties, Dictionary<string, string> tunableWhiteParameters)
        {
            if (tunableWhiteParameters.ContainsKey(TW_WARM_X))
            {
                deviceProperties.WarmX = ushort.Parse(tunableWhiteParameters[TW_WARM_X]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_WARM_Y))
            {
                deviceProperties.WarmY = ushort.Parse(tunableWhiteParameters[TW_WARM_Y]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_TC_PHYSICAL_WARMEST))
            {
                deviceProperties.TcPhysicalWarmest = int.Parse(tunableWhiteParameters[TW_TC_PHYSICAL_WARMEST]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_WARM_RATED_LM))
            {
                deviceProperties.WarmRatedLm = int.Parse(tunableWhiteParameters[TW_WARM_RATED_LM]);
            }
            if (tunableWhiteParameters.ContainsKey(TW_WARM_RATED_CURRENT))
            {
                deviceProperties.WarmRatedCurrent = int.Parse(tunableWhiteParameters[TW_WARM_RATED_CURRENT]);
            }
        }

        /// <summary>
        /// Reads the touch-and-dim enable flags and the power-on colour temperature. Its Enabled
        /// key has the same text as the corridor and SR bridge enable keys, but only this feature's
        /// table is read here.
        /// </summary>
        private static void AddTouchAndDimLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.TouchAndDim.FeatureId))
            {
                var touchAndDimParameters = features[FeatureSet.TouchAndDim.FeatureId];
                if (touchAndDimParameters.ContainsKey(TD_TOUCHDIM_ENABLED))
                {
                    deviceProperties.TouchDimEnabled = bool.Parse(touchAndDimParameters[TD_TOUCHDIM_ENABLED]);
                }
                if (touchAndDimParameters.ContainsKey(TD_TUNABLE_WHITE_ENABLED))
                {
                    deviceProperties.TouchDimTWEnabled = bool.Parse(touchAndDimParameters[TD_TUNABLE_WHITE_ENABLED]);
                }
                if (touchAndDimParameters.ContainsKey(TD_POWER_ON_CCT))
                {
                    // Writes PowerOnTc, which AddTunableWhiteLimits also writes. This reader runs
                    // later, so a PowerOnCCT value replaces the tunable-white one.
                    deviceProperties.PowerOnTc = ushort.Parse(touchAndDimParameters[TD_POWER_ON_CCT]);
                }
            }
        }

        /// <summary>
        /// Reads the wireless-interface byte and converts the test id mask the same way as the LPT
        /// mask: an int turned into four bytes in machine byte order.
        /// </summary>
        private static void AddFccRedLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.FccRed.FeatureId))
            {
                var fccRedParameters = features[FeatureSet.FccRed.FeatureId];
                if (fccRedParameters.ContainsKey(FCC_RED_WIRELESS_INTERFACES))
                {
                    deviceProperties.FccRedWirelessInterfaces = byte.Parse(fccRedParameters[FCC_RED_WIRELESS_INTERFACES]);
                }
                if (fccRedParameters.ContainsKey(FCC_RED_TEST_ID_MASK))
                {
                    deviceProperties.FccRedTestIdMask = BitConverter.GetBytes(int.Parse(fccRedParameters[FCC_RED_TEST_ID_MASK])).ToList();
                }
            }
        }

        /// <summary>
        /// Reads the signed transmit power bounds with TryGetValue, which finds and fetches in one
        /// lookup.
        /// </summary>
        private static void AddTxPowerLimits(Dictionary<string, Dictionary<string, string>> features,
            DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.TxPower.FeatureId))
            {
                var txPowerParameters = features[FeatureSet.TxPower.FeatureId];
                if (txPowerParameters.TryGetValue(TX_POWER_MINIMUM, out string minValue))
                {
                    // sbyte limits each bound to -128 through 127, so "-20" works and "200" throws
                    // OverflowException.
                    deviceProperties.TxPowerMinimum = sbyte.Parse(minValue);
                }
                if (txPowerParameters.TryGetValue(TX_POWER_MAXIMUM, out string maxValue))
                {
                    deviceProperties.TxPowerMaximum = sbyte.Parse(maxValue);
                }
            }
        }

        /// <summary>
        /// Reads the per-configuration byte values and the default configuration mode from the
        /// MultiConfigMode table. Each value must fit in a byte, so "300" throws OverflowException.
        /// </summary>
        private static void AddMultiConfigMode(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.MultiConfigMode.FeatureId))
            {
                var multiConfigParameters = features[FeatureSet.MultiConfigMode.FeatureId];
                if (multiConfigParameters.ContainsKey(ONE_OF_207))
                {
                    deviceProperties.OneOf207 = byte.Parse(multiConfigParameters[ONE_OF_207]);
                }

                if (multiConfigParameters.ContainsKey(TWO_OF_207))
                {
                    deviceProperties.TwoOf207 = byte.Parse(multiConfigParameters[TWO_OF_207]);
                }

                if (multiConfigParameters.ContainsKey(THREE_OF_207))
                {
                    deviceProperties.ThreeOf207 = byte.Parse(multiConfigParameters[THREE_OF_207]);
                }

                if (multiConfigParameters.ContainsKey(FOUR_OF_207))
                {
                    deviceProperties.FourOf207 = byte.Parse(multiConfigParameters[FOUR_OF_207]);
                }

                if (multiConfigParameters.ContainsKey(ONE_OF_209_TC))
                {
                    deviceProperties.OneOf209TC = byte.Parse(multiConfigParameters[ONE_OF_209_TC]);
                }

                if (multiConfigParameters.ContainsKey(TWO_OF_209_TC))
                {
                    deviceProperties.TwoOf209TC = byte.Parse(multiConfigParameters[TWO_OF_209_TC]);
                }

                if (multiConfigParameters.ContainsKey(ONE_OF_209_RGBWAF))
                {
                    deviceProperties.OneOf209RGBWAF = byte.Parse(multiConfigParameters[ONE_OF_209_RGBWAF]);
                }

                if (multiConfigParameters.ContainsKey(ONE_OF_209_RGBWAFPLUSXY))
                {
                    deviceProperties.OneOf209RGBWAFPlusXY = byte.Parse(multiConfigParameters[ONE_OF_209_RGBWAFPLUSXY]);
                }

                if (multiConfigParameters.ContainsKey(ONE_OF_207_PLUUS_ONE_OF_209_TC))
                {
                    deviceProperties.OneOf207PlusOneOf209TC = byte.Parse(multiConfigParameters[ONE_OF_207_PLUUS_ONE_OF_209_TC]);
                }

                if (multiConfigParameters.ContainsKey(DEFAULT_MULTICONFIGMODE))
                {
                    // The default mode is stored as a raw byte; it is not checked against the
                    // configuration values read above.
                    deviceProperties.DefaultConfigurationMode = byte.Parse(multiConfigParameters[DEFAULT_MULTICONFIGMODE]);
                }
            }
        }

        /// <summary>
        /// Reads the Dali209 table's physical coolest and warmest colour temperatures into their
        /// own properties, separate from the tunable-white TcPhysicalCoolest and TcPhysicalWarmest.
        /// </summary>
        private static void AddDali209Limits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.Dali209.FeatureId))
            {
                var dali209Parameters = features[FeatureSet.Dali209.FeatureId];
                if (dali209Parameters.ContainsKey(DALI209_TC_PHYSICAL_COOLEST))
                {
                    deviceProperties.Dali209TCPhysicalCoolest = int.Parse(dali209Parameters[DALI209_TC_PHYSICAL_COOLEST]);
                }

                if (dali209Parameters.ContainsKey(DALI209_TC_PHYSICAL_WARMEST))
                {
                    deviceProperties.Dali209TCPhysicalWarmest = int.Parse(dali209Parameters[DALI209_TC_PHYSICAL_WARMEST]);
                }
            }
        }

        /// <summary>
        /// Reads the UART channel-count limits and three protocol values. The channel keys share
        /// their text with the Aoc and Clo multi-channel keys, but here they go to
        /// UARTMaxNumberOfChannels and UARTMinNumberOfChannels, so the two sets do not overwrite
        /// each other.
        /// </summary>
        private static void AddUartLimits(Dictionary<string, Dictionary<string, string>> features, DeviceProperties deviceProperties)
        {
            if (features.ContainsKey(FeatureSet.UART.FeatureId))
            {
                var uartParameters = features[FeatureSet.UART.FeatureId];
                if (uartParameters.ContainsKey(UART_MAX_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.UARTMaxNumberOfChannels = int.Parse(uartParameters[UART_MAX_NUMBER_OF_CHANNELS]);
                }

                if (uartParameters.ContainsKey(UART_MIN_NUMBER_OF_CHANNELS))
                {
                    deviceProperties.UARTMinNumberOfChannels = int.Parse(uartParameters[UART_MIN_NUMBER_OF_CHANNELS]);
                }

                if (uartParameters.ContainsKey(UNIDIRECTIONAL_MODBUS))
                {
                    // The Modbus and DALI-over-UART values are stored as ints, not flags, so text
                    // like "True" throws FormatException.
                    deviceProperties.UniDirectionalModbus = int.Parse(uartParameters[UNIDIRECTIONAL_MODBUS]);
                }

                if (uartParameters.ContainsKey(BIDIRECTIONAL_MODBUS))
                {
                    deviceProperties.BidirectionalModbus = int.Parse(uartParameters[BIDIRECTIONAL_MODBUS]);
                }

                if (uartParameters.ContainsKey(DALI_OVER_UART))
                {
                    deviceProperties.DALIOverUART = int.Parse(uartParameters[DALI_OVER_UART]);
                }
            }
        }
        #endregion
    }
}
