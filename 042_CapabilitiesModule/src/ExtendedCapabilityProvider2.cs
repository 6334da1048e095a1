using System.Collections.Generic;

/// <summary>
/// Derives from ThreeCapabilityProvider but replaces its entry entirely rather than adding to it.
/// The result is a single entry with the same three features plus one more.
/// </summary>
internal class ExtendedCapabilityProvider2 : ThreeCapabilityProvider
{
    /// <summary>
    /// The base method is not called here, so the base list would not be added alongside this one.
    /// </summary>
    protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(114),
                (DriverFeature)ConstantTable.aaw(117),
                (DriverFeature)ConstantTable.aaw(115),
                (DriverFeature)ConstantTable.aaw(119)
            }
        });
    }
}
