/*
 * Builds the extended capability list as a template: GetItems makes a new list and runs four hooks
 * on it in a fixed order (access, write, delete, custom), so entries come out in that order. Only
 * the access hook adds anything here, an entry keyed by ConstantTable.Get(10) with four features;
 * the other three are empty and add entries only when overridden.
 */
using System.Collections.Generic;

internal class ExtendedCapabilityProvider3 : IItemProvider
{
    public List<AddressEntry> GetItems()
    {
        return BuildExtendedCapabilities();
    }

    protected virtual List<AddressEntry> BuildExtendedCapabilities()
    {
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        AddAccessCapabilities(capabilityBytes);
        AddWriteCapabilities(capabilityBytes);
        AddDeleteCapabilities(capabilityBytes);
        AddCustomCapabilities(capabilityBytes);
        return capabilityBytes;
    }

    protected virtual void AddAccessCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(66),
                (DriverFeature)ConstantTable.Get(25),
                (DriverFeature)ConstantTable.Get(68),
                (DriverFeature)ConstantTable.Get(21)
            }
        });
    }

    /// <summary>
    /// WriteCapabilities and its subclasses override this to add the entry keyed by
    /// ConstantTable.Get(7), which lands after the access entry.
    /// </summary>
    protected virtual void AddWriteCapabilities(List<AddressEntry> capabilityBytes)
    {
    }

    protected virtual void AddDeleteCapabilities(List<AddressEntry> capabilityBytes)
    {
    }

    protected virtual void AddCustomCapabilities(List<AddressEntry> capabilityBytes)
    {
    }
}
