/*
 * Supplies the access entry for the extended capability build by overriding the first hook that
 * BuildExtendedCapabilities runs, while the write, delete and custom hooks stay as inherited.
 */
using System.Collections.Generic;

internal class AccessCapabilities : ExtendedCapabilityProvider3
{
    protected override void AddAccessCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Replaces the inherited access entry instead of adding to it: the first four features
        // repeat the base list and four more follow, so each feature appears once.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(66),
                (DriverFeature)ConstantTable.Get(25),
                (DriverFeature)ConstantTable.Get(68),
                (DriverFeature)ConstantTable.Get(21),
                (DriverFeature)ConstantTable.Get(73),
                (DriverFeature)ConstantTable.Get(74),
                (DriverFeature)ConstantTable.Get(75),
                (DriverFeature)ConstantTable.Get(18)
            }
        });
    }
}
