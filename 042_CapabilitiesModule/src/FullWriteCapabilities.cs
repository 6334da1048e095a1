/*
 * Gives the extended build its widest write entry, so GetItems returns the access entry and then
 * this write entry with four features.
 */
using System.Collections.Generic;

internal class FullWriteCapabilities : ExtendedWriteCapabilities
{
    protected override void AddWriteCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Repeats the three features of ExtendedWriteCapabilities and appends one, replacing that
        // entry rather than adding a second.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(92),
                (DriverFeature)ConstantTable.Get(94),
                (DriverFeature)ConstantTable.Get(86),
                (DriverFeature)ConstantTable.Get(87)
            }
        });
    }
}
