namespace Utility.Extensions
{
    /// <summary>
    /// Format strings the conversion helpers use.
    /// </summary>
    public static class AppFormats
    {
        /// <summary>A byte as two upper-case hex digits.</summary>
        public const string BYTES_AS_HEX = "X2";
    }
}
