/*
 * Represents a DALI target address held in one byte. 0xFF means broadcast, 0 to 63 are shown as
 * plain short addresses, and 64 and above are shown as group numbers. Equality, hashing and
 * ordering all go by the byte value alone. Changing Address through the setter refreshes the
 * broadcast flag and raises the address-changed notification.
 */
using System;
using System.Globalization;

namespace NetworkLayout
{
    public class DaliAddress : NetworkAddress
    {
        private const byte BROADCAST_ADDRESS = 0xFF;

        private byte _shortAddress = BROADCAST_ADDRESS;

        public DaliAddress(byte shortAddress)
        {
            _shortAddress = shortAddress;
            IsBroadcastAddress = _shortAddress == BROADCAST_ADDRESS;
        }

        /// <summary>
        /// Each read returns a new instance, so compare the result with Equals rather than by
        /// reference.
        /// </summary>
        public static DaliAddress BroadCastAddress
        {
            get { return new DaliAddress(BROADCAST_ADDRESS); }
        }

        /// <summary>
        /// Gives byte 64, the first value displayed as a group; the group number is the byte minus
        /// this.
        /// </summary>
        public static DaliAddress GroupAddressOffset
        {
            get { return new DaliAddress(64); } // 100 0000
        }

        public byte Address
        {
            get { return _shortAddress; }
            set
            {
                // An unchanged value skips the update, so assigning the same byte raises no
                // notification.
                if (_shortAddress != value)
                {
                    _shortAddress = value;
                    // IsBroadcastAddress is refreshed here and in the constructor.
                    IsBroadcastAddress = _shortAddress == BROADCAST_ADDRESS;
                    InvokeAddressChanged();
                }
            }
        }

        public override string ToString()
        {
            switch (_shortAddress)
            {
                case BROADCAST_ADDRESS:
                    return Strings.Broadcast;
                default:
                    // For example, byte 66 gives the group prefix followed by 2. 0xFF never gets
                    // here because the broadcast case matches first.
                    if (_shortAddress > 63)
                    {
                        return Strings.groups_prefix + Convert.ToInt32(_shortAddress - 64);
                    }

                    return _shortAddress.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override bool Equals(object obj)
        {
            DaliAddress daliAddress = obj as DaliAddress;
            return daliAddress != null && daliAddress.Address == _shortAddress;
        }

        public override int GetHashCode()
        {
            int hashCode = 0;
            // Because the start value is zero, the multiply drops out and the hash is just the
            // byte value, which keeps it consistent with Equals.
            hashCode = hashCode * -1521134295 + Address;
            return hashCode;
        }

        public override int CompareTo(object obj)
        {
            DaliAddress otherAddress = obj as DaliAddress;
            // Null or an object of another type compares as equal instead of throwing.
            if (otherAddress == null)
            {
                return 0;
            }

            if (this._shortAddress == otherAddress.Address)
            {
                return 0;
            }

            // Broadcast counts as smaller than every other address, so it sorts first in ascending
            // order; for example, comparing 5 with 0xFF returns 1.
            if (otherAddress.Address == BROADCAST_ADDRESS)
            {
                return 1;
            }

            if (this._shortAddress == BROADCAST_ADDRESS)
            {
                return -1;
            }

            if (this._shortAddress < otherAddress.Address)
            {
                return -1;
            }

            if (this._shortAddress > otherAddress.Address)
            {
                return 1;
            }

            return 0;
        }
    }
}
