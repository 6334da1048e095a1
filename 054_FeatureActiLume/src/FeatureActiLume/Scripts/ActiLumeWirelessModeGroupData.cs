namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of one group of a wireless mode as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWirelessModeGroupData
    {
        internal int GroupOccupancyMode { get; set; }
    }
}
