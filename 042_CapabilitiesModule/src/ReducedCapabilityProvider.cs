using System.Collections.Generic;

/// <summary>
/// Replaces the empty behaviour it inherits with one entry. The same feature value appears four
/// times, so this list holds duplicates.
/// </summary>
internal class ReducedCapabilityProvider : NullCapabilityProvider
{
    protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(2),
                (DriverFeature)ConstantTable.aaw(2),
                (DriverFeature)ConstantTable.aaw(2),
                (DriverFeature)ConstantTable.aaw(2),
                (DriverFeature)ConstantTable.aaw(116)
            }
        });
    }
}
