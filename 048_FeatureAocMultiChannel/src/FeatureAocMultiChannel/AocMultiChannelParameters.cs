/*
 * Supplies the string names used for the AOC multi-channel parameters; AocChannel gives both the
 * parameter name and its dictionary key.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAocMultiChannel
{
    public static class AocMultiChannelParameters
    {
        public static string AocChannels
        {
            get { return "Channels"; }
        }

        public static string AocChannel
        {
            get { return "Channel"; }
        }

        public static string NumberOfActiveChannels
        {
            get { return "NumberOfActiveChannels"; }
        }
    }
}
