namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the wireless general settings as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWirelessGeneralData
    {
        internal int Region { get; set; }

        internal int Mode { get; set; }

        internal int CalibratedSetpoint { get; set; }

        internal int IrChannel { get; set; }

        internal int SetpointCorrectionFactor { get; set; }

        internal int OccupancyModeOverride { get; set; }

        internal bool CalibratedSetpointOverride { get; set; }
    }
}
