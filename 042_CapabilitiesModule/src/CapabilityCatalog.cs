/*
 * Builds two matching data sets for four capability slots, keyed by ConstantTable.Get(10), Get(7),
 * Get(31) and Get(4). The first is a list of AddressEntry items, each carrying a DriverFeature
 * list. The second is a list of IndexedBankEntry items, each mapping values to a
 * ConfigurationParameter. Both Build methods call the four Add overloads in the same primary,
 * secondary, auxiliary, compact order, so entry i in one list has the same key as entry i in the
 * other. The Add methods are virtual, so the catalogs derived from this one change a slot by
 * overriding one Add method and inherit the rest.
 */
using System.Collections.Generic;

internal class CapabilityCatalog : CapabilityBuilder
{
    /// <summary>
    /// The list's type makes overload resolution pick the AddressEntry versions of the Add methods.
    /// Where a subclass overrides one of them, that override runs instead, and the result is always
    /// four entries.
    /// </summary>
    protected override List<AddressEntry> BuildCapabilities()
    {
        List<AddressEntry> capabilityBytes = new List<AddressEntry>();
        AddPrimaryCapability(capabilityBytes);
        AddSecondaryCapability(capabilityBytes);
        AddAuxiliaryCapability(capabilityBytes);
        AddCompactCapability(capabilityBytes);
        return capabilityBytes;
    }

    /// <summary>
    /// The order matches BuildCapabilities, so the two lists stay aligned by position and key.
    /// </summary>
    protected override List<BankEntry> BuildPropertyData()
    {
        List<BankEntry> propertyData = new List<BankEntry>();
        AddPrimaryCapability(propertyData);
        AddSecondaryCapability(propertyData);
        AddAuxiliaryCapability(propertyData);
        AddCompactCapability(propertyData);
        return propertyData;
    }

    /// <summary>
    /// The features are stored in the order written, with Get(2) listed twice. A subclass that
    /// overrides this method supplies a whole new list rather than editing this one.
    /// </summary>
    protected override void AddPrimaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(0), (DriverFeature)ConstantTable.Get(14),
                (DriverFeature)ConstantTable.Get(10), (DriverFeature)ConstantTable.Get(7),
                (DriverFeature)ConstantTable.Get(31), (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(2), (DriverFeature)ConstantTable.Get(44)
            }
        });
    }

    protected override void AddSecondaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(80), (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(11), (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(46), (DriverFeature)ConstantTable.Get(48),
                (DriverFeature)ConstantTable.Get(45), (DriverFeature)ConstantTable.Get(51)
            }
        });
    }

    protected override void AddAuxiliaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(31))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(53), (DriverFeature)ConstantTable.Get(35),
                (DriverFeature)ConstantTable.Get(37), (DriverFeature)ConstantTable.Get(30),
                (DriverFeature)ConstantTable.Get(70), (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(50), (DriverFeature)ConstantTable.Get(32)
            }
        });
    }

    /// <summary>
    /// Only three features are added here. StandardCatalog, MinimalCatalog and ExtendedCatalog each
    /// override this with a list that starts with these three and grows to six, seven and eight
    /// features.
    /// </summary>
    protected override void AddCompactCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(4))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(118), (DriverFeature)ConstantTable.Get(29),
                (DriverFeature)ConstantTable.Get(28)
            }
        });
    }

    /// <summary>
    /// No other catalog overrides the primary, auxiliary or compact property entries, so every
    /// catalog shares these three. This one holds a single mapping from Get(14).
    /// </summary>
    protected override void AddPrimaryCapability(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(10));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(14));
        propertyData.Add(entry);
    }

    protected override void AddSecondaryCapability(List<BankEntry> propertyData)
    {
        // Five mappings, whose keys reuse the four slot-key indices plus Get(2). ExtendedCatalog's
        // override inserts a Get(14) mapping after the first one.
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(7));
        entry.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(10));
        entry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(7));
        entry.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(31));
        entry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(4));
        entry.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(6));
        propertyData.Add(entry);
    }

    protected override void AddAuxiliaryCapability(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(31));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(5));
        entry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(0));
        propertyData.Add(entry);
    }

    protected virtual void AddCompactCapability(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(4));
        entry.IndexMap.Add(ConstantTable.Get(0), (ConfigurationParameter)ConstantTable.Get(44));
        propertyData.Add(entry);
    }
}
