/*
 * Builds a new list on each GetItems call, holding a single entry keyed by ConstantTable.Get(10)
 * with three features; none of its methods is virtual, so a subclass can't override these steps.
 */
using System.Collections.Generic;

internal class BaseCapabilityProvider2 : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildCapabilities();
    }

    protected List<AddressEntry> BuildCapabilities()
    {
        // A new list and new entries are made per call, so a caller may change the result without
        // affecting later calls.
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        FillCapabilities(capabilityBytes);
        return capabilityBytes;
    }

    protected void FillCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(85),
                (DriverFeature)ConstantTable.Get(63),
                (DriverFeature)ConstantTable.Get(64)
            }
        });
    }
}
