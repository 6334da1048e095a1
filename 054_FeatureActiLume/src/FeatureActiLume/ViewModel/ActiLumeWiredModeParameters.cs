
/*
 * Gives readable names to the ParameterConstants keys of the ActiLume wired mode settings.
 * ActiLumeWiredModeGroupData uses GroupModeValue, DaylightRegulationCutoff and BackgroundLevel to
 * create and key three of its children.
 */
namespace FeatureActiLume.ViewModel
{
    public static class ActiLumeWiredModeParameters
    {

        /// <summary>
        /// Each expression-bodied property reads its constant again on every access.
        /// </summary>
        public static string HoldTimer => ParameterConstants.ACTILUME_HOLD_TIMER;

        public static string ProlongTimer => ParameterConstants.ACTILUME_PROLONG_TIME;
        public static string ProlongTimeInfinite => ParameterConstants.ACTILUME_PROLONG_TIME_INFINITE;

        public static string SmartTimer => ParameterConstants.ACTILUME_SMART_TIMER;

        public static string LightStatus => ParameterConstants.ACTILUME_GROUP_LIGHTS_STATUS;

        /// <summary>
        /// This is the switch-on level key; the group data exposes it as SwitchOnLevel.
        /// </summary>
        public static string BackgroundLevel => ParameterConstants.ACTILUME_SWITCH_ON_LEVEL;

        public static string DwellTime => ParameterConstants.ACTILUME_DWELL_TIME;

        public static string CalibratedSetpoint => ParameterConstants.ACTILUME_CALIBRATED_SETPOINT;

        public static string GroupData => ParameterConstants.ACTILUME_GROUP_DATA;

        /// <summary>
        /// This is the daylight regulation offset key; the group data exposes it as DaylightOffset,
        /// ranged by the offsets table keys.
        /// </summary>
        public static string DaylightRegulationCutoff => ParameterConstants.ACTILUME_DAYLIGH_REGULATION_OFFSET;

        public static string ModeBasedLinking => ParameterConstants.ACTILUME_MODE_LINK;

        public static string ModeBasedLinkingValue => ParameterConstants.ACTILUME_MODE_LINK_VALUE;

        public static string GroupBasedLinking => ParameterConstants.ACTILUME_GROUP_LINK;

        public static string GroupBasedLinkingValue => ParameterConstants.ACTILUME_GROUP_LINK_VALUE;

        public static string GraceTimer => ParameterConstants.ACTILUME_GRACE_TIMER;

        public static string GraceFading => ParameterConstants.ACTILUME_GRACE_FADING;

        public static string RetentionTime => ParameterConstants.ACTILUME_RETENTION_TIME;

        /// <summary>
        /// This is the mode key; the group data exposes it as OccupancyMode, ranged by the
        /// OccupancyModes keys.
        /// </summary>
        public static string GroupModeValue => ParameterConstants.ACTILUME_MODE;
    }
}
