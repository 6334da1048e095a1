using System;

namespace NetworkLayout {
    /// <summary>
    /// Class holding a DMX address.
    /// </summary>
    public class DMXAddress : NetworkAddress {
        #region consts, fields
        /// <summary>
        /// DMX broadcast address which is always 'FF:FF:FF:FF:FF:FF'.
        /// </summary>
        private const string BROADCAST_ADDRESS = "FF:FF:FF:FF:FF:FF";

        /// <summary>
        /// Never left empty once constructed, because the constructor validates and throws before
        /// assigning.
        /// </summary>
        private string _dmxAddress = string.Empty;
        #endregion

        #region c'tor
        /// <summary>
        /// <see cref="DMXAddress"/> constructor.
        /// </summary>
        /// <param name="dmxAddress">The DMX address.</param>
        public DMXAddress(string dmxAddress) {
            // Validation runs before assignment so that an invalid string never ends up stored in
            // the object.
            this.AddressValidation(dmxAddress);                      //Address validation, if address is wrong, exception will be thrown and initialization will be skipped.
            // IsBroadcastAddress is set here as well, so an instance built from "FF:FF:FF:FF:FF:FF"
            // (including BroadCastAddress) reports true.
            this._dmxAddress = dmxAddress;
            this.IsBroadcastAddress = string.CompareOrdinal(this._dmxAddress, BROADCAST_ADDRESS) == 0;
        }
        #endregion

        #region Static Properties
        /// <summary>
        /// DMX broadcast address which is always 'FF:FF:FF:FF:FF:FF'.Which is used to send messages intended for all nodes.
        /// </summary>
        public static DMXAddress BroadCastAddress => new DMXAddress(BROADCAST_ADDRESS);

        #endregion

        #region Properties
        /// <summary>
        /// Set or get an address as <see cref="T:System.String"/>.
        /// </summary>
        public string Address {
            get {
                return this._dmxAddress;
            }
            set {
                // Setting the same value skips validation and raises no AddressChanged event.
                if(this._dmxAddress != value) {
                    this.AddressValidation(value);
                    this._dmxAddress = value;

                    // Exact ordinal match only: the lowercase "ff:ff:ff:ff:ff:ff" passes
                    // validation but is not treated as broadcast.
                    this.IsBroadcastAddress = string.CompareOrdinal(this._dmxAddress, BROADCAST_ADDRESS) == 0;

                    this.InvokeAddressChanged();

                }
            }
        }

        /// <summary>
        /// Gets or sets the Port.
        /// </summary>
        public byte Port { get; set; }

        #endregion
      
        #region ToString overriden method
        /// <summary>
        /// <see cref="object.ToString"/> overriden method.
        /// </summary>
        /// <returns>A formatted string.</returns>
        public override string ToString() {
            // Case-sensitive, like the broadcast check in the setter.
            return this._dmxAddress.Equals(BROADCAST_ADDRESS) ? Strings.Broadcast : this._dmxAddress;
        }
        #endregion

        #region Equals overriden method
        /// <summary>
        /// <see cref="object.Equals"/> overriden method.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns><see langword="true"/> when object are equal, otherwise <see langword="false"/>.</returns>
        public override bool Equals(object obj) {
            if(obj is DMXAddress address) {
                // Case-sensitive comparison, so "0A:..." and "0a:..." are different addresses even
                // though they parse to the same bytes.
                return address.Address == this._dmxAddress;
            }

            return false;
        }
        #endregion

        #region GetHashCode
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode() {
            unchecked {
                int hash = 17;
                // Uses the same string as Equals, so addresses that compare equal also produce the
                // same hash.
                hash = (hash * 23) + this.Address.GetHashCode();

                return hash;
            }

        }
        #endregion

        #region CompareTo overriden method
        /// <summary>
        /// Implements <see cref="IComparable.CompareTo"/> method. Returns 0 when the object is null or no <see cref="DMXAddress"/>.
        /// The broadcast address is sorted before all other addresses.
        /// </summary>
        /// <param name="obj">The object to call CompareTo on.</param>
        /// <returns>A 32-bit signed integer that indicates the position of this instance in the sort order ('less that', equal to, or 'greater than' 
        /// <see cref="DMXAddress.Address"/>.</returns>
        public override int CompareTo(object obj) {
            if(obj is DMXAddress networkAddress) {
                if(string.CompareOrdinal(this._dmxAddress, networkAddress.Address) == 0) {
                    return 0;
                }

                // Broadcast sorts first: any address compared with broadcast is greater, and
                // broadcast itself returns -1 below.
                if(networkAddress.Address.Equals(BROADCAST_ADDRESS)) {
                    return 1;
                }

                if(this._dmxAddress.Equals(BROADCAST_ADDRESS)) {
                    return -1;
                }

                //Compare addresses: this.Address < networkAddress.Address, return -1, this.Address > networkAddress.Address, return 1, else return 0.
                if(string.CompareOrdinal(this._dmxAddress, networkAddress.Address) < 0) {
                    return -1;
                } else if(string.CompareOrdinal(this._dmxAddress, networkAddress.Address) > 0) {
                    return 1;
                } else {
                    return 0;
                }
            } else {
                // Null and other address types count as equal here, which is inconsistent with
                // Equals returning false for them.
                return 0;
            }
        }
        #endregion

        #region AddressValidation
        /// <summary>
        /// Validates the DMX address of MAC address format. So 6 bytes which are seperated by ':'.
        /// </summary>
        /// <param name="dmxAddress">The DMX address to validate.</param>
        private void AddressValidation(string dmxAddress) {
            // The text is split on ':' only; a null argument throws NullReferenceException rather
            // than ArgumentException.
            string[] subAddresses = dmxAddress.Split(':');
            // Exactly six parts are required, e.g. "01:02:03:04:05:06"; five or seven parts are
            // rejected.
            if(subAddresses.Length != 6) {
                throw new ArgumentException(Strings.NoValidDMXAdress, nameof(dmxAddress));
            }

            for(int i = 0; i < subAddresses.Length; i++) {
                // Each part must parse as a hex byte in 00..FF; one- or two-digit parts such as
                // "1" or "0a" are accepted, while empty parts or values like "100" fail.
                if(!byte.TryParse(subAddresses[i], System.Globalization.NumberStyles.HexNumber, null, out byte sub)) {
                    throw new ArgumentException(Strings.AddressNotAHex, nameof(dmxAddress));                    
                }
            }
        }
        #endregion
    }
}
