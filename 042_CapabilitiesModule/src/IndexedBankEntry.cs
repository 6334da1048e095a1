using System.Collections.Generic;

/// <summary>
/// Represents a block entry of a <seealso cref="CapabilityKey"/>
/// </summary>
internal class IndexedBankEntry : BankEntry
{
    /// <summary>
    /// Maps an index within the entry to its parameter; filtering rebuilds this map per entry.
    /// </summary>
    private readonly Dictionary<int, ConfigurationParameter> _indexMap = new Dictionary<int, ConfigurationParameter>();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="address">Starting address of the memory bank entry</param>
    internal IndexedBankEntry(int address) : base(address, 1)
    {
    }

    /// <summary>
    /// Index-to-property map
    /// </summary>
    internal Dictionary<int, ConfigurationParameter> IndexMap
    {
        get => _indexMap;
    }
}
