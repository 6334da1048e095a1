using System.Collections.Generic;

/// <summary>
/// BuildCapabilities and AddCapabilities are both virtual. A subclass can change the list by
/// overriding AddCapabilities alone.
/// </summary>
internal class BaseCapabilityProvider : IItemProvider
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
    /// Adds one entry with two features. A subclass that overrides this without calling base gets
    /// none of them.
    /// </summary>
    protected virtual void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(120),
                (DriverFeature)ConstantTable.aaw(173)
            }
        });
    }
}
