namespace Utility.Constants
{
    /// <summary>
    /// Names of shared resource strings.
    /// </summary>
    public static class StringConstants
    {
        /// <summary>
        /// Resource name of the text asking the user to call the support hotline.
        /// </summary>
        public const string ERROR_CALL_SUPPORT_HOTLINE = "ERROR_CALL_SUPPORT_HOTLINE";
    }
}
