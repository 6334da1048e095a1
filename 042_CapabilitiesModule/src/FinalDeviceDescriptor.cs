using System.Collections.Generic;

/// <summary>
/// Root of the CoreProperties chain. It serves both interfaces: the address entries come from the
/// core and secure groups, the bank entries from the property and extra tables. Every hook adds
/// nothing here, so a variant holds only the groups its chain overrides.
/// </summary>
internal class FinalDeviceDescriptor : IItemProvider, IRecordProvider
{
    public List<AddressEntry> GetItems()
    {
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        AddCoreCapabilities(capabilityBytes);
        AddSecureCapability(capabilityBytes);
        return capabilityBytes;
    }

    public List<BankEntry> GetRecords()
    {
        List<BankEntry> propertyData = new List<BankEntry>();
        AddPropertyEntries(propertyData);
        AddExtraProperties(propertyData);
        return propertyData;
    }

    protected virtual void AddCoreCapabilities(List<AddressEntry> capabilityBytes)
    {
    }

    protected virtual void AddSecureCapability(List<AddressEntry> capabilityBytes)
    {
    }

    protected virtual void AddPropertyEntries(List<BankEntry> propertyData)
    {
    }

    protected virtual void AddExtraProperties(List<BankEntry> propertyData)
    {
    }
}
