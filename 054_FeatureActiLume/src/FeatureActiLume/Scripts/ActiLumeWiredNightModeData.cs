namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the wired night mode settings as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWiredNightModeData
    {
        internal int NightModeHoldTime { get; set; }

        internal int NightModeBackgroundLevel { get; set; }

        internal int NightModeProlongTime { get; set; }
    }
}
