using System.Linq;

internal abstract partial class TagMemoryReader
{
    // Named by the parsers only as the index of a hidden constant (NfcNativeConstants.Get) and
    // defined nowhere; each number is the one the same field's lookup has in the parsers beside
    // it (the bank id shift is Get(10), the entry's offset, address and version bytes Get(11),
    // Get(12) and Get(14), the sub-bank range starts below Get(17)).
    protected const int MEMORYBANKMAJORVERSION_OFFSET_V1 = 10;
    protected const int MEMORYBANKID_OFFSET_V2 = 10;
    protected const int MEMORYBANKADDR_OFFSET_V2 = 12;
    protected const int MEMORYBANKMAJORVERSION_OFFSET_V2 = 14;
    protected const int MEMORYBANK_PROPERTIES_OFFSET_V4 = 11;
    protected const int MEMORYBANK_PROPERTIES_OFFSET_V5 = 11;
    protected const int SUBMEMORYBANKID_OFFSET_V5 = 16;

    /// <summary>
    /// Takes the dirty bytes, which every header version keeps in the last block of sector 1.
    /// </summary>
    private void ProcessCommonHeaderData(byte[] receivedData)
    {
        Header.DirtyBytes = receivedData.Skip(MO_DIRTY_BYTES_SECTOR_1_START).Take(MO_DIRTY_BYTES_LENGTH_SECTOR_1).ToArray();
    }
}
