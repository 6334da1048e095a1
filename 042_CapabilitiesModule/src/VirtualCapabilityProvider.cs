using System.Collections.Generic;

/// <summary>
/// Only AddCapabilities is virtual. OverrideCapabilityProvider relies on this to swap in its own
/// entry.
/// </summary>
internal class VirtualCapabilityProvider : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildCapabilities();
    }

    protected List<AddressEntry> BuildCapabilities()
    {
        var capabilities = new List<AddressEntry>();
        AddCapabilities(capabilities);
        return capabilities;
    }

    /// <summary>
    /// An override that does not call base drops this feature, as OverrideCapabilityProvider does.
    /// </summary>
    protected virtual void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(106)
            }
        });
    }
}
