/*
 * Builds the option lists behind the FCC settings: test ids mapped to localized labels, and ZigBee
 * channel numbers mapped to formatted text. Each getter returns a new dictionary on every access.
 */
using System.Collections.Generic;


namespace FeatureFcc
{
    /// <summary>
    ///     Defaults for Fcc ViewModel
    /// </summary>
    public static class FccViewModelDefaults
    {
        /// <summary>
        ///     Available FCC TestIds. Indexed by TestId.
        /// </summary>
        public static Dictionary<int, string> FccTestIds
        {
            get => new Dictionary<int, string>
            {
                { (int)TestIds.CenterFrequency, Strings.FccTestLabelFirst },
                { (int)TestIds.ModulatedCarrier, Strings.FccTestLabelSecond },
                { (int)TestIds.LightEmittingDiode, Strings.FccTestLabelThird },
                { (int)TestIds.LightLevel, Strings.FccTestLabelFourth }
            };
        }

        /// <summary>
        ///     Available Zigbee channels. Indexed by channel number.
        /// </summary>
        public static Dictionary<int, string> FccZigbeeChannels
        {
            get
            {
                var channels = new Dictionary<int, string>();
                // Both bounds are inclusive, the same ones the view model sets on its
                // ZigBeeChannel parameter; each key appears once because i only rises, and if the
                // minimum exceeds the maximum the dictionary is empty.
                for (var i = (int)LightDeviceConfiguration.ZigBeeMinChannel; i <= LightDeviceConfiguration.ZigBeeMaxChannel; i += 1)
                {
                    channels.Add(i, string.Format(Strings.ZigBeeChannelFormat, i));
                }

                return channels;
            }
        }
    }
}
