/*
 * Identifies a capability memory bank by a packed ushort address plus protocol and device-type
 * flag sets, and tests whether a node's flags overlap them.
 */
using System.Collections.Generic;

internal class CapabilityKey
{
	
	internal CapabilityKey(ushort id)
	{
		Address = id;
		// Both flag sets start at ConstantTable.aaw(48) unless an initializer overrides them.
		Protocol = (CommunicationInterfaces)ConstantTable.aaw(48);
		DeviceType = (LightSourceKinds)ConstantTable.aaw(48);
	}

	internal ushort Address { get; private set; }

	internal CommunicationInterfaces Protocol { get; set; }
	internal LightSourceKinds DeviceType { get; set; }

	internal bool MatchesDeviceTypes(List<LightSourceKinds> memoryBankDeviceTypes)
	{
		foreach (var deviceTypeIdentifier in memoryBankDeviceTypes)
		{
			// One shared bit with any listed kind is enough, and an empty list yields false.
			if ((DeviceType & deviceTypeIdentifier) != 0)
			{
				return true;
			}
		}

		return false;
	}

	internal bool MatchesProtocol(CommunicationInterfaces protocol)
	{
		return ((Protocol & protocol) > 0);
	}
}
