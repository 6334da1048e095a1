using System;
using System.Collections.Generic;

/// <summary>
/// Gives the entry tables of a memory bank at the version the node reported: the address entries of
/// a capability bank (an IItemProvider) and the bank entries of a property bank (an
/// IRecordProvider). No file pairs the banks and their versions with those providers, so every
/// lookup ends here with an exception naming the bank and the version.
/// </summary>
internal static class MemoryBankReader
{
    internal static List<AddressEntry> ParseRecords(CapabilityKey key, int version)
    {
        throw new NotSupportedException($"MemoryBankReader.ParseRecords({key.Address}, {version})");
    }

    internal static List<BankEntry> ParseEntries(CapabilityKey key, int version)
    {
        throw new NotSupportedException($"MemoryBankReader.ParseEntries({key.Address}, {version})");
    }
}
