namespace Utility
{
    /// <summary>
    /// Lookup keys for burn-in. The Default properties return the same keys as the current-value
    /// ones.
    /// </summary>
    public class BurnInFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "BurnIn"; }
        }

        public string BurnInLevel {
            get { return "BurnInLevel"; }
        }

        public string BurnInTime {
            get { return "BurnInTime"; }
        }

        public string BurnInEnabled {
            get { return "BurnInEnabled"; }
        }

        public string DefaultBurnInLevel {
            // Same key as BurnInLevel; the default and the current value are read under one name.
            get { return "BurnInLevel"; }
        }

        public string DefaultBurnInTime {
            get { return "BurnInTime"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }
    }
}
