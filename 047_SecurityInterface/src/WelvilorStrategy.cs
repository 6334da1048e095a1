/*
 * Base for password-verification strategies that work through a communication manager. Derived
 * classes report each outcome by calling InvokePasswordVerified, which raises PasswordVerified
 * with that status and message.
 */
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using Utility;

namespace SecurityInterface
{
	public abstract class WelvilorStrategy
	{
		public event EventHandler<OemProtectionEventArgs> PasswordVerified;

		public abstract void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node);

		public abstract void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node);

		public abstract void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer);

		protected void InvokePasswordVerified(OemProtectionStatus result, string message)
		{
			// The local copy keeps the null check and the invocation on one delegate, even if
			// handlers are detached meanwhile. With no subscribers the outcome is silently
			// discarded.
			EventHandler<OemProtectionEventArgs> passwordVerified = this.PasswordVerified;
			if (passwordVerified != null)
			{
				passwordVerified(this, new OemProtectionEventArgs(result, message));
			}
		}
	}
}
