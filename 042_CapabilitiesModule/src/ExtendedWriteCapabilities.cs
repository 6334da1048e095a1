/*
 * Widens the write entry of the extended build to three features; it follows the eight-feature
 * access entry inherited from AccessCapabilities.
 */
using System.Collections.Generic;

internal class ExtendedWriteCapabilities : WriteCapabilities
{
    protected override void AddWriteCapabilities(List<AddressEntry> capabilityBytes)
    {
        // The first two features match WriteCapabilities; the third is the addition.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(92),
                (DriverFeature)ConstantTable.Get(94),
                (DriverFeature)ConstantTable.Get(86)
            }
        });
    }
}
