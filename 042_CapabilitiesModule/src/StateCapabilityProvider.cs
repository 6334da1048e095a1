using System.Collections.Generic;

/// <summary>
/// Builds two entries under two different keys. The core entry is always added before the secondary
/// one.
/// </summary>
internal class StateCapabilityProvider : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildCapabilities();
    }

    protected List<AddressEntry> BuildCapabilities()
    {
        // Core entries go in first, so callers that read the list by index see the core entry at
        // index 0.
        var capabilities = new List<AddressEntry>();
        AddCoreCapabilities(capabilities);
        AddSecondaryCapabilities(capabilities);

        return capabilities;
    }

    protected void AddCoreCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(93),
                (DriverFeature)ConstantTable.aaw(95),
                (DriverFeature)ConstantTable.aaw(96)
            }
        });
    }

    protected void AddSecondaryCapabilities(List<AddressEntry> capabilityBytes)
    {
        // This entry uses a different key from the core entry, so the list holds two separate
        // entries rather than one merged entry.
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(97)
            }
        });
    }
}
