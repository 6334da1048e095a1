/*
 * Capability catalogs that fill a fresh list with address entries, each pairing a ConstantTable
 * address with an ordered list of driver features. CapabilityGroupCatalog runs the virtual
 * AddCapabilities first, which CurveCapabilityCatalog fills with an eight-feature entry, then the
 * virtual AddDimmerCapability. The list therefore holds two entries in that order unless a
 * subclass changes either step.
 */
using System.Collections.Generic;

internal class CapabilityGroupCatalog : CurveCapabilityCatalog
{
	protected override List<AddressEntry> BuildCapabilities()
	{
		// Each call starts from a new list, so repeated builds do not accumulate entries.
		List<AddressEntry> capabilityBytes = new List<AddressEntry>();
		AddCapabilities(capabilityBytes);
		AddDimmerCapability(capabilityBytes);
		return capabilityBytes;
	}

	protected virtual void AddDimmerCapability(List<AddressEntry> capabilityBytes)
	{
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(7))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(134),
				(DriverFeature)ConstantTable.Get(133),
				(DriverFeature)ConstantTable.Get(132)
			}
		});
	}
}

internal class CurveCapabilityCatalog : TripleCapabilityProvider
{
	protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
	{
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(10))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(99),
				(DriverFeature)ConstantTable.Get(102),
				(DriverFeature)ConstantTable.Get(108),
				(DriverFeature)ConstantTable.Get(109),
				(DriverFeature)ConstantTable.Get(104),
				(DriverFeature)ConstantTable.Get(100),
				(DriverFeature)ConstantTable.Get(130),
				(DriverFeature)ConstantTable.Get(131)
			}
		});
	}
}
