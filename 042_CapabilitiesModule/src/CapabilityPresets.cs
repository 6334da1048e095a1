/*
 * Builds the catalogue of capability memory bank keys. Each property creates a new CapabilityKey
 * whose address is MemoryAddress.Compose of a bank and a sub-bank value. An object initializer
 * then overrides Protocol, DeviceType or both, and any flag set left alone keeps the constructor's
 * ConstantTable.aaw(48) value. GetPresetsForMode gathers the keys into a fresh list for a given
 * mode, and MemoryBankIndex later keeps only the banks whose key flags match a node.
 */
using System.Collections.Generic;
using CapabilitiesModule;

internal static class CapabilityPresets
{
	/// <summary>
	/// This is a getter, not a cached field, so every read returns a distinct object; CapabilityKey
	/// keeps default reference equality, so two reads never compare equal as dictionary keys.
	/// </summary>
	internal static CapabilityKey Bank19Sub5
	{
		get
		{
			// Protocol gets the same ConstantTable.aaw(48) expression the constructor already
			// uses, and DeviceType keeps its default.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(5))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank19Sub57
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(57))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(4) };
		}
	}

	internal static CapabilityKey Bank19Sub65
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(65))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank19Sub20
	{
		get
		{
			// Like Bank138Sub5, this key narrows both Protocol and DeviceType, so a node must
			// overlap each flag set to pass MatchesProtocol and MatchesDeviceTypes.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(20))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(4), DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank19Sub85
	{
		get
		{
			// This key is in neither list from GetPresetsForMode; FindBanks uses it as the key of
			// the CapabilityLookup entry it builds.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(19), ConstantTable.aaw(85))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(4) };
		}
	}

	internal static CapabilityKey Bank137Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(137), ConstantTable.aaw(5))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank138Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(138), ConstantTable.aaw(5))) { Protocol = (CommunicationInterfaces)ConstantTable.aaw(4), DeviceType = (LightSourceKinds)ConstantTable.aaw(10) };
		}
	}

	internal static CapabilityKey Bank139Sub5
	{
		get
		{
			// From this key on, only DeviceType is set, so Protocol keeps the constructor default.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(139), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(44) };
		}
	}

	internal static CapabilityKey Bank139Sub57
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(139), ConstantTable.aaw(57))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(5) };
		}
	}

	internal static CapabilityKey Bank89Sub2
	{
		get
		{
			// The sub-bank is the literal 0, so Compose returns just the shifted bank; the Bank42
			// and Bank140 to Bank142 keys have the same form.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(89), 0)) { DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank42Sub2
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(42), 0)) { DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank140Sub2
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(140), 0)) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank141Sub2
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(141), 0)) { DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank142Sub2
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(142), 0)) { DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank143Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(143), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank143Sub0
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(143), ConstantTable.aaw(0))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank144Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(144), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank145Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(145), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(6) };
		}
	}

	internal static CapabilityKey Bank146Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(146), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank146Sub0
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(146), ConstantTable.aaw(0))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank147Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(147), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank147Sub0
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(147), ConstantTable.aaw(0))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank148Sub5
	{
		get
		{
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(148), ConstantTable.aaw(5))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static CapabilityKey Bank148Sub14
	{
		get
		{
			// ConstantTable.aaw(14) is the same call that MemoryAddress.MaxSubBank returns.
			return new CapabilityKey(MemoryAddress.Compose(ConstantTable.aaw(148), ConstantTable.aaw(14))) { DeviceType = (LightSourceKinds)ConstantTable.aaw(48) };
		}
	}

	internal static List<CapabilityKey> GetPresetsForMode(CapabilitiesMode mode)
	{
		// The mode is cast to int and compared with ConstantTable.aaw(5); on a match the caller
		// gets a one-element list holding only Bank137Sub5.
		if ((int)mode == ConstantTable.aaw(5))
		{
			return new List<CapabilityKey> { Bank137Sub5 };
		}

		// Every other mode gets these 22 keys in this order, and separate calls share no key
		// objects.
		return new List<CapabilityKey>
		{
			Bank19Sub5,
			Bank19Sub57,
			Bank19Sub65,
			Bank19Sub20,
			Bank137Sub5,
			Bank138Sub5,
			Bank139Sub5,
			Bank139Sub57,
			Bank89Sub2,
			Bank42Sub2,
			Bank140Sub2,
			Bank141Sub2,
			Bank143Sub5,
			Bank143Sub0,
			Bank144Sub5,
			Bank145Sub5,
			Bank146Sub5,
			Bank146Sub0,
			Bank147Sub5,
			Bank147Sub0,
			Bank148Sub5,
			Bank148Sub14
		};
	}
}
