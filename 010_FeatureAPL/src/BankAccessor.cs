/// <summary>
/// Reads and writes one 16-bit value in a single memory bank on a network node through the base
/// script's bank operations, sending the value big-endian; a read's reply comes back through
/// HandleMessage, which appends the value as a row.
/// </summary>
internal class BankAccessor : AplScript {
    public BankAccessor(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>(){(ushort)ConstantTable.le(4)};
    }
    protected override void ProcessNodeRead(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.le(4), (byte)ConstantTable.le(3), (byte)ConstantTable.le(2), new System.Action<CommLayerInterface.CommunicationMessage>(HandleMessage), node);
    }
    protected override void ProcessNodeWrite(int value, NetworkLayout.NetworkNode node) {
        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535; on
        // little-endian hosts the two bytes are reversed to big-endian.
        byte[] bytes = System.BitConverter.GetBytes(System.Convert.ToUInt16(value));
        if (System.BitConverter.IsLittleEndian) {
            System.Array.Reverse(bytes);
        }
        // The write is bracketed by unlocking and relocking the same bank.
        base.UnlockMemoryBank((ushort)ConstantTable.le(4), node);
        base.WriteMemoryBank((ushort)ConstantTable.le(4), (byte)ConstantTable.le(3), bytes, node);
        base.LockMemoryBank((ushort)ConstantTable.le(4), node);
    }
    protected override void HandleMessage(CommLayerInterface.CommunicationMessage message) {
        byte[] data = message.Data;
        // Reversing the whole buffer means the offset below counts from the end of the received
        // data.
        if (System.BitConverter.IsLittleEndian) {
            System.Array.Reverse(data);
        }
        int value = System.BitConverter.ToUInt16(data, ConstantTable.le(1));
        AppendValueRow(value);
    }
}
