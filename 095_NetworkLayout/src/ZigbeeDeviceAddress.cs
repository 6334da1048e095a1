/*
 * Device address that keeps the IEEE address in the inherited Address and a network address built
 * from the PAN id; equality needs both to match.
 */
namespace NetworkLayout
{
    public class ZigbeeDeviceAddress : ZigbeeAddress
    {
        public ZigbeeDeviceAddress(ulong panId, ulong ieeeAddress)
        {
            Address = ieeeAddress;
            NetworkAddress = new ZigbeeNetworkAddress(panId);
        }

        public ZigbeeNetworkAddress NetworkAddress { get; private set; }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            var otherDevice = obj as ZigbeeDeviceAddress;
            // An object that is base-equal but not a device address, such as a network address
            // with the same number, is unequal.
            return otherDevice == null ? false : NetworkAddress.Equals(otherDevice.NetworkAddress);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + NetworkAddress.GetHashCode();
        }
    }
}
