namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of one group of a wired mode as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWiredModeGroupData
    {
        internal int GroupOccupancyMode { get; set; }

        internal bool GroupDaylightOverride { get; set; }

        internal bool GroupDaylightSwitching { get; set; }

        internal bool GroupDaylightRegulation { get; set; }

        internal int GroupDaylightOffset { get; set; }

        internal int LocalOccSwitchOnLevel { get; set; }
    }
}
