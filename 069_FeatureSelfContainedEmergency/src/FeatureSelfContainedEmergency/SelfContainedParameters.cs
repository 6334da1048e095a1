/*
 * Supplies the string keys under which the view model both builds and indexes its parameter
 * dictionary, each as a read-only property returning a fixed literal. Changing a literal changes
 * the dictionary key.
 */
using System.Diagnostics.CodeAnalysis;

namespace FeatureSelfContainedEmergency
{
    public static class SelfContainedParameters
    {
        public static string EmOutputPowerPct
        {
            get { return "OUTPUT_POWER_PCT"; }
        }

        public static string EmRegion
        {
            get { return "REGION"; }
        }

        public static string EmDurationTestAcceptTime
        {
            get { return "EM_DURATION_TEST_ACCEPT_TIME"; }
        }

        public static string EmSelfTestMode
        {
            get { return "EM_SELF_TEST_MODE"; }
        }

        public static string EmFunctionTestInterval
        {
            get { return "EM_FUNCTION_TEST_INTERVAL"; }
        }

        public static string EmDurationTestInterval
        {
            get { return "EM_DURATION_TEST_INTERVAL"; }
        }

        /// <summary>
        /// The device comparison excludes this key from its general parameter check and compares it
        /// separately.
        /// </summary>
        public static string EmBatteryCapacity
        {
            get { return "EM_BATTERY_CAPACITY"; }
        }

        public static string EmBatteryType
        {
            get { return "EM_BATTERY_TYPE"; }
        }
    }
}
