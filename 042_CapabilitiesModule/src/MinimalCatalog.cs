/*
 * Changes only StandardCatalog's compact feature list, appending Get(34) to make seven features.
 * Every other list and property entry comes from StandardCatalog or CapabilityCatalog.
 */
using System.Collections.Generic;

internal class MinimalCatalog : StandardCatalog
{
    protected override void AddCompactCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(4))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(118), (DriverFeature)ConstantTable.Get(29),
                (DriverFeature)ConstantTable.Get(28), (DriverFeature)ConstantTable.Get(47),
                (DriverFeature)ConstantTable.Get(38), (DriverFeature)ConstantTable.Get(36),
                (DriverFeature)ConstantTable.Get(34)
            }
        });
    }
}
