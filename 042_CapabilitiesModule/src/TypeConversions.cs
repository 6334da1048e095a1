/*
 * Extension methods that map DeviceType and ProtocolType values to LightSourceKinds and
 * CommunicationInterfaces flags, which FindBanks compares with bank keys.
 */
using NetworkLayout;

internal static class TypeConversions
{
	internal static LightSourceKinds ToDeviceKind(this DeviceType type)
	{
		// The value is offset by ConstantTable.aaw(5) before matching, and unlisted offsets fall
		// back to ConstantTable.aaw(48), the same value the keys use by default.
		switch ((int)type - ConstantTable.aaw(5))
		{
			case 0:
				return (LightSourceKinds)ConstantTable.aaw(10);
			case 1:
				return (LightSourceKinds)ConstantTable.aaw(0);
			case 2:
				return (LightSourceKinds)ConstantTable.aaw(5);
			case 3:
			case 9:
			case 10:
				return (LightSourceKinds)ConstantTable.aaw(6);
			default:
				return (LightSourceKinds)ConstantTable.aaw(48);
		}
	}

	internal static CommunicationInterfaces ToProtocolKind(this ProtocolType type)
	{
		switch ((int)type - ConstantTable.aaw(5))
		{
			case 0:
				return (CommunicationInterfaces)ConstantTable.aaw(5);
			case 2:
			case 5:
				return (CommunicationInterfaces)ConstantTable.aaw(10);
			case 3:
				return (CommunicationInterfaces)ConstantTable.aaw(0);
			case 6:
				return (CommunicationInterfaces)ConstantTable.aaw(6);
			default:
				return (CommunicationInterfaces)ConstantTable.aaw(48);
		}
	}
}
