/*
 * Supplies constant key strings for a burn-in feature: identifier, level, time and enable keys,
 * default level and time keys, and name keys.
 */
namespace Utility
{
    /// <summary>
    /// Lookup keys for burn-in.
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

        /// <summary>
        /// The default keys differ from the current-value keys only by their Default prefix, so
        /// level and time each have both a current and a default key.
        /// </summary>
        public string DefaultBurnInLevel {
            get { return "DefaultBurnInLevel"; }
        }

        public string DefaultBurnInTime {
            get { return "DefaultBurnInTime"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }
    }
}
