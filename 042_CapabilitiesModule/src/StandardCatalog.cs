/*
 * The first subclass of CapabilityCatalog. It swaps in new secondary and compact feature lists,
 * and keeps the primary and auxiliary lists and all four property entries. MinimalCatalog derives
 * from this class and replaces only the compact list again.
 */
using System.Collections.Generic;

internal class StandardCatalog : CapabilityCatalog
{
    /// <summary>
    /// The second feature becomes Get(52). The fourth stays Get(2), which ExtendedCatalog later
    /// changes.
    /// </summary>
    protected override void AddSecondaryCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(80), (DriverFeature)ConstantTable.Get(52),
                (DriverFeature)ConstantTable.Get(11), (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(46), (DriverFeature)ConstantTable.Get(48),
                (DriverFeature)ConstantTable.Get(45), (DriverFeature)ConstantTable.Get(51)
            }
        });
    }

    /// <summary>
    /// Extends the base three features with Get(47), Get(38) and Get(36), giving six.
    /// </summary>
    protected override void AddCompactCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(4))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(118), (DriverFeature)ConstantTable.Get(29),
                (DriverFeature)ConstantTable.Get(28), (DriverFeature)ConstantTable.Get(47),
                (DriverFeature)ConstantTable.Get(38), (DriverFeature)ConstantTable.Get(36)
            }
        });
    }
}
