/*
 * Maps values between the ProtocolType and CommType enums in both directions, switching on the
 * input's integer value minus FeatureFlags.ov(0) and returning a cast FeatureFlags.ov result.
 */
using CommLayerInterface;
using NetworkLayout;

internal static class ProtocolCommMapper
{
	internal static CommType ToCommType(ProtocolType type)
	{
		// Offset 2 has no case here, so it takes the default along with any other unlisted or
		// negative offset.
		switch ((int)type - FeatureFlags.ov(0))
		{
			case 0:
			{
				return (CommType)FeatureFlags.ov(0);
			}
			case 3:
			{
				return (CommType)FeatureFlags.ov(1);
			}
			case 1:
			{
				return (CommType)FeatureFlags.ov(2);
			}
			case 4:
			{
				return (CommType)FeatureFlags.ov(3);
			}
			case 5:
			{
				return (CommType)FeatureFlags.ov(4);
			}
			case 6:
			{
				return (CommType)FeatureFlags.ov(5);
			}
			default:
			{
				return (CommType)FeatureFlags.ov(6);
			}
		}
	}

	internal static ProtocolType ToProtocolType(CommType type)
	{
		// Offset 1 has no case in this direction, so it reaches the default like any unlisted
		// offset.
		switch ((int)type - FeatureFlags.ov(0))
		{
			case 0:
			{
				return (ProtocolType)FeatureFlags.ov(0);
			}
			case 4:
			{
				return (ProtocolType)FeatureFlags.ov(2);
			}
			case 3:
			{
				return (ProtocolType)FeatureFlags.ov(7);
			}
			case 2:
			{
				return (ProtocolType)FeatureFlags.ov(1);
			}
			case 5:
			{
				return (ProtocolType)FeatureFlags.ov(4);
			}
			case 6:
			{
				return (ProtocolType)FeatureFlags.ov(5);
			}
			default:
			{
				return (ProtocolType)FeatureFlags.ov(6);
			}
		}
	}
}
