namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the wired general settings as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWiredGeneralData
    {
        internal int Configuration { get; set; }

        internal int Mode { get; set; }

        internal int IrChannel { get; set; }

        internal int Region { get; set; }

        internal int OccupancySharing { get; set; }

        internal bool LocalDaylightSensing { get; set; }

        internal bool LocalPresenceSensing { get; set; }

        internal int PresenceSensorSensitivity { get; set; }

        internal int CalibratedSetpoint { get; set; }

        internal bool SendHvacMessages { get; set; }

        internal bool DaliOccupancyReporting { get; set; }
    }
}
