namespace FeatureLampSelection
{
    /// <summary>
    /// Column names of the lamp tables; they are the columns the lamp selection script fills
    /// (lamp number, type and version), so the data handler reads the script's tables by them.
    /// </summary>
    internal static class LampSelectionConstants
    {
        internal static string LAMP_ID_COLUMN => Strings.LampQty;
        internal static string LAMP_TYPE_COLUMN => Strings.LampType;
        internal static string LAMP_VERSION_COLUMN => Strings.LampVersion;
    }
}
