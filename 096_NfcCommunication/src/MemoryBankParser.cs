internal class MemoryBankParser : TagMemoryReader
{
    internal MemoryBankParser()
    {
        MaxSectors = NfcNativeConstants.Get(27);
    }
    protected override void CreateBuffer()
    {
        Header = new IndexedRegistry();
    }
    protected override void ReadHeaderBlock(byte[] receivedData)
    {
        Header.Crc = receivedData[NfcNativeConstants.Get(3)];
        Header.HeaderVersion = receivedData[NfcNativeConstants.Get(4)];
        Header.Version = receivedData[NfcNativeConstants.Get(6)];
    }
    protected override void ReadLayoutInfo(byte[] receivedData)
    {
        ((IndexedRegistry)Header).BankCount = (receivedData[NfcNativeConstants.Get(1)] << NfcNativeConstants.Get(MEMORYBANKMAJORVERSION_OFFSET_V1)) + receivedData[NfcNativeConstants.Get(2)];
        Header.NumberOfMemoryBanks = receivedData[NfcNativeConstants.Get(5)];
    }
    protected override byte[] NormalizePayload(byte[] receivedData)
    {
        return receivedData;
    }
    protected override byte[] ApplySectorLimit(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        return receivedData;
    }
    protected override void StorePayload(byte[] receivedData)
    {
        for (int index = NfcNativeConstants.Get(3); index < Header.NumberOfMemoryBanks; index += NfcNativeConstants.Get(4))
        {
            MemoryBank bank = new MemoryBank();
            byte highId = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(7)];
            byte lowId = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(8)];
            ushort id = (ushort)((highId << NfcNativeConstants.Get(MEMORYBANKMAJORVERSION_OFFSET_V1)) + lowId);
            bank.Offset = (receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(MEMORYBANKMAJORVERSION_OFFSET_V1)] << NfcNativeConstants.Get(MEMORYBANKMAJORVERSION_OFFSET_V1)) + receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(34)];
            bank.Type = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(9)];
            bank.Access = receivedData[index * NfcNativeConstants.Get(7) + NfcNativeConstants.Get(15)];
            bank.Size = index;
            bank.SlotIndex = new System.Nullable<int>(index);
            Header.AddMemoryBank(id, bank);
        }
    }
    protected override NfcMemoryBankBase CreateResult(INfcAdapter adapter)
    {
        return new MemoryBankReaderV1(adapter, (IndexedRegistry)Header);
    }
}
