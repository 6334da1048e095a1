namespace Utility
{
    /// <summary>
    /// Script ids the device database names for the line switch feature.
    /// </summary>
    public static class ScriptName
    {
        public const string LineSwitchReadScript = "LineSwitchReadScript";
        public const string LineSwitchWriteScript = "LineSwitchWriteScript";
        public const string LineSwitchWriteAnduReadScript = "LineSwitchWriteAnduReadScript";
        public const string LineSwitchWriteAnduReadLevelTwoScript = "LineSwitchWriteAnduReadLevelTwoScript";
        public const string LineSwitchWriteAndReadFaderScript = "LineSwitchWriteAndReadFaderScript";
    }
}
