namespace FeatureAlo
{
    /// <summary>
    /// The script IDs the ALO plugin serves (the device database names them per device).
    /// </summary>
    public static class FeatureAloScript
    {
        public const string READ_SCRIPT_ID = "AloReadScript";

        public const string WRITE_SCRIPT_ID = "AloWriteScript";

        public const string CLEANUP_SCRIPT_ID = "AloCleanupScript";
    }
}
