namespace FeatureActiLume
{
    /// <summary>
    /// Names of the wired mode parameters; each name is its own text.
    /// </summary>
    public static class ParameterConstants
    {
        public const string ACTILUME_CALIBRATED_SETPOINT = "ACTILUME_CALIBRATED_SETPOINT";
        public const string ACTILUME_DAYLIGHT_OVERRIDE = "ACTILUME_DAYLIGHT_OVERRIDE";
        public const string ACTILUME_DAYLIGHT_REGULATION = "ACTILUME_DAYLIGHT_REGULATION";
        public const string ACTILUME_DAYLIGHT_SWITCHING = "ACTILUME_DAYLIGHT_SWITCHING";
        public const string ACTILUME_DAYLIGH_REGULATION_OFFSET = "ACTILUME_DAYLIGH_REGULATION_OFFSET";
        public const string ACTILUME_DWELL_TIME = "ACTILUME_DWELL_TIME";
        public const string ACTILUME_GRACE_FADING = "ACTILUME_GRACE_FADING";
        public const string ACTILUME_GRACE_TIMER = "ACTILUME_GRACE_TIMER";
        public const string ACTILUME_GROUP_DATA = "ACTILUME_GROUP_DATA";
        public const string ACTILUME_GROUP_LIGHTS_STATUS = "ACTILUME_GROUP_LIGHTS_STATUS";
        public const string ACTILUME_GROUP_LINK = "ACTILUME_GROUP_LINK";
        public const string ACTILUME_GROUP_LINK_VALUE = "ACTILUME_GROUP_LINK_VALUE";
        public const string ACTILUME_HOLD_TIMER = "ACTILUME_HOLD_TIMER";
        public const string ACTILUME_MODE = "ACTILUME_MODE";
        public const string ACTILUME_MODE_LINK = "ACTILUME_MODE_LINK";
        public const string ACTILUME_MODE_LINK_VALUE = "ACTILUME_MODE_LINK_VALUE";
        public const string ACTILUME_PROLONG_TIME = "ACTILUME_PROLONG_TIME";
        public const string ACTILUME_PROLONG_TIME_INFINITE = "ACTILUME_PROLONG_TIME_INFINITE";
        public const string ACTILUME_RETENTION_TIME = "ACTILUME_RETENTION_TIME";
        public const string ACTILUME_SMART_TIMER = "ACTILUME_SMART_TIMER";
        public const string ACTILUME_SWITCH_ON_LEVEL = "ACTILUME_SWITCH_ON_LEVEL";
    }
}
