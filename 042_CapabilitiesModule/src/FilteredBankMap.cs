using System.Collections.Generic;

/// <summary>
/// Represents the result set from <seealso cref="MemoryBankFilter"/>
/// </summary>
internal class FilteredBankMap
{
    /// <summary>
    /// Null until FilterBanks assigns it.
    /// </summary>
    private Dictionary<CapabilityKey, List<BankEntry>> _properties;

    /// <summary>
    /// Properties for a specified <seealso cref="CapabilityKey"/> and version
    /// </summary>
    internal Dictionary<CapabilityKey, List<BankEntry>> Banks
    {
        get => _properties;
        // Keys are the bank keys that passed the device type and protocol match.
        set => _properties = value;
    }
}
