using System.Globalization;

namespace FeatureComBox
{
    /// <summary>
    /// Turns a setting's value into the text shown for it.
    /// </summary>
    internal static class DataConverter
    {
        internal static string ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
