using System.Collections.Generic;

/// <summary>
/// No member is virtual, so subclasses cannot change the single-entry, single-feature result
/// through an override.
/// </summary>
internal class SingleCapabilityProvider : IItemProvider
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

    protected void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(20)
            }
        });
    }
}
