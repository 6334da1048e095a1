/*
 * Supplies a feature identifier and names from Resources, literal keys for the control settings
 * and six per-channel settings groups, and spaced labels for four of the settings. No state is
 * held: every getter and method returns a fixed string, so instances are interchangeable and
 * members may be read in any order.
 */
namespace Utility
{

    public class UARTControlInterfaceFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.UARTControlInterfaceFeatureId; }
        }

        public string LongName
        {
            get { return Resources.UARTControlInterfaceFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.UARTControlInterfaceFeature_ShortName; }
        }

        #region Paramaters

        /// <summary>
        /// Number of Channels
        /// </summary>
        public string NumberOfActiveChannels
        {
            // The summary says "Number of Channels", but the returned key is
            // "NumberOfActiveChannels", matching the property name and the label method below.
            get { return "NumberOfActiveChannels"; }
        }

        /// <summary>
        /// Control Protocol
        /// </summary>
        public string ControlProtocol
        {
            get { return "ControlProtocol"; }
        }

        /// <summary>
        ///Failure Detection Timeout
        /// </summary>
        public string FailureDetectionTimeout
        {
            get { return "FailureDetectionTimeout"; }
        }

        /// <summary>
        /// Slave Address
        /// </summary>
        public string SlaveAddress
        {
            get { return "SlaveAddress"; }
        }

        /// <summary>
        /// Unidirectional Modbus
        /// </summary>
        public string UniDirectionalModbus
        {
            // UniDirectionalModbus capitalises the D while BidirectionalModbus does not, and the
            // returned strings keep that difference, so a case-sensitive match must use each
            // spelling as written.
            get { return "UniDirectionalModbus"; }
        }

        /// <summary>
        /// Bidirectional Modbus
        /// </summary>
        public string BidirectionalModbus
        {
            get { return "BidirectionalModbus"; }
        }

        /// <summary>
        /// DALI over UART
        /// </summary>
        public string DALIOverUART
        {
            // DALIOverUART keeps both acronyms in capitals in its returned text.
            get { return "DALIOverUART"; }
        }

        /// <summary>
        /// Power-on level
        /// </summary>
        public string PoweronLevel
        {
            // PoweronLevel writes "on" in lower case, so the key is "PoweronLevel", not
            // "PowerOnLevel".
            get { return "PoweronLevel"; }
        }

        /// <summary>
        /// System Failure Level
        /// </summary>
        public string SystemFailureLevel
        {
            get { return "SystemFailureLevel"; }
        }

        /// <summary>
        /// ChannelAddress
        /// </summary>
        public string ChannelAddress
        {
            get { return "ChannelAddress"; }
        }

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            get { return "Values"; }
        }

        /// <summary>
        /// Channel 1 Settings
        /// </summary>
        public string ChannelOneSettings
        {
            // The six channel keys spell their numbers as words, from ChannelOneSettings to
            // ChannelSixSettings; there is no key beyond the sixth.
            get { return "ChannelOneSettings"; }
        }

        /// <summary>
        /// Channel 2 Settings
        /// </summary>
        public string ChannelTwoSettings
        {
            get { return "ChannelTwoSettings"; }
        }

        /// <summary>
        /// Channel 3 Settings
        /// </summary>
        public string ChannelThreeSettings
        {
            get { return "ChannelThreeSettings"; }
        }

        /// <summary>
        /// Channel 4 Settings
        /// </summary>
        public string ChannelFourSettings
        {
            get { return "ChannelFourSettings"; }
        }

        /// <summary>
        /// Channel 5 Settings
        /// </summary>
        public string ChannelFiveSettings
        {
            get { return "ChannelFiveSettings"; }
        }

        /// <summary>
        /// Channel 6 Settings
        /// </summary>
        public string ChannelSixSettings
        {
            get { return "ChannelSixSettings"; }
        }
        #endregion Paramaters

        /// <summary>
        /// Labels exist only for the first four settings, each the key split at its capitals, such
        /// as "NumberOfActiveChannels" to "Number Of Active Channels". The other keys have no label
        /// method.
        /// </summary>
        public string GetNumberOfActiveChannelsDisplayLongName()
        {
            return "Number Of Active Channels";
        }

        public string GetControlProtocolDisplayLongName()
        {
            return "Control Protocol";
        }

        public string GetFailureDetectionTimeoutDisplayLongName()
        {
            return "Failure Detection Timeout";
        }

        /// <summary>
        /// The last label matches SlaveAddress. The label literals are separate from the keys, so
        /// editing one does not change the other.
        /// </summary>
        public string GetSlaveAddressDisplayLongName()
        {
            return "Slave Address";
        }
    }
}
