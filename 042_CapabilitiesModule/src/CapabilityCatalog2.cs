/*
 * Supplies a two-entry capability list through IItemProvider: GetItems builds a new list on every
 * call, adding the ConstantTable.Get(31) entry with five driver features and then the
 * ConstantTable.Get(4) entry with six. The helper methods are not virtual, so subclasses cannot
 * change either entry or their order.
 */
using System.Collections.Generic;

internal class CapabilityCatalog2 : IItemProvider
{
	public List<AddressEntry> GetItems()
	{
		return BuildCapabilityList();
	}

	protected List<AddressEntry> BuildCapabilityList()
	{
		List<AddressEntry> capabilityBytes = new List<AddressEntry>();
		AddPrimaryCapability(capabilityBytes);
		AddSecondaryCapability(capabilityBytes);
		return capabilityBytes;
	}

	protected void AddPrimaryCapability(List<AddressEntry> capabilityBytes)
	{
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(31))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(55),
				(DriverFeature)ConstantTable.Get(69),
				(DriverFeature)ConstantTable.Get(33),
				(DriverFeature)ConstantTable.Get(43),
				(DriverFeature)ConstantTable.Get(16)
			}
		});
	}

	protected void AddSecondaryCapability(List<AddressEntry> capabilityBytes)
	{
		// Six items in this order, with Get(2) filling the second to fifth places.
		capabilityBytes.Add(new AddressEntry(ConstantTable.Get(4))
		{
			Capabilities = new List<DriverFeature>
			{
				(DriverFeature)ConstantTable.Get(5),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(2),
				(DriverFeature)ConstantTable.Get(4)
			}
		});
	}
}
