internal class LegacyMemoryReader : SimpleMemoryReader
{
    internal LegacyMemoryReader()
    {
        MaxSectors = NfcNativeConstants.Get(0);
    }
    protected override void CreateBuffer()
    {
        Header = new PayloadRegistry();
    }
    protected override void ReadLayoutInfo(byte[] receivedData)
    {
        Header.NumberOfMemoryBanks = receivedData[NfcNativeConstants.Get(1)];
    }
    protected override void StorePayload(byte[] receivedData)
    {
        PayloadRegistry registry = (PayloadRegistry)Header;
        byte[] dirtyBytes = new byte[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(3)] = receivedData[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(4)] = receivedData[NfcNativeConstants.Get(5)];
        dirtyBytes[NfcNativeConstants.Get(6)] = receivedData[NfcNativeConstants.Get(7)];
        dirtyBytes[NfcNativeConstants.Get(1)] = receivedData[NfcNativeConstants.Get(8)];
        registry.DirtyBytesToSet = dirtyBytes;
        int slotIndex = NfcNativeConstants.Get(3);
        for (int index = NfcNativeConstants.Get(3); index < Header.NumberOfMemoryBanks; index += NfcNativeConstants.Get(4))
        {
            MemoryBank bank = new MemoryBank();
            ushort id = (ushort)(receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(9)] << NfcNativeConstants.Get(10));
            bank.Offset = (receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(MEMORYBANK_PROPERTIES_OFFSET_V4)] << NfcNativeConstants.Get(10)) + receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(12)];
            bank.Type = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(13)];
            bank.Access = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(14)];
            bank.Group = new System.Nullable<byte>(receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(15)]);
            bank.Size = index;
            if ((bank.Group & NfcNativeConstants.Get(4)) == NfcNativeConstants.Get(4))
            {
                bank.SlotIndex = new System.Nullable<int>(slotIndex);
                slotIndex += NfcNativeConstants.Get(4);
            }
            if (id != NfcNativeConstants.Get(0))
            {
                Header.AddMemoryBank(id, bank);
            }
        }
    }
    protected override NfcMemoryBankBase CreateResult(INfcAdapter adapter)
    {
        return new DirtyByteWriterV4(adapter, (PayloadRegistry)Header);
    }
}
