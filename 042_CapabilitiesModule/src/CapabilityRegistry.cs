using System.Collections.Generic;

/// <summary>
/// Holds the lookup tables for the capabilities per key
/// </summary>
internal class CapabilityRegistry
{
    /// <summary>
    /// Maps each key to its group of AddressEntry items. It starts empty and can be replaced
    /// through the setter.
    /// </summary>
    internal Dictionary<CapabilityKey, List<AddressEntry>> CapabilityGroups { get; set; } = new Dictionary<CapabilityKey, List<AddressEntry>>();

    /// <summary>
    /// Maps each key to a single DriverFeature. It starts empty and can be replaced through the
    /// setter.
    /// </summary>
    internal Dictionary<CapabilityKey, DriverFeature> CapabilityLookup { get; set; } = new Dictionary<CapabilityKey, DriverFeature>();
}
