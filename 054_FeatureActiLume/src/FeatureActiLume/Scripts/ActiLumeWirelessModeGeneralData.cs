namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the general settings of one wireless mode as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWirelessModeGeneralData
    {
        internal int HoldTimerControl { get; set; }

        internal int ProlongedLevelControl { get; set; }

        internal int ProlongedLevelBackgroundControl { get; set; }

        internal int LightStateControlOnPowerUp { get; set; }

        internal int CalibratedSetpointControl { get; set; }

        internal int RetentionTime { get; set; }
    }
}
