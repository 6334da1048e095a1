/*
 * Adds one capability entry, keyed by ConstantTable.Get(10) with eight features, through the
 * AddCoreCapabilities hook, and inherits its property entries from CoreProperties unchanged.
 */
using System.Collections.Generic;

internal class BaseCapabilities : CoreProperties
{
    protected override void AddCoreCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(17),
                (DriverFeature)ConstantTable.Get(23),
                (DriverFeature)ConstantTable.Get(112),
                (DriverFeature)ConstantTable.Get(113),
                (DriverFeature)ConstantTable.Get(201),
                (DriverFeature)ConstantTable.Get(56),
                (DriverFeature)ConstantTable.Get(57),
                (DriverFeature)ConstantTable.Get(72)
            }
        });
    }
}
