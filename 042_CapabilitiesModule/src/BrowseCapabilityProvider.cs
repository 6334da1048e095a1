/*
 * Builds the browse capability list as a template: GetItems creates a new list and passes it first
 * to AddBrowseCapabilities, then to AddModifyCapabilities, so entries come out in that order. Here
 * the modify hook adds nothing, leaving one entry keyed by ConstantTable.Get(10) with five
 * features; subclasses override either hook to change or add entries.
 */
using System.Collections.Generic;

internal class BrowseCapabilityProvider : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildBaseCapabilities();
    }

    protected virtual List<AddressEntry> BuildBaseCapabilities()
    {
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        AddBrowseCapabilities(capabilityBytes);
        AddModifyCapabilities(capabilityBytes);
        return capabilityBytes;
    }

    protected virtual void AddBrowseCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(77),
                (DriverFeature)ConstantTable.Get(78),
                (DriverFeature)ConstantTable.Get(79),
                (DriverFeature)ConstantTable.Get(121),
                (DriverFeature)ConstantTable.Get(123)
            }
        });
    }

    /// <summary>
    /// Empty here, so the base list holds only the browse entry; the shown overrides add an entry
    /// keyed by ConstantTable.Get(7) after it.
    /// </summary>
    protected virtual void AddModifyCapabilities(List<AddressEntry> capabilityBytes)
    {
    }
}
