/*
 * Supplies constant key strings for a multi-channel light output configuration: identifier, enable
 * and name keys, and keys for the active channel count, the channels collection, values and
 * current.
 */
namespace Utility
{
    public class AocMultiChannelFeatures : BaseFeatures, IFeatures
    {
        public string Enabled {
            get { return "Enabled"; }
        }

        /// <summary>
        /// This is the only key that differs from the dual-channel class; every other property
        /// there returns the same string.
        /// </summary>
        public string FeatureId {
            get { return "AdditionalLightOutputMultiChannelConfiguration"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        public string NumberOfActiveChannels {
            get { return "NumberOfActiveChannels"; }
        }

        public string Channels {
            get { return "Channels"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string Current {
            get { return "Current"; }
        }
    }
}
