/// <summary>
/// One memory bank entry of a tag's header.
/// </summary>
internal class MemoryBank
{
    /// <summary>Byte address of the bank's data on the tag.</summary>
    internal int Offset { get; set; }

    /// <summary>Read back as the bank's length and minor version.</summary>
    internal byte Type { get; set; }

    /// <summary>Read back as the bank's major version.</summary>
    internal byte Access { get; set; }

    /// <summary>The entry's place in the header.</summary>
    internal int Size { get; set; }

    /// <summary>The bank's dirty bit; null for a bank without one.</summary>
    internal int? SlotIndex { get; set; }

    internal byte? Group { get; set; }
}
