namespace FeatureWorkingHours
{
    /// <summary>
    /// The script ids the plug-in serves (the device database names one per device). No file of the
    /// program holds their texts, so each id is a placeholder naming itself.
    /// </summary>
    internal static class FeatureWorkingHoursConstsAndParams
    {
        internal const string FeatureScriptId = "FeatureWorkingHoursConstsAndParams.FeatureScriptId";

        internal const string WorkingHoursEnhancedScriptId = "FeatureWorkingHoursConstsAndParams.WorkingHoursEnhancedScriptId";

        internal const string WorkingHoursIOP433ScriptId = "FeatureWorkingHoursConstsAndParams.WorkingHoursIOP433ScriptId";
    }
}
