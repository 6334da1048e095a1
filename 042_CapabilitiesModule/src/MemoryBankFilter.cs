/*
 * Turns a set of capability keys and memory bank versions into lists of bank entries, then hands
 * out the subset that fits a given network node. The constructor parses each key's entries once
 * through MemoryBankReader and caches them. FilterBanks keeps only the keys that match the node's
 * device types and protocol. When a parameter list is given, it also narrows each bank to copies
 * of the entries holding those parameters.
 */
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

/// <summary>
/// Class to group all <seealso cref="CapabilityKey"/>s for a <seealso cref="ConfigurationParameter"/>
/// </summary>
internal class MemoryBankFilter
{
    //We use the <seealso cref="CapabilityKey"/> as the key, instead of just the version, to permit searching by protocol and device type
    private readonly Dictionary<CapabilityKey, List<BankEntry>> _memoryBanksWithProperties = new Dictionary<CapabilityKey, List<BankEntry>>();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="propertyMemoryBankVersions">Version of the memory bank to retrieve</param>
    internal MemoryBankFilter(Dictionary<CapabilityKey, int> propertyMemoryBankVersions)
    {
        foreach (var kvp in propertyMemoryBankVersions)
        {
            var properties = MemoryBankReader.ParseEntries(kvp.Key, kvp.Value);
            // Keys whose entries could not be parsed are left out, so they can never be returned
            // by FilterBanks.
            if (properties != null)
            {
                _memoryBanksWithProperties.Add(kvp.Key, properties);
            }
        }
    }

    /// <summary>
    /// Constructs a <seealso cref="FilteredBankMap"/> given the specified network node
    /// </summary>
    /// <param name="node">Node</param>
    /// <param name="propertiesToFilter">Specific properties to return in <seealso cref="FilteredBankMap"/></param>
    /// <returns><seealso cref="FilteredBankMap"/></returns>
    internal FilteredBankMap FilterBanks(NetworkNode node, List<ConfigurationParameter> propertiesToFilter = null)
    {
        var device   = node as DeviceNode;
        var protocol = TypeConversions.ToProtocolKind(node.Type);
        // Nodes that are not DeviceNode instances are matched as LightSourceKinds.All.
        var deviceTypes = new List<LightSourceKinds>{LightSourceKinds.All};
        if (device != null)
        {
            // For a device node, its own converted types replace All rather than being added to
            // it.
            deviceTypes.Clear();
            foreach (var type in device.DeviceType)
            {
                deviceTypes.Add(TypeConversions.ToDeviceKind(type));
            }
        }

        var busProperties = new FilteredBankMap();
        // ToDictionary makes a new dictionary, but its values are the same cached lists, not
        // copies.
        var memoryBanksWithPropertiesFietered = _memoryBanksWithProperties.Where(x => x.Key.MatchesDeviceTypes(deviceTypes) && x.Key.MatchesProtocol(protocol))
            .ToDictionary(x => x.Key, x => x.Value);

        if (propertiesToFilter == null)
        {
            // With no parameter list, callers receive the cached lists themselves, so changing
            // them changes this filter's stored banks.
            busProperties.Banks = memoryBanksWithPropertiesFietered;
        }
        else
        {
            var filteredProperties = new Dictionary<CapabilityKey, List<BankEntry>>();
            foreach (var memoryBank in memoryBanksWithPropertiesFietered)
            {
                var memoryBankHasProperty = false;
                var availableProperties   = new List<BankEntry>();
                foreach (var property in memoryBank.Value)
                {
                    if (property is IndexedBankEntry entryByIndex)
                    {
                        var entryHasProperty = false;
                        // A fresh entry at the same address is built so the cached entry's
                        // IndexMap is not altered. For example, indices 0->A and 1->B filtered by
                        // [B] give a new entry holding only 1->B.
                        var filteredPropertiesProperties = new IndexedBankEntry(entryByIndex.Address);
                        foreach (var indexToProperty in entryByIndex.IndexMap)
                        {
                            if (propertiesToFilter.Contains(indexToProperty.Value))
                            {
                                filteredPropertiesProperties.IndexMap.Add(
                                    indexToProperty.Key, indexToProperty.Value);
                                memoryBankHasProperty = true;
                                entryHasProperty = true;
                            }
                        }

                        if (entryHasProperty)
                        {
                            availableProperties.Add(filteredPropertiesProperties);
                        }

                        // Indexed entries are fully handled here, so the PropertyEntry check below
                        // is skipped.
                        continue;
                    }

                    if (property is PropertyEntry entryByProperty)
                    {
                        if (!propertiesToFilter.Contains(entryByProperty.Property))
                        {
                            continue;
                        }

                        // The match is copied so the result shares no entry objects with the
                        // cache.
                        var newProperty = new PropertyEntry(entryByProperty.Property,
                            entryByProperty.Address, entryByProperty.Length);
                        memoryBankHasProperty = true;
                        availableProperties.Add(newProperty);
                    }
                }

                // Banks with no matching entry are dropped, so an empty parameter list yields an
                // empty Banks dictionary.
                if (memoryBankHasProperty)
                {
                    filteredProperties.Add(memoryBank.Key, availableProperties);
                }
            }

            busProperties.Banks = filteredProperties;
        }

        return busProperties;
    }
}
