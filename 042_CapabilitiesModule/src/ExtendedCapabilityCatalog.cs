/*
 * Fills the capability step with a single eight-feature entry at ConstantTable.Get(10), the same
 * address CurveCapabilityCatalog uses. Get(2) fills every slot except the fifth to seventh, which
 * hold Get(116), Get(122) and Get(124).
 */
using System.Collections.Generic;

internal class ExtendedCapabilityCatalog : ReducedCapabilityProvider
{
	protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
	{
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(116),
				(DriverFeature)ConstantTable.Get(122),
				(DriverFeature)ConstantTable.Get(124),
				(DriverFeature)ConstantTable.Get(2)
			}
		});
	}
}
