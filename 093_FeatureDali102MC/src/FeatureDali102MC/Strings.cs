/*
 * Holds the feature's fixed English texts: alert messages in Alerts, and labels, headers, status
 * words and help texts in Strings. Most texts in Strings appear twice, once under a descriptive
 * public static name and once as a readonly field named ts_ plus a number, and each has its own
 * initializer. The descriptive fields and the DeviceInfoRows array are not readonly, so they can
 * be reassigned at runtime, while the ts_ fields cannot. Reassigning a descriptive field leaves
 * its ts_ twin unchanged.
 */
namespace FeatureDali102MC
{
    /// <summary>
    /// Class for Alert and Log Messages
    /// </summary>
    public static class Alerts
    {
        /// <summary>
        /// Alert message shown if the correct sensor is not connected
        /// </summary>
        public static string DaliDT6SensorNotConnected = "DALI 102 MC Path is not correct for the connected DALI-2 102 Sensor. Please connect the sensor to appropriate path.";
        /// <summary>
        /// Each alert text is a fixed literal; none is built from device data or formatted with
        /// arguments.
        /// </summary>
        public static string Configure = "Please configure using Unit Manager to correctly detect your DALI Sensor unit. After that rescan on the build structure.";
        public static string Buttons = "Press the button on sensor to flash the LED on sensor and allow the build structure to correctly detect your DALI Sensor Unit.";
        public static string GridView = "Please use Optiview as your default view for viewing the forward stage level distribution.";
    }

    /// <summary>
    /// Class from Parameters Addresses
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// ControlsTitle and ControlsHeader hold the same text, and ts_120000 repeats it a third
        /// time; these are separate fields, so editing one leaves the others unchanged.
        /// </summary>
        public static string ControlsTitle = "DALI-2 102 controls";
        public static string DeviceManagementTitle = "Device Management";
        public static string ControlSummaryTitle = "Control Summary";
        public static string McTitle = "MC";
        public static string FunctionLabel = "Function";
        public static string OperatingModeLabel = "Operating mode";
        public static string MinLevelLabel = "Min. light level %";
        public static string MaxLevelLabel = "Max. light level %";
        public static string ShortAddressLabel = "DALI 102 Short Address";
        /// <summary>
        /// EmergencyLevelLabel and EmergencyLevelSummaryLabel differ only in the case of
        /// "interface", and ts_117101 copies the label form, not the summary form.
        /// </summary>
        public static string EmergencyLevelLabel = "Emergency light level during DALI-2 102 Interface Bus failure (%)";
        public static string DeviceInfoOptionsTitle = "Device Information and Options";
        public static string DeviceInformationLabel = "Device information";
        public static string ShortAddressInfoLabel = "Short address";
        public static string UserDataLabel = "User data";
        public static string SerialNumberLabel = "Serial number";
        public static string FirmwareVersionLabel = "Firmware version";
        public static string DeviceOptionsLabel = "Device options";
        public static string McLabel = "MC";
        /// <summary>
        /// The summary labels end with a colon, and unlike most labels they have no ts_ twin.
        /// </summary>
        public static string FunctionSummaryLabel = "Function:";
        public static string OperatingModeSummaryLabel = "Operating mode:";
        public static string MinLevelSummaryLabel = "Min light level % of full ON:";
        public static string MaxLevelSummaryLabel = "Max light level % of full ON:";
        public static string ShortAddressSummaryLabel = "Short address:";
        public static string EmergencyLevelSummaryLabel = "Emergency light level during DALI-2 102 interface Bus failure (%)";
        public static string PatternNameLabel = "Pattern name:";
        public static string PatternVersionLabel = "Pattern version:";
        public static string ShortAddressReadOnlyLabel = "Short address (Read-Only)";
        public static string ShortAddressStatusLabel = "Short address status– binary represntation";
        public static string ControlDataOverviewLabel = "Control data– overview of all MCs";
        public static string FadeTimerOverviewLabel = "Fade timer – overview of all MCs";
        public static string FadeRateOverviewLabel = "Fade rate – overview of all MCs";
        public static string SceneOverviewLabel = "Scene – overview of all MCs";
        public static string SceneFlagsOverviewLabel = "Scene flags – overview of all MCs";
        public static string LogarithmicCurve = "Logarithmic (0.1% - 100%)";
        public static string LogZeroCurve = "Log+Zero (0% - 100%)";
        /// <summary>
        /// StatusReady and StatusReadyAlt hold identical text, as do ts_126000 and ts_126100, so
        /// the text alone cannot tell these two states apart.
        /// </summary>
        public static string StatusReady = "Ready";
        public static string StatusReadyAlt = "Ready";
        public static string StatusInitializing = "Initializing";
        public static string StatusApplicationError = "APPLICATION ERROR";
        public static string StatusMemoryError = "MEMORY ERROR";
        public static string StatusDaliInterfaceError = "DALI INTERFACE ERROR";
        /// <summary>
        /// StageLabel and DistributionLabel have no ts_ twin; StageNumber does, as ts_121000.
        /// </summary>
        public static string StageLabel = "Stage";
        public static string StageNumber = "1";
        public static string DistributionLabel = "Distribution";
        public static string ControlLabel = "Control";
        public static string ControlsHeader = "DALI-2 102 controls";
        /// <summary>
        /// McHeader and McSubHeader are equal, and ts_112101, ts_120100 and ts_120200 repeat the
        /// same text.
        /// </summary>
        public static string McHeader = "DALI 102 MC";
        public static string McSubHeader = "DALI 102 MC";
        public static string DeviceManagementHeader = "Device Management";
        public static string ControlSummaryHeader = "Control Summary";
        /// <summary>
        /// ControlValueHelp and ControlValueHelpAlt are identical, as are ts_120500 and ts_120600.
        /// </summary>
        public static string ControlValueHelp = "This parameter shows the configured control value of this control method for the respective channel";
        public static string ControlValueHelpAlt = "This parameter shows the configured control value of this control method for the respective channel";
        /// <summary>
        /// The address range quoted here is only text. The validator takes its short-address bounds
        /// from ConfigValues, so changing one does not change the other.
        /// </summary>
        public static string ShortAddressHelp = "Set the Short address of DALI-2 102 based peripheral(s) that the controller needs to communicate with. Allowed Short Address: 12 - 39.";
        public static string OperatingModeHelp = "Set the Maintained, Emergency or Non maintained mode of operation that the controller needs to communicate with the DALI peripherals in both maintained and emergency mode.";
        public static string EmergencyLevelHelp = "This is the power level that the lamps go into when the respective control method goes into emergency mode. If this is set to 0, the lamps are switched off, otherwise, lamps will go to the set level.";
        public static string MinLevelHelp = "Set the minimum power level that the lamp can reach.";
        public static string MaxLevelHelp = "Set the maximum power level that the lamp can reach.";
        public static string DeviceInfoOptionsHeader = "Device Information and Options";
        public static string MaterialNumberHelp = "Shows SAP Material Number.";
        public static string SerialNumberHelp = "Shows the Serial Number of insight DALI-2 102 MC.";
        public static string FirmwareVersionHelp = "Shows insight FW Version.";
        public static string DeviceOptionsHelp = "Shows the options supported by insight DALI-2 102 MC 1CH.";
        public static string ShortAddressInfoHelp = "Shows the DALI-2 102 Short address value.";
        public static string UserDataHelp = "This is user defined data";
        /// <summary>
        /// The array lists the same six captions as DeviceInformationLabel through
        /// DeviceOptionsLabel, in the same order, but each element is its own literal. Because the
        /// field is not readonly, both the array reference and its elements can be replaced at
        /// runtime.
        /// </summary>
        public static string[] DeviceInfoRows = new string[] {
            "Device information",
            "Short address",
            "User data",
            "Serial number",
            "Firmware version",
            "Device options"};
        /// <summary>
        /// From here on, each readonly ts_ field repeats the text of one descriptive field above;
        /// for example, ts_113900 matches FunctionLabel and ts_116401 matches ShortAddressLabel.
        /// The numbers in these names do not run in ascending order, so look fields up by name.
        /// </summary>
        public static readonly string ts_113900 = "Function";
        public static readonly string ts_116101 = "Operating mode";
        public static readonly string ts_116201 = "Min. light level %";
        public static readonly string ts_116301 = "Max. light level %";
        public static readonly string ts_116401 = "DALI 102 Short Address";
        public static readonly string ts_117101 = "Emergency light level during DALI-2 102 Interface Bus failure (%)";
        public static readonly string ts_112101 = "DALI 102 MC";
        /// <summary>
        /// ts_121000 matches StageNumber; it is the text "1", not a numeric value.
        /// </summary>
        public static readonly string ts_121000 = "1";
        public static readonly string ts_114100 = "Device information";
        public static readonly string ts_114800 = "Short address";
        public static readonly string ts_115200 = "User data";
        public static readonly string ts_115300 = "Serial number";
        public static readonly string ts_115400 = "Firmware version";
        public static readonly string ts_115500 = "Device options";
        /// <summary>
        /// ts_115600 matches both McTitle and McLabel.
        /// </summary>
        public static readonly string ts_115600 = "MC";
        public static readonly string ts_118401 = "Short address (Read-Only)";
        public static readonly string ts_118301 = "Short address status– binary represntation";
        public static readonly string ts_118201 = "Control data– overview of all MCs";
        public static readonly string ts_118101 = "Fade timer – overview of all MCs";
        public static readonly string ts_118001 = "Fade rate – overview of all MCs";
        public static readonly string ts_117901 = "Scene – overview of all MCs";
        public static readonly string ts_117801 = "Scene flags – overview of all MCs";
        public static readonly string ts_113501 = "Logarithmic (0.1% - 100%)";
        public static readonly string ts_125000 = "Log+Zero (0% - 100%)";
        public static readonly string ts_126000 = "Ready";
        public static readonly string ts_126100 = "Ready";
        public static readonly string ts_126200 = "Initializing";
        public static readonly string ts_126300 = "APPLICATION ERROR";
        public static readonly string ts_126400 = "MEMORY ERROR";
        public static readonly string ts_126500 = "DALI INTERFACE ERROR";
        /// <summary>
        /// ts_76400 is the only ts_ name with five digits; it matches ControlLabel.
        /// </summary>
        public static readonly string ts_76400 = "Control";
        public static readonly string ts_120000 = "DALI-2 102 controls";
        public static readonly string ts_120100 = "DALI 102 MC";
        public static readonly string ts_120200 = "DALI 102 MC";
        public static readonly string ts_120300 = "Device Management";
        public static readonly string ts_120400 = "Control Summary";
        public static readonly string ts_120500 = "This parameter shows the configured control value of this control method for the respective channel";
        public static readonly string ts_120600 = "This parameter shows the configured control value of this control method for the respective channel";
        /// <summary>
        /// This holds the same quoted range as ShortAddressHelp but is kept separately, so both
        /// fields need editing if the stated range changes.
        /// </summary>
        public static readonly string ts_120700 = "Set the Short address of DALI-2 102 based peripheral(s) that the controller needs to communicate with. Allowed Short Address: 12 - 39.";
        public static readonly string ts_120800 = "Set the Maintained, Emergency or Non maintained mode of operation that the controller needs to communicate with the DALI peripherals in both maintained and emergency mode.";
        public static readonly string ts_120900 = "This is the power level that the lamps go into when the respective control method goes into emergency mode. If this is set to 0, the lamps are switched off, otherwise, lamps will go to the set level.";
        public static readonly string ts_121100 = "Set the minimum power level that the lamp can reach.";
        /// <summary>
        /// ts_130400 matches MaxLevelHelp and sits among the ts_121 help texts, so the name numbers
        /// do not follow the order of placement.
        /// </summary>
        public static readonly string ts_130400 = "Set the maximum power level that the lamp can reach.";
        public static readonly string ts_121200 = "Device Information and Options";
        /// <summary>
        /// ts_121300 through ts_121800 match MaterialNumberHelp through UserDataHelp, in the same
        /// order.
        /// </summary>
        public static readonly string ts_121300 = "Shows SAP Material Number.";
        public static readonly string ts_121400 = "Shows the Serial Number of insight DALI-2 102 MC.";
        public static readonly string ts_121500 = "Shows insight FW Version.";
        public static readonly string ts_121600 = "Shows the options supported by insight DALI-2 102 MC 1CH.";
        public static readonly string ts_121700 = "Shows the DALI-2 102 Short address value.";
        public static readonly string ts_121800 = "This is user defined data";
    }
}
