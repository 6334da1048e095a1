internal class SimpleMemoryReader : ExtendedMemoryBankParser
{
    internal SimpleMemoryReader()
    {
        MaxSectors = NfcNativeConstants.Get(22);
    }
    protected override void CreateBuffer()
    {
        Header = new SignedIndexedRegistryExtension();
    }
    protected override NfcMemoryBankBase CreateResult(INfcAdapter adapter)
    {
        return new SimpleResponseProcessor(adapter, (SignedIndexedRegistryExtension)Header);
    }
}
