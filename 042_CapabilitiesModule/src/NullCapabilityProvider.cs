using System.Collections.Generic;

/// <summary>
/// Adds nothing; the result stays an empty list.
/// </summary>
internal class NullCapabilityProvider : NullBaseCapabilityProvider
{
    protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
    }
}
