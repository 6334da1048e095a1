using System.Collections.Generic;

/// <summary>
/// This is the base for ExtendedCapabilityProvider2, which overrides AddCapabilities. Changing the
/// three features here does not change that subclass.
/// </summary>
internal class ThreeCapabilityProvider : IItemProvider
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
    /// Adds one entry with three features, in the listed order.
    /// </summary>
    protected virtual void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(114),
                (DriverFeature)ConstantTable.aaw(117),
                (DriverFeature)ConstantTable.aaw(115)
            }
        });
    }
}
