/*
 * Bounds the channel-index loop that seeds scenes: indices zero through five.
 */
namespace FeatureCloMultiChannel
{
    internal enum CloMultiChannelValidationValues
    {
        CloStartChan = 0,
        CloMaxChannels = 6
    }
}
