/*
 * Supplies constant key strings for an active-cooling feature: identifier, name and values keys,
 * plus keys for start and max points, minimum level, fan level and temperature, resistance and
 * beta.
 */
namespace Utility
{
    public class ActiveCoolingFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "ActiveCooling"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        /// <summary>
        /// Values is a generic key that several other feature classes also return, while the
        /// remaining setting keys carry the ActiveCooling prefix.
        /// </summary>
        public string Values {
            get { return "Values"; }
        }

        public string StartPoint {
            get { return "ActiveCoolingStartPoint"; }
        }

        public string MaxPoint {
            get { return "ActiveCoolingMaxPoint"; }
        }

        public string MinLevel {
            get { return "ActiveCoolingMinLevel"; }
        }

        public string FanLevel {
            get { return "ActiveCoolingFanLevel"; }
        }

        public string FanTemp {
            get { return "ActiveCoolingFanTemp"; }
        }

        public string Resistance {
            get { return "ActiveCoolingResistance"; }
        }

        public string Beta {
            get { return "ActiveCoolingBeta"; }
        }
    }
}
