using System.Collections.Generic;

/// <summary>
/// Replaces the base entry rather than adding to it. The base feature is restated first, then one
/// more feature follows.
/// </summary>
internal class OverrideCapabilityProvider : VirtualCapabilityProvider
{
    protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
        capabilityBytes.Add(new AddressEntry(ConstantTable.aaw(10))
        {
            Capabilities = new List<DriverFeature>
            {
                (DriverFeature)ConstantTable.aaw(106),
                (DriverFeature)ConstantTable.aaw(111)
            }
        });
    }
}
