internal class ExtendedMemoryReader : LegacyMemoryReader
{
    internal ExtendedMemoryReader()
    {
        MaxSectors = NfcNativeConstants.Get(0);
        BlockSize = NfcNativeConstants.Get(8);
    }
    protected override void CreateBuffer()
    {
        Header = new PayloadRegistryExtension();
    }
    protected override void StorePayload(byte[] receivedData)
    {
        PayloadRegistryExtension registry = (PayloadRegistryExtension)Header;
        byte[] dirtyBytes = new byte[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(3)] = receivedData[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(4)] = receivedData[NfcNativeConstants.Get(5)];
        dirtyBytes[NfcNativeConstants.Get(6)] = receivedData[NfcNativeConstants.Get(7)];
        dirtyBytes[NfcNativeConstants.Get(1)] = receivedData[NfcNativeConstants.Get(8)];
        registry.DirtyBytesToSet = dirtyBytes;
        int slotIndex = NfcNativeConstants.Get(3);
        for (int index = NfcNativeConstants.Get(3); index < Header.NumberOfMemoryBanks; index += NfcNativeConstants.Get(4))
        {
            MemoryBank bank = new MemoryBank() { Size = index };
            ushort id;
            byte mainId = receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(9)];
            if (mainId < NfcNativeConstants.Get(SUBMEMORYBANKID_OFFSET_V5) || mainId > NfcNativeConstants.Get(17))
            {
                id = (ushort)(mainId << NfcNativeConstants.Get(10));
            }
            else
            {
                byte subId = receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(18)];
                id = (ushort)((mainId << NfcNativeConstants.Get(10)) + subId);
            }
            bank.Group = new System.Nullable<byte>(receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(15)]);
            bank.Offset = (receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(MEMORYBANK_PROPERTIES_OFFSET_V5)] << NfcNativeConstants.Get(10)) + receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(12)];
            bank.Type = receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(13)];
            bank.Access = receivedData[index * NfcNativeConstants.Get(8) + NfcNativeConstants.Get(14)];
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
    protected override byte[] ApplySectorLimit(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        if (Header.NumberOfMemoryBanks > maxNumberOfSector1Mbs)
        {
            return System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Concat<byte>(System.Linq.Enumerable.Take<byte>((System.Collections.Generic.IEnumerable<byte>)receivedData, NfcNativeConstants.Get(19)), System.Linq.Enumerable.Skip<byte>((System.Collections.Generic.IEnumerable<byte>)receivedData, NfcNativeConstants.Get(20))));
        }
        return receivedData;
    }
    protected override NfcMemoryBankBase CreateResult(INfcAdapter adapter)
    {
        return new DirtyByteWriterV5(adapter, (PayloadRegistryExtension)Header);
    }
}
