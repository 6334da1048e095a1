namespace FeatureDali202
{
    /// <summary>
    /// The script IDs the DALI 202 plugin serves (the device database names them per device).
    /// </summary>
    public static class ScriptTypes
    {
        public const string Dali_202_Configuration = "Dali_202_Configuration";
    }
}
