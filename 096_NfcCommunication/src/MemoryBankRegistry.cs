using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What a tag's header holds: its fields, the memory banks by id and the dirty bytes (DirtyBytes).
/// </summary>
internal class MemoryBankRegistry
{
    private readonly Dictionary<ushort, MemoryBank> _memoryBanks = new Dictionary<ushort, MemoryBank>();

    /// <summary>The header's checksum.</summary>
    internal byte Crc { get; set; }

    /// <summary>The header version.</summary>
    internal byte HeaderVersion { get; set; }

    internal byte Version { get; set; }

    /// <summary>The number of memory bank entries.</summary>
    internal int NumberOfMemoryBanks { get; set; }

    internal byte[] DirtyBytes { get; set; }

    internal void AddMemoryBank(ushort id, MemoryBank memoryBank)
    {
        _memoryBanks[id] = memoryBank;
    }

    internal bool TryGetMemoryBank(ushort id, out MemoryBank memoryBank)
    {
        return _memoryBanks.TryGetValue(id, out memoryBank);
    }

    /// <summary>
    /// Finds the bank whose dirty bit has this index.
    /// </summary>
    internal bool FindMemoryBankId(int index, out ushort id)
    {
        var found = _memoryBanks.Where(bank => bank.Value.SlotIndex == index).ToList();
        id = found.Select(bank => bank.Key).FirstOrDefault();
        return found.Any();
    }
}

/// <summary>
/// Header of version 1.
/// </summary>
internal class IndexedRegistry : MemoryBankRegistry
{
    internal int BankCount { get; set; }
}

/// <summary>
/// Header of version 2: its dirty bytes to be set.
/// </summary>
internal class SignedIndexedRegistry : IndexedRegistry
{
    internal byte[] DirtyBytesToSet { get; set; }
}

/// <summary>
/// Header of version 3.
/// </summary>
internal class SignedIndexedRegistryExtension : SignedIndexedRegistry
{
}

/// <summary>
/// Header of version 4: its dirty bytes to be set.
/// </summary>
internal class PayloadRegistry : MemoryBankRegistry
{
    internal byte[] DirtyBytesToSet { get; set; }
}

/// <summary>
/// Header of version 5.
/// </summary>
internal class PayloadRegistryExtension : PayloadRegistry
{
}
