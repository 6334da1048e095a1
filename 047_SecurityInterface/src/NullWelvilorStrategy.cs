/*
 * Implements WelvilorStrategy as a no-op. Both VerifyPassword overloads ignore the password,
 * profile, manager, flag and node, and raise PasswordVerified before returning, with status
 * az.kd(0) and an empty message.
 */
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace SecurityInterface
{
	public class NullWelvilorStrategy : WelvilorStrategy
	{
		public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
		{
			InvokePasswordVerified((OemProtectionStatus)az.kd(0), string.Empty);
		}

		public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
		{
			InvokePasswordVerified((OemProtectionStatus)az.kd(0), string.Empty);
		}

		/// <summary>
		/// Has nothing to close, so it does nothing.
		/// </summary>
		public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
		{
		}
	}
}
