/*
 * Implements OrpStrategy without any device work. Both SetPassword overloads ignore their
 * arguments and only raise PasswordSet, with status az.kd(0) and an empty message.
 */
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace SecurityInterface
{
	public class NullOrpStrategy : OrpStrategy
	{
		public override bool UserNeedToPresentPassword(ApplicationProfile profile)
		{
			// The profile is ignored, so only az.kd(0) decides the answer.
			return az.kd(0) != 0;
		}

		public override void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node)
		{
			InvokePasswordSet((OemProtectionStatus)az.kd(0), string.Empty);
		}

		public override void SetPassword(AccessLevel accessLevel, NetworkNode node)
		{
			InvokePasswordSet((OemProtectionStatus)az.kd(0), string.Empty);
		}
	}
}
