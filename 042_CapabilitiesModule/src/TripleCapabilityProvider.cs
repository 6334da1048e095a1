using System.Collections.Generic;

/// <summary>
/// This has the same first three features as MixedPropertyProvider's capability list, without the
/// fourth.
/// </summary>
internal class TripleCapabilityProvider : IItemProvider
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
                (DriverFeature)ConstantTable.aaw(99),
                (DriverFeature)ConstantTable.aaw(102),
                (DriverFeature)ConstantTable.aaw(108)
            }
        });
    }
}
