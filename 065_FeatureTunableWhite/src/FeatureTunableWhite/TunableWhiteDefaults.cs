using System.Collections.Generic;

namespace FeatureTunableWhite
{
    /// <summary>
    ///  This static class contains all the TunableWhite defaults
    /// </summary>
    public static class TunableWhiteDefaults
    {
        /// <summary>
        /// The configuration by XY Method
        /// </summary>
        public const int CONFIGURATION_BY_XY = 0;

        /// <summary>
        /// The configuration by TC Method
        /// </summary>
        public const int CONFIGURATION_BY_TC = 1;

        /// <summary>
        /// Light output is constant over Tc
        /// </summary>
        public const int LIGHT_OUTPUT_CONSTANT = 0;

        /// <summary>
        /// Light output is flexible over Tc
        /// </summary>
        public const int LIGHT_OUTPUT_FLEXIBLE = 1;

        /// <summary>
        /// Number of duty cycles
        /// </summary>
        public const int NUM_DUTY_CYCLES = 21;

        /// <summary>
        /// Minimum Tc value
        /// </summary>
        public const int MIN_TC_VALUE = 2116;

        /// <summary>
        /// Extend minimum Tc value
        /// </summary>
        public const int EXTEND_MIN_TC_VALUE = 1625;

        /// <summary>
        /// Extend maximum Tc value
        /// </summary>
        public const int EXTEND_MAX_TC_VALUE = 9999;

        /// <summary>
        /// Maximum Tc value
        /// </summary>
        public const int MAX_TC_VALUE = 7042;

        /// <summary>
        /// Minimum xy value
        /// </summary>
        public const int MIN_XY_VALUE = 1000;

        /// <summary>
        /// Maximum xy value
        /// </summary>
        public const int MAX_XY_VALUE = 10000;

        /// <summary>
        /// Gets the extend minimum xy value
        /// </summary>
        public const int EXTEND_MIN_XY_VALUE = 1500;

        /// <summary>
        /// Gets the extend maximum xy value
        /// </summary>
        public const int EXTEND_MAX_XY_VALUE = 9999;

        /// <summary>
        /// Minimum duty cycle value
        /// </summary>
        public const int MIN_DUTY_CYCLE_VALUE = 0;

        /// <summary>
        /// Maximum duty cycle value
        /// </summary>
        public const int MAX_DUTY_CYCLE_VALUE = 100;

        /// <summary>
        /// The minimum decimirek value
        /// </summary>
        public const int MIN_DECIMIREK_VALUE = 1000;

        /// <summary>
        /// The maximum decimirek value
        /// </summary>
        public const int MAX_DECIMIREK_VALUE = 10000;

        /// <summary>
        /// The Extend maximum decimirek value
        /// </summary>
        public const int EXTEND_MAX_DECIMIREK_VALUE = 6666;

        /// <summary>
        /// Configuration method list
        /// </summary>
        public static Dictionary<int, string> ConfigurationMethodList
        {
            // Builds a new dictionary on every read, so callers can change the returned copy
            // without touching later results. The keys are the CONFIGURATION_BY_XY and
            // CONFIGURATION_BY_TC codes, mapped to their localized display names.
            get
            {
                // The labels come from Strings on each call, so they follow the current UI culture
                // at the moment of reading.
                return new Dictionary<int, string>()
                {
                    {CONFIGURATION_BY_XY, Strings.ConfigurationMethod_XY},
                    {CONFIGURATION_BY_TC, Strings.ConfigurationMethod_TC}
                };
            }
        }

        /// <summary>
        /// Light output Over Tc List
        /// </summary>
        public static Dictionary<int, string> LightOutputOverTcList
        {
            // Also builds a fresh dictionary on every read. The validator looks up the
            // LightOutputOverTc value here, so any value other than LIGHT_OUTPUT_CONSTANT (0) or
            // LIGHT_OUTPUT_FLEXIBLE (1) throws KeyNotFoundException.
            get
            {
                // The keys double as bit positions in CctLightOutputControlOptions, so bit 0 means
                // constant and bit 1 means flexible. Adding a mode needs a matching key here.
                return new Dictionary<int, string>()
                {
                    {LIGHT_OUTPUT_CONSTANT, Strings.LightOutputOverTc_Constant },
                    {LIGHT_OUTPUT_FLEXIBLE, Strings.LightOutputOverTc_Flexible }
                };
            }
        }
    }
}
