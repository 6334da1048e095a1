/*
 * Parses capability memory banks once at construction and answers per-node queries about which
 * banks apply. FindBanks turns the node into a protocol kind and a list of device kinds and keeps
 * the banks whose key overlaps both. It then returns them whole, or, when given a feature filter,
 * returns pruned copies. Only the unfiltered path can also fill CapabilityLookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

internal class MemoryBankIndex
{
	private readonly Dictionary<CapabilityKey, List<AddressEntry>> _memoryBanksWithCapabilityBytes = new();

	internal MemoryBankIndex(Dictionary<CapabilityKey, int> capabilityMemoryBankVersions)
	{
		foreach (var kvp in capabilityMemoryBankVersions)
		{
			var capabilityBytesList = MemoryBankReader.ParseRecords(kvp.Key, kvp.Value);
			if (capabilityBytesList != null)
			{
				// Banks whose parse returns null are left out of the index.
				_memoryBanksWithCapabilityBytes.Add(kvp.Key, capabilityBytesList);
			}
		}
	}

	internal CapabilityRegistry FindBanks(NetworkNode node, List<DriverFeature> capabilitiesToFilter = null)
	{
		// Create a list of device/protocol identifier bytes based on the node type
		var memoryBankIdentifierBytes = (ProtocolIdentifierByte: node.Type.ToProtocolKind(), DeviceTypeIdentifierBytes: new List<LightSourceKinds> { (LightSourceKinds)ConstantTable.aaw(48) });

		// A device node replaces the default kind with one converted kind per DeviceType entry, so
		// a device with no types gets an empty list and matches no bank.
		if (node is NetworkLayout.DeviceNode deviceNode)
		{
			memoryBankIdentifierBytes.DeviceTypeIdentifierBytes.Clear();
			foreach (var deviceType in deviceNode.DeviceType)
			{
				memoryBankIdentifierBytes.DeviceTypeIdentifierBytes.Add(deviceType.ToDeviceKind());
			}
		}

		CapabilityRegistry capabilitiesPerMode = new();

		// The new dictionary shares the stored entry lists, so the unfiltered result refers to the
		// index's own entries.
		var filteredMemoryBanks = _memoryBanksWithCapabilityBytes
			.Where(x => x.Key.MatchesDeviceTypes(memoryBankIdentifierBytes.DeviceTypeIdentifierBytes) && x.Key.MatchesProtocol(memoryBankIdentifierBytes.ProtocolIdentifierByte))
			.ToDictionary(x => x.Key, x=> x.Value);
		
		if (capabilitiesToFilter is null)
		{
			capabilitiesPerMode.CapabilityGroups = filteredMemoryBanks;
		}
		else
		{
			Dictionary<CapabilityKey, List<AddressEntry>> filteredMemoryBanksWithCapabilityBytes = new();
			foreach(var memoryBankWithCapabilityBytes in filteredMemoryBanks)
			{
				List<AddressEntry> filteredCapabilityBytes = new();
				foreach (var capabilityBytes in memoryBankWithCapabilityBytes.Value)
				{
					List<DriverFeature> filteredCapabilities = new();
					bool anyCapabilityMatched = false;
					// Features that are not wanted become DriverFeature.None instead of being
					// dropped, so each kept entry has the same length and order as the original.
					foreach (var capability in capabilityBytes.Capabilities)
					{
						if (capabilitiesToFilter.Contains(capability))
						{
							filteredCapabilities.Add(capability);
							anyCapabilityMatched = true;
						}
						else
						{
							filteredCapabilities.Add(DriverFeature.None);
						}
					}

					// Hvis den kb som aktuelt sjekkes av ikke inneholder noen av capabilitetene som vi ønsker
					// å filtrere ut, så kan vi holde den utenfor resultatet
					if (!anyCapabilityMatched)
						continue;

					// A new AddressEntry keeps the filtering from altering the stored entry.
					var filteredCapabilityByte = new AddressEntry(capabilityBytes.Address)
					{
						Capabilities = filteredCapabilities
					};
					filteredCapabilityBytes.Add(filteredCapabilityByte);
				}

				// Ekskluder memory banks som ikke har noen som helst capabilitybytes pga de ovenfor filtreringene
				if (filteredCapabilityBytes.Count == 0) 
					continue;
				
				filteredMemoryBanksWithCapabilityBytes.Add(memoryBankWithCapabilityBytes.Key, filteredCapabilityBytes);
			}

			capabilitiesPerMode.CapabilityGroups = filteredMemoryBanksWithCapabilityBytes;
			return capabilitiesPerMode;
		}

		// If the protocol lacks the aaw(0) bit, it needs the aaw(5) bit and the device kind needs
		// the aaw(6) bit; each qualifying kind reassigns the same one-entry lookup.
		foreach (var deviceType in memoryBankIdentifierBytes.DeviceTypeIdentifierBytes)
		{
			if (((int)memoryBankIdentifierBytes.ProtocolIdentifierByte & ConstantTable.aaw(0)) == 0)
			{
				if (((int)memoryBankIdentifierBytes.ProtocolIdentifierByte & ConstantTable.aaw(5)) == 0)
					continue;
				if (((int)deviceType & ConstantTable.aaw(6)) == 0)
					continue;
			}
			capabilitiesPerMode.CapabilityLookup = new Dictionary<CapabilityKey, DriverFeature>
			{
				{ CapabilityPresets.Bank19Sub85, (DriverFeature)ConstantTable.aaw(42) }
			};
		}
		// When no device kind qualifies, CapabilityLookup is never assigned.
		return capabilitiesPerMode;
	}
}
