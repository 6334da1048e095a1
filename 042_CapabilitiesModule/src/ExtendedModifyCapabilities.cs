/*
 * Gives the browse build its widest modify entry, keyed by ConstantTable.Get(7) with six features.
 */
using System.Collections.Generic;

internal class ExtendedModifyCapabilities : BaseModifyCapabilities
{
    protected override void AddModifyCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Copies the five features of BaseModifyCapabilities and appends one; the base method is
        // not called, so the entry is added once, not twice.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(19),
                (DriverFeature)ConstantTable.Get(91),
                (DriverFeature)ConstantTable.Get(128),
                (DriverFeature)ConstantTable.Get(129),
                (DriverFeature)ConstantTable.Get(90),
                (DriverFeature)ConstantTable.Get(98)
            }
        });
    }
}
