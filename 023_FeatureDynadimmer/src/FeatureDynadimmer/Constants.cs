using System;

namespace FeatureDynadimmer
{
    /// <summary>
    /// Dynadimmer values other parts share. The date part appended to a scene time before parsing
    /// stands nowhere in the tree, so reading it ends the job with a NotSupportedException naming
    /// it.
    /// </summary>
    public static class Constants
    {
        public static string DateTimeParseStringAppend => throw new NotSupportedException("FeatureDynadimmer.Constants.DateTimeParseStringAppend");
    }
}
