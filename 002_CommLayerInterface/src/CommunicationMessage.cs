/*
 * Describes one message to a network node: its type, addressing, data bytes, timing, result and
 * transaction id. Equality and hashing use only DC, Cmd, the node address, Addr and Type, so
 * messages with different data or times can be equal; sorting instead uses ScheduleTime alone.
 */
using System;
using NetworkLayout;

namespace CommLayerInterface
{
    public class CommunicationMessage : IComparable
    {
        /// <summary>The most data bytes one message carries; no file holds the number, so reading it throws.</summary>
        public static byte MAX_DATA_SIZE => throw new NotSupportedException("CommunicationMessage.MAX_DATA_SIZE");

        public MessageType Type { get; set; }

        public NetworkNode Node { get; set; }

        public int[] Cmd { get; set; }

        public ushort DC { get; set; }

        public byte Addr { get; set; }

        public byte NrOfBytes { get; set; }

        public string DataType { get; set; }

        public byte[] Data { get; set; }

        public DateTime TimeStamp { get; set; }

        public DateTime ScheduleTime { get; set; }

        public Result Result { get; set; }

        public string ErrorMessage { get; set; }

        public int LoggingHistoryOffset { get; set; }

        public byte LoggingNrOfEntries { get; set; }

        public int TransactionId { get; set; }

        public override bool Equals(object obj)
        {
            var message = obj as CommunicationMessage;
            // Cmd is compared with ==, which for arrays is reference equality, so two separate
            // arrays holding the same numbers make the messages unequal.
            return message != null && DC == message.DC && Cmd == message.Cmd && 
                   Node.Address == message.Node.Address && Addr == message.Addr && Type == message.Type;
        }

        public bool IsReadMessage()
        {
            // Read, ReturnShort and ReturnLong count as reads; any other type gives false.
            return Type == MessageType.Read || Type == MessageType.ReturnShort || Type == MessageType.ReturnLong;
        }

        public bool IsCommandMessage()
        {
            return this.Type == MessageType.Write || this.Type == MessageType.Control || this.Type == MessageType.Response;
        }

        public override int GetHashCode()
        {
            object address = Node?.Address;
            unchecked
            {
                // Folds the same five fields that Equals checks, multiplying by 31 at each step; a
                // null Cmd or node address adds 0, and unchecked lets the product wrap instead of
                // throwing.
                int hash = DC.GetHashCode();
                hash = hash * 31 + (Cmd?.GetHashCode() ?? 0);
                hash = hash * 31 + (address?.GetHashCode() ?? 0);
                hash = hash * 31 + Addr.GetHashCode();
                hash = hash * 31 + Type.GetHashCode();
                return hash;
            }
        }

        public int CompareTo(object obj)
        {
            var other = (CommunicationMessage) obj;
            // Ordering looks at ScheduleTime only: equal ticks give 0 and earlier schedules sort
            // first, e.g. 10:00 against 10:05 returns -1.
            if (other.ScheduleTime.Ticks == ScheduleTime.Ticks)
            {
                return 0;
            }
            if (ScheduleTime > other.ScheduleTime)
            {
                return 1;
            }
            return -1;
        }
    }
}
