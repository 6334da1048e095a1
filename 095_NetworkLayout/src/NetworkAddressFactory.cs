/*
 * Builds network address objects from a protocol type, an address kind and an optional address
 * string. For DALI the string becomes a byte (null or empty gives 0), which then serves as a group
 * number or short device address, while broadcast ignores it. DMX supports only the broadcast
 * kind. Any other protocol or address kind throws InvalidEnumArgumentException.
 */
using Utility;
using System;
using System.ComponentModel;

namespace NetworkLayout {
    /// <summary>
    /// Factory for creating network addresses.
    /// </summary>
    public static class NetworkAddressFactory {
        #region Static Methods
        /// <summary>
        /// Creates network address.
        /// </summary>
        /// <param name="protocolType">The protocol type.</param>
        /// <param name="addressType">The address type.</param>
        /// <param name="addressAsString">The <see cref="string"/> value of the address, if not used create a broadcast address.</param>
        /// <returns>The network address.</returns>
        public static NetworkAddress Create(ProtocolType protocolType, AddressType addressType, string addressAsString = null) {
            byte address = byte.MinValue;

            switch(protocolType) {
                case ProtocolType.DALI:
                    // Convert.ToByte reads the string as a decimal number, so "12" gives 12, while
                    // "300" or "0x0C" throws instead of being clamped.
                    address = string.IsNullOrEmpty(addressAsString) ? byte.MinValue : Convert.ToByte(addressAsString);
                    return CreateDALIAddress(addressType, address);
                case ProtocolType.DMX:
                    // The address string is not passed on, so DMX requests can only yield the
                    // broadcast address.
                    return CreateDMXAddress(addressType);
                default:
                    throw new InvalidEnumArgumentException(Strings.UnknownProtocol);
            }
        }

        private static DaliAddress CreateDALIAddress(AddressType addressType, byte address) {
            switch(addressType) {
                case AddressType.Broadcast:
                    return DaliAddress.BroadCastAddress;
                case AddressType.Group:
                    DaliAddress daliAddress = DaliAddress.GroupAddressOffset;
                    // The group number is added to the offset address, so group 3 gives the offset
                    // plus 3.
                    daliAddress.Address += address;
                    return daliAddress;
                case AddressType.ShortDevice:
                    return new DaliAddress(address);
                default:
                    throw new InvalidEnumArgumentException(Strings.UnknownAddressType);
            }
        }

        private static DMXAddress CreateDMXAddress(AddressType addressType) {
            switch(addressType) {
                case AddressType.Broadcast:
                    return DMXAddress.BroadCastAddress;
                default:
                    throw new InvalidEnumArgumentException(Strings.UnknownAddressType);
            }
        }
        #endregion
    }
}
