using System.Collections.Generic;

/// <summary>
/// Adds nothing; the result stays an empty list.
/// </summary>
internal class NullBaseCapabilityProvider : EmptyCapabilityProvider
{
    protected override void AddCapabilities(List<AddressEntry> capabilityBytes)
    {
    }
}
