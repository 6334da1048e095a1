namespace FeatureActiveCooling
{
    /// <summary>
    /// Class defining feature parameters.
    /// </summary>
    public static class ActiveCoolingParameters
    {
        /// <summary>
        /// Gets the Beta value schedule parameter.
        /// </summary>
        /// <value>
        /// Beta value of NTC thermistor.
        /// </value>
        public static string Betavalue
        {
            // These names must match the schedule's parameter keys exactly. Renaming one breaks
            // lookup by name without a compile error.
            get
            {
                // The property is spelled Betavalue, but the key it returns is BetaValue, and
                // callers must use the returned text.
                return @"BetaValue";
            }
        }

        /// <summary>
        /// Gets the resistance value.
        /// </summary>
        /// <value>
        /// Resistance value.
        /// </value>
        public static string Resistancevalue
        {
            get
            {
                // The returned key keeps the capital V even though the property name is
                // Resistancevalue.
                return @"ResistanceValue";
            }
        }

        /// <summary>
        /// Gets the Schedule parameter.
        /// </summary>
        /// <value>
        /// The Schedule parameter.
        /// </value>
        public static string Schedule
        {
            get
            {
                // Schedule is the container key, and the level and temperature keys below name its
                // members.
                return "Schedule";
            }
        }

    /// <summary>
    /// Gets the temperature values parameter.
    /// </summary>
    /// <value>
    /// The temperature values parameter.
    /// </value>
    public static string TempValues
    {
        get
        {
            // TempValues is a key in the same set as the others, even though the helper in this
            // feature does not read it.
            return @"TempValues";
        }
    }

        /// <summary>
        /// Gets fan min level.
        /// </summary>
        /// <value>
        /// Fan min level.
        /// </value>
        public static string FanMinLevel
        {
            get
            {
                return "FanMinLevel";
            }
        }

        /// <summary>
        /// Gets fan start level.
        /// </summary>
        /// <value>
        /// The fan start level.
        /// </value>
        public static string FanStartLevel
        {
            get
            {
                return "FanStartLevel";
            }
        }

        /// <summary>
        /// Gets fan max level.
        /// </summary>
        /// <value>
        /// fan max level.
        /// </value>
        public static string FanMaxLevel
        {
            get
            {
                return "FanMaxLevel";
            }
        }

        /// <summary>
        /// Gets R-Fan start temperature.
        /// </summary>
        /// <value>
        /// R-Fan start temperature.
        /// </value>
        public static string RFanStartTemperature
        {
            get
            {
                // Both R-Fan keys name temperatures that the helper converts with the beta and
                // resistance values before comparing them.
                return @"RFanStartTemperature";
            }
        }

        /// <summary>
        /// Gets R-Fan max temperature.
        /// </summary>
        /// <value>
        /// R-Fan max temperature.
        /// </value>
        public static string RFanMaxTemperature
        {
            get
            {
                return "RFanMaxTemperature";
            }
        }
    }
}
