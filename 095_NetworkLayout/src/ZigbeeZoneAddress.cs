/*
 * Zone address holding a settable zone id and group type plus a network address built from the PAN
 * id; it prints as Z and the decimal zone id, so zone 12 gives Z12.
 */
namespace NetworkLayout
{
    public class ZigbeeZoneAddress : NetworkAddress
    {
        public ushort ZoneId { get; set; }

        public GroupType Type { get; set; }

        public ZigbeeNetworkAddress NetworkAddress { get; private set; }

        public ZigbeeZoneAddress(ulong panId, ushort zoneId, GroupType type)
        {
            ZoneId = zoneId;
            Type = type;
            NetworkAddress = new ZigbeeNetworkAddress(panId);
        }

        public override string ToString()
        {
            return string.Format("Z{0}", ZoneId);
        }

        public override int CompareTo(object obj)
        {
            var otherAddress = obj as ZigbeeZoneAddress;
            if (otherAddress != null)
            {
                // Ordering uses ZoneId alone; Type and the PAN id are not compared, and non-zone
                // objects give 0.
                if (ZoneId < otherAddress.ZoneId)
                    return -1;
                return ZoneId <= otherAddress.ZoneId ? 0 : 1;
            }
            return 0;
        }
    }
}
