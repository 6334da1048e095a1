internal class ExtendedMemoryBankParser : MemoryBankParser
{
    internal ExtendedMemoryBankParser()
    {
        MaxSectors = NfcNativeConstants.Get(22);
    }
    protected override void CreateBuffer()
    {
        Header = new SignedIndexedRegistry();
    }
    protected override void ReadLayoutInfo(byte[] receivedData)
    {
        ((IndexedRegistry)Header).BankCount = (receivedData[NfcNativeConstants.Get(8)] << NfcNativeConstants.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[NfcNativeConstants.Get(MEMORYBANKID_OFFSET_V2)];
        Header.NumberOfMemoryBanks = receivedData[NfcNativeConstants.Get(1)];
    }
    protected override byte[] NormalizePayload(byte[] receivedData)
    {
        System.Collections.Generic.List<byte> e = new System.Collections.Generic.List<byte>((System.Collections.Generic.IEnumerable<byte>)receivedData);
        e.RemoveRange(NfcNativeConstants.Get(2), NfcNativeConstants.Get(2));
        return e.ToArray();
    }
    protected override void StorePayload(byte[] receivedData)
    {
        SignedIndexedRegistry registry = (SignedIndexedRegistry)Header;
        byte[] dirtyBytes = new byte[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(3)] = receivedData[NfcNativeConstants.Get(2)];
        dirtyBytes[NfcNativeConstants.Get(4)] = receivedData[NfcNativeConstants.Get(5)];
        dirtyBytes[NfcNativeConstants.Get(6)] = receivedData[NfcNativeConstants.Get(7)];
        dirtyBytes[NfcNativeConstants.Get(1)] = receivedData[NfcNativeConstants.Get(8)];
        registry.DirtyBytesToSet = dirtyBytes;
        for (int index = NfcNativeConstants.Get(3); index < Header.NumberOfMemoryBanks; index += NfcNativeConstants.Get(4))
        {
            MemoryBank bank = new MemoryBank();
            ushort id = (ushort)(receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(9)] << NfcNativeConstants.Get(MEMORYBANKID_OFFSET_V2));
            bank.Offset = (receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(11)] << NfcNativeConstants.Get(MEMORYBANKID_OFFSET_V2)) + receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(MEMORYBANKADDR_OFFSET_V2)];
            bank.Type = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(13)];
            bank.Access = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(MEMORYBANKMAJORVERSION_OFFSET_V2)];
            bank.Size = index;
            bank.SlotIndex = new System.Nullable<int>(index);
            Header.AddMemoryBank(id, bank);
        }
    }
    protected override NfcMemoryBankBase CreateResult(INfcAdapter adapter)
    {
        return new DirtyByteWriterV2(adapter, (SignedIndexedRegistry)Header);
    }
}
