namespace FeatureAocDualChannel
{
    /// <summary>
    /// Key names of the parameters; the channel key is also the name of each AocChannel.
    /// </summary>
    public static class AocDualChannelParameters
    {
        public static string AocChannels => "Channels";

        public static string AocChannel => "Channel";

        public static string NumberOfActiveChannels => "NumberOfActiveChannels";
    }
}
