namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the general settings of one wired mode as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeWiredModeGeneralData
    {
        internal int HoldTimer { get; set; }

        internal int ProlongTimer { get; set; }

        internal int SmartTimer { get; set; }

        internal int CalibratedSetpoint { get; set; }

        internal int DwellTime { get; set; }

        internal int LightStatusOnPowerUp { get; set; }

        internal int BackgroundLevel { get; set; }

        internal byte DaylightRegulationCutoff { get; set; }

        internal int GraceTimer { get; set; }

        internal bool GraceFading { get; set; }

        internal int RetentionTime { get; set; }
    }
}
