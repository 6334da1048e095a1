/*
 * Base for Zigbee addresses built on one 64-bit number, which drives lowercase hex printing,
 * equality, hashing and ordering; setting a new value raises the inherited change notification.
 */
namespace NetworkLayout
{
    public abstract class ZigbeeAddress : NetworkAddress
    {
        public ulong Address
        {
            get
            {
                return address;
            }
            set
            {
                // Assigning the same value returns early, so no change notification fires.
                if (address == value)
                    return;
                address = value;
                InvokeAddressChanged();
            }
        }

        public override string ToString()
        {
            return address.ToString("x");
        }

        public override bool Equals(object obj)
        {
            var zigbeeAddress = obj as ZigbeeAddress;
            return zigbeeAddress != null && zigbeeAddress.Address == address;
        }

        public override int GetHashCode()
        {
            var hash = 6;
            // The cast keeps only the low 32 bits; for Address 0x10 the hash is 6*7+16=58.
            hash = hash * 7 + (int)Address;
            return hash;
        }

        public override int CompareTo(object obj)
        {
            var otherAddress = obj as ZigbeeAddress;
            if (otherAddress != null)
            {
                if (address < otherAddress.Address)
                    return -1;
                return address <= otherAddress.Address ? 0 : 1;
            }
            return 0;
        }

        private ulong address;
    }
}
