namespace FeatureDipswitch
{
    /// <summary>
    /// Ids of the feature's scripts, as the device database names them.
    /// </summary>
    internal static class DipswitchScriptNames
    {
        internal const string scriptOutputConfigParameters = "scriptOutputConfigParameters";
    }
}
