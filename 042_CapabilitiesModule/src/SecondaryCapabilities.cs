/*
 * Adds a capability entry keyed by ConstantTable.Get(80) with eight features through the
 * AddSecureCapability hook, on top of what ExtendedProperties inherits: its seven-mapping property
 * entry and the eight-feature entry from BaseCapabilities.
 */
using System.Collections.Generic;

internal class SecondaryCapabilities : ExtendedProperties
{
    protected override void AddSecureCapability(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(80))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(58),
                (DriverFeature)ConstantTable.Get(61),
                (DriverFeature)ConstantTable.Get(65),
                (DriverFeature)ConstantTable.Get(67),
                (DriverFeature)ConstantTable.Get(2),
                (DriverFeature)ConstantTable.Get(62),
                (DriverFeature)ConstantTable.Get(60),
                (DriverFeature)ConstantTable.Get(27)
            }
        });
    }
}
