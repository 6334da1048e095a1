/*
 * Supplies the dictionary key for the active-channel count parameter.
 */
using Utility;

namespace FeatureCloMultiChannel
{
    public static class CLOMultiChannelParameters
    {
        public static string NumberOfActiveChannels { get { return StringId.CLO_MCC_NumberOfActiveChannels; } }
    }
}
