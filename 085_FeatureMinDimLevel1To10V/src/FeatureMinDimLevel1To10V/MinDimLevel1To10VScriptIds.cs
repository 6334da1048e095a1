namespace FeatureMinDimLevel1To10V
{
    /// <summary>
    /// Ids of the feature's script versions, as the device database names them.
    /// </summary>
    internal static class MinDimLevel1To10VScriptIds
    {
        internal const string WRITEFADETIME = "WRITEFADETIME";
        internal const string DISABLECUSTOMLEVELS = "DISABLECUSTOMLEVELS";
        internal const string WRITEMINIMUMLEVELS = "WRITEMINIMUMLEVELS";
        internal const string WRITEUSERCONFIGURATION = "WRITEUSERCONFIGURATION";
        internal const string WRITEMINLEVEL = "WRITEMINLEVEL";
        internal const string WRITESETTINGS = "WRITESETTINGS";
        internal const string CONFIGURATIONSCRIPT = "CONFIGURATIONSCRIPT";
    }
}
