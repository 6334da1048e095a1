/*
 * Overrides both hooks of the browse build, so GetItems yields a browse entry keyed by
 * ConstantTable.Get(10) followed by a modify entry keyed by ConstantTable.Get(7).
 */
using System.Collections.Generic;

internal class ExtendedBrowseCapabilities : BrowseCapabilityProvider
{
    protected override void AddBrowseCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Replaces the base browse list rather than calling it: the first five features copy
        // BrowseCapabilityProvider's list and three more follow, so a change to the base list must
        // be repeated here.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(77),
                (DriverFeature)ConstantTable.Get(78),
                (DriverFeature)ConstantTable.Get(79),
                (DriverFeature)ConstantTable.Get(121),
                (DriverFeature)ConstantTable.Get(123),
                (DriverFeature)ConstantTable.Get(125),
                (DriverFeature)ConstantTable.Get(81),
                (DriverFeature)ConstantTable.Get(127)
            }
        });
    }

    protected override void AddModifyCapabilities(List<AddressEntry> capabilityBytes)
    {
        // Holds one feature; BaseModifyCapabilities replaces this entry with a five-feature
        // version that starts with the same feature.
        capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.Get(19)
            }
        });
    }
}
