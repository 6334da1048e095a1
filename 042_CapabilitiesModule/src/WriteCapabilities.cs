/*
 * Fills the write hook of the extended build, so GetItems yields the eight-feature access entry
 * followed by this entry keyed by ConstantTable.Get(7) with two features.
 */
using System.Collections.Generic;

internal class WriteCapabilities : AccessCapabilities
{
    protected override void AddWriteCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(92),
                (DriverFeature)ConstantTable.Get(94)
            }
        });
    }
}
