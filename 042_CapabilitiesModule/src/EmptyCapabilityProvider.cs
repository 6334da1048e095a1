using System.Collections.Generic;

/// <summary>
/// Returns an empty list, never null. This is the root of the NullBaseCapabilityProvider chain.
/// </summary>
internal class EmptyCapabilityProvider : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildCapabilities();
    }

    protected virtual List<AddressEntry> BuildCapabilities()
    {
        var capabilities = new List<AddressEntry>();
        AddCapabilities(capabilities);
        return capabilities;
    }

    /// <summary>
    /// Adds nothing, so callers see a variant with no capabilities.
    /// </summary>
    protected virtual void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
    }
}
