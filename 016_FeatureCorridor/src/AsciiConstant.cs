namespace Constant
{
    /// <summary>
    /// Texts of the corridor range error.
    /// </summary>
    internal static class AsciiConstant
    {
        internal const string FUNC_TYPE_STR = "Corridor mode";

        internal const string FADE_TIME_DELAY_STR = "fade time delay (0 to 255)";
    }
}
