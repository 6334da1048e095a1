using DeviceLayerInterface;
using NetworkLayout;
using System;
using Utility;

namespace SecurityInterface
{
	public interface IOrpStrategy
	{
		event EventHandler<OemProtectionEventArgs> PasswordSet;

		bool UserNeedToPresentPassword(ApplicationProfile profile);

		void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node);

		void SetPassword(AccessLevel accessLevel, NetworkNode node);
	}
}
