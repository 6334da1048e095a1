namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Values of the general settings as the script reads and writes them; no ranges are enforced here.
    /// </summary>
    public class ActiLumeGeneralData
    {
        internal int Region { get; set; }

        internal int ApplicationMode { get; set; }

        internal int CalibratedSetpoint { get; set; }

        internal int DaliConfig { get; set; }

        internal int OccupancySharing { get; set; }

        internal int IrGroupAddr { get; set; }

        internal bool BurnIn { get; set; }

        internal bool WalkTest { get; set; }

        internal int FadeTime { get; set; }

        internal bool SendHvacMessages { get; set; }
    }
}
