using System;

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Memory bank of the wireless general settings. Its number is used by the wireless general
    /// script and defined nowhere in the tree; it is unknown, so reaching it ends the job.
    /// </summary>
    internal static class ActiLumeWirelessGeneralScripts
    {
        internal static ushort AREALIGHTING => throw new NotSupportedException("ActiLumeWirelessGeneralScripts.AREALIGHTING");
    }
}
