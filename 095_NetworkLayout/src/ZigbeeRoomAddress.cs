/*
 * Room address made of three 16-bit ids that are fixed at construction; ordering looks only at the
 * room id.
 */
namespace NetworkLayout
{
    public class ZigbeeRoomAddress : NetworkAddress
    {
        public ushort RoomId { get; private set; }

        public ushort HeartBeatId { get; private set; }

        public ushort ConfigurationId { get; private set; }

        public ZigbeeRoomAddress(
          ushort controlAreaId,
          ushort heartBeatId,
          ushort configurationId)
        {
            // The room id is taken from the controlAreaId parameter.
            RoomId = controlAreaId;
            HeartBeatId = heartBeatId;
            ConfigurationId = configurationId;
        }

        public override int CompareTo(object obj)
        {
            var otherAddress = obj as ZigbeeRoomAddress;
            if (otherAddress != null)
            {
                // HeartBeatId and ConfigurationId are ignored, so rooms with equal RoomId compare
                // as 0, as do non-room objects.
                if (RoomId < otherAddress.RoomId)
                    return -1;
                return RoomId <= otherAddress.RoomId ? 0 : 1;
            }
            return 0;
        }
    }
}
