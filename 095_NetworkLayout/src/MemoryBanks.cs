using System;

namespace NetworkLayout
{
    /// <summary>
    /// Memory banks the code names rather than numbers (the NFC handler's UID read, the quick lamp start
    /// command script). No file of the program holds their numbers, so reading one throws, naming the bank.
    /// </summary>
    public static class MemoryBanks
    {
        public static ushort Cells => throw new NotSupportedException("MemoryBanks.Cells");

        public static ushort Configuration => throw new NotSupportedException("MemoryBanks.Configuration");
    }
}
