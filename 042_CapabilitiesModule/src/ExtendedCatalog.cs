/*
 * The third subclass below CapabilityCatalog, with ReducedCatalog built on top of it. It replaces
 * all four feature lists and the secondary property map, and inherits the other three property
 * entries from CapabilityCatalog. Its compact list grows from MinimalCatalog's seven features to
 * eight. Its secondary and auxiliary lists replace Get(2) slots with new values. ReducedCatalog
 * keeps this class's compact list and secondary property map unchanged.
 */
using System.Collections.Generic;

internal class ExtendedCatalog : MinimalCatalog
{
    /// <summary>
    /// Same values in the same order as CapabilityCatalog's primary list, so the primary entry
    /// reads the same here as in that catalog.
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

    /// <summary>
    /// This is StandardCatalog's list with the fourth feature changed from Get(2) to Get(49). The
    /// second feature stays Get(52).
    /// </summary>
    protected override void AddSecondaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(80), (DriverFeature)ConstantTable.Get(52),
                (DriverFeature)ConstantTable.Get(11), (DriverFeature)ConstantTable.Get(49),
                (DriverFeature)ConstantTable.Get(46), (DriverFeature)ConstantTable.Get(48),
                (DriverFeature)ConstantTable.Get(45), (DriverFeature)ConstantTable.Get(51)
            }
        });
    }

    /// <summary>
    /// The sixth feature is Get(41) where CapabilityCatalog has Get(2); the other seven match that
    /// list.
    /// </summary>
    protected override void AddAuxiliaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(31))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(53), (DriverFeature)ConstantTable.Get(35),
                (DriverFeature)ConstantTable.Get(37), (DriverFeature)ConstantTable.Get(30),
                (DriverFeature)ConstantTable.Get(70), (DriverFeature)ConstantTable.Get(41),
                (DriverFeature)ConstantTable.Get(50), (DriverFeature)ConstantTable.Get(32)
            }
        });
    }

    /// <summary>
    /// MinimalCatalog's seven features with Get(40) appended, for eight in all. ReducedCatalog
    /// inherits this list as it is.
    /// </summary>
    protected override void AddCompactCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(4))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(118), (DriverFeature)ConstantTable.Get(29),
                (DriverFeature)ConstantTable.Get(28), (DriverFeature)ConstantTable.Get(47),
                (DriverFeature)ConstantTable.Get(38), (DriverFeature)ConstantTable.Get(36),
                (DriverFeature)ConstantTable.Get(34), (DriverFeature)ConstantTable.Get(40)
            }
        });
    }

    /// <summary>
    /// Inserts a mapping from Get(14) to Get(80) as the second of six. The other five mappings
    /// match CapabilityCatalog's secondary entry, in the same order.
    /// </summary>
    protected override void AddSecondaryCapability(List<BankEntry> propertyData)
    {
        IndexedBankEntry entry = new IndexedBankEntry(ConstantTable.Get(7));
        entry.IndexMap.Add(ConstantTable.Get(2), (ConfigurationParameter)ConstantTable.Get(10));
        entry.IndexMap.Add(ConstantTable.Get(14), (ConfigurationParameter)ConstantTable.Get(80));
        entry.IndexMap.Add(ConstantTable.Get(10), (ConfigurationParameter)ConstantTable.Get(7));
        entry.IndexMap.Add(ConstantTable.Get(7), (ConfigurationParameter)ConstantTable.Get(31));
        entry.IndexMap.Add(ConstantTable.Get(31), (ConfigurationParameter)ConstantTable.Get(4));
        entry.IndexMap.Add(ConstantTable.Get(4), (ConfigurationParameter)ConstantTable.Get(6));
        propertyData.Add(entry);
    }
}
