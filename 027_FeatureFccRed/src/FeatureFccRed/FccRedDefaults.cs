/*
 * Holds the FccRed constants and lookup tables: interface codes, ZigBee and BLE channel ranges,
 * the light level range, parameter limits and defaults, and the option dictionaries shown for
 * interfaces, tests and dimming levels. GetInterfaceChannels maps an interface code to its
 * prebuilt channel dictionary, which the view model uses as its ChannelList.
 */
using System.Collections.Generic;

namespace FeatureFccRed
{
    public static class FccRedDefaults
    {
        
        public const byte INTERFACE_ZIGBEE = 0;
        public const byte INTERFACE_BLE = 1;
        public const int ZIGBEE_CHANNEL_MIN = 11;
        public const int ZIGBEE_CHANNEL_MAX = 26;
        /// <summary>
        /// Built once by GenerateChannelOptions with both ends included, giving keys 11 through 26,
        /// which is 16 entries.
        /// </summary>
        public static Dictionary<int, string> ZIGBEE_CHANNEL_LIST { get; } = GenerateChannelOptions(ZIGBEE_CHANNEL_MIN, ZIGBEE_CHANNEL_MAX);
        
        public const int BLE_CHANNEL_MIN = 0;
        public const int BLE_CHANNEL_MAX = 39;
        /// <summary>
        /// Keys 0 through 39, which is 40 entries.
        /// </summary>
        public static Dictionary<int, string> BLE_CHANNEL_LIST { get; } = GenerateChannelOptions(BLE_CHANNEL_MIN, BLE_CHANNEL_MAX);


        public static readonly Dictionary<int, string> WirelessInterfaces = new Dictionary<int, string>()
        {
            {INTERFACE_ZIGBEE, Strings.ResourceText20 },
            {INTERFACE_BLE, Strings.ResourceText01 }
        };
        /// <summary>
        /// Code 0 returns the shared ZigBee dictionary and code 1 the shared BLE one, the same
        /// static instance on each call, so changing a returned dictionary changes it for every
        /// caller. Any other code, such as 2, gets a fresh dictionary with one placeholder entry
        /// under key 0.
        /// </summary>
        public static Dictionary<int, string> GetInterfaceChannels(byte selectedInterface)
        {
            if (selectedInterface == 0)
                return ZIGBEE_CHANNEL_LIST;

            if (selectedInterface == INTERFACE_BLE)
                return BLE_CHANNEL_LIST;

            return new Dictionary<int, string>() { { 0, "No channels are found for current interface"} };
        }

        
        public const int LIGHT_LEVEL_MIN = 0;
        public const int LIGHT_LEVEL_MAX = 100;

        /// <summary>
        /// Limits and defaults of the view model's parameters, as the properties of the view model
        /// data's other copy set them: full byte range for the execution state and test id,
        /// ZigBee to BLE for the interface, the lowest to the highest BLE channel, and the
        /// light level range. No interface is known to be supported until the device reports it.
        /// </summary>
        public const byte FRT_Execution_State = 0xFF;
        public const byte FRT_Test_ID = 0x00;
        public const byte FRT_Test_ID_MAX = 0xFF;
        public const byte FRT_Wireless_Interface = INTERFACE_ZIGBEE;
        public const byte FRT_Wireless_Interface_MAX = INTERFACE_BLE;
        /// <summary>
        /// The default channel 11 is the first ZigBee channel, matching the ZigBee default
        /// interface, while the minimum 0 is the lowest BLE channel.
        /// </summary>
        public const byte FRT_Channel_ID = ZIGBEE_CHANNEL_MIN;
        public const byte FRT_Channel_ID_MIN = BLE_CHANNEL_MIN;
        public const byte FRT_Channel_ID_MAX_PHYGFSK = BLE_CHANNEL_MAX;
        public const byte LightLevel = LIGHT_LEVEL_MIN;
        public const byte LightLevel_Min = LIGHT_LEVEL_MIN;
        public const byte LightLevel_Max = LIGHT_LEVEL_MAX;
        public const byte SUPPORTED_WIRELESS_INTERFACES = 0;

        
        public static readonly Dictionary<int, string> SupportedTests = new Dictionary<int, string>()
        {
            { 0x01, Strings.ResourceText09 },
            { 0x02, Strings.ResourceText16 },
            { 0x03, Strings.ResourceText13 },
            { 0x04, Strings.ResourceText10 },
            { 0x05, Strings.ResourceText15 },
            { 0x06, Strings.ResourceText14 }
            
        };
        
        /// <summary>
        /// The keys are not contiguous: 0, 1, 7 and 8.
        /// </summary>
        public static readonly Dictionary<int, string> DimmingLevelConfiguration = new Dictionary<int, string>()
        {
            {0x00, "Color Bar"},
            {0x01, "Dark Level"},
            {0x07, "Alternating Lines (Alternating Horizontal Lines)"},
            {0x08, "White Point (Full Brightness)"},
        };
        /// <summary>
        /// Includes both start and end and labels each key "Channel" followed by its number. For 11
        /// and 26 this gives "Channel 11" through "Channel 26".
        /// </summary>
        private static Dictionary<int, string> GenerateChannelOptions(int start, int end)
        {
            var result = new Dictionary<int, string>(end - start);
            for (int index = start; index <= end; index++)
            {
                result.Add(index, $"Channel {index}");
            }
            return result;
        }

        
    }
}
