namespace Utility
{
    /// <summary>
    /// Lookup keys for AmpDim start and stop points; the LED variant uses separate keys ending in
    /// "Led".
    /// </summary>
    public class AmpDimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "AmpDim"; }
        }

        public string Enabled {
            get { return "Enabled"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string StopVoltage {
            get { return "StopVoltage"; }
        }

        public string StopLevel {
            get { return "StopLevel"; }
        }

        public string StartVoltage {
            get { return "StartVoltage"; }
        }

        public string StartLevel {
            get { return "StartLevel"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }
    }
}
