/*
 * Holds the parameter names for the dimmer feature as static string properties. Each property
 * returns a literal spelled the same as its own name, so callers can use a named member instead of
 * retyping the text.
 */
namespace FeatureDynadimmer {
    public static class DynadimParameters {
        #region Parameter Fields
        /// <summary>
        /// Each getter returns the same literal on every call. Editing a returned string changes
        /// the key for every caller, but renaming a property alone leaves the key unchanged.
        /// </summary>
        public static string ScheduleTime { get { return "ScheduleTime"; } }

        public static string ScheduleLevel { get { return "ScheduleLevel"; } }

        public static string ScheduleFade { get { return "ScheduleFade"; } }

        public static string ScheduleCct { get { return "ScheduleCct"; } }

        public static string TimeBased { get { return "TimeBased"; } }

        public static string MinDimLevel { get { return "MinDimLevel"; } }

        public static string MidnightOffset { get { return "MidnightOffset"; } }

        public static string Schedule { get { return "Schedule"; } }

        public static string Override { get { return "Override"; } }

        public static string Scene { get { return "Scene"; } }

        #endregion
    }
}
