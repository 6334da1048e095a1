/*
 * Swaps CapabilityGroupCatalog's three-feature Get(7) entry for one that appends a fourth feature,
 * Get(135); the base method is not called, so the list still holds a single Get(7) entry.
 */
using System.Collections.Generic;

internal class DimmerCapabilityCatalog : CapabilityGroupCatalog
{
	protected override void AddDimmerCapability(List<AddressEntry> capabilityBytes)
	{
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(134),
				(DriverFeature)ConstantTable.Get(133),
				(DriverFeature)ConstantTable.Get(132),
				(DriverFeature)ConstantTable.Get(135)
			}
		});
	}
}
