namespace FeatureLumiStep
{
    /// <summary>
    /// Script ids the LumiStep plugin hands out a script for: the scene schedule script (V1), its
    /// cached variant (TCM V3) and the dynadimmer bank variant (V2).
    /// </summary>
    internal static class LumiStepScriptUsageIdentifiers
    {
        internal const string LumiStepScriptV1 = nameof(LumiStepScriptV1);
        internal const string LumiStepScriptTcmV3 = nameof(LumiStepScriptTcmV3);
        internal const string LumiStepScriptV2 = nameof(LumiStepScriptV2);
    }
}
