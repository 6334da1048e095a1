/*
 * Widens the modify entry of the browse build by overriding the second hook BuildBaseCapabilities
 * runs, so GetItems yields the eight-feature browse entry from ExtendedBrowseCapabilities followed
 * by this entry.
 */
using System.Collections.Generic;

internal class BaseModifyCapabilities : ExtendedBrowseCapabilities
{
    protected override void AddModifyCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Keeps the single feature ExtendedBrowseCapabilities used and adds four, replacing that
        // entry rather than appending a second one.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(19),
                (DriverFeature)ConstantTable.Get(91),
                (DriverFeature)ConstantTable.Get(128),
                (DriverFeature)ConstantTable.Get(129),
                (DriverFeature)ConstantTable.Get(90)
            }
        });
    }
}
