/*
 * Base for strategies that decide whether a password must be presented and that set one. Derived
 * classes report each SetPassword outcome by calling InvokePasswordSet.
 */
using DeviceLayerInterface;
using NetworkLayout;
using System;
using Utility;

namespace SecurityInterface
{
	public abstract class OrpStrategy : IOrpStrategy
	{
		public event EventHandler<OemProtectionEventArgs> PasswordSet;

		public abstract bool UserNeedToPresentPassword(ApplicationProfile profile);

		public abstract void SetPassword(byte accessLevelId, byte[] password, ApplicationProfile profile, NetworkNode node);

		public abstract void SetPassword(AccessLevel accessLevel, NetworkNode node);

		protected void InvokePasswordSet(OemProtectionStatus result, string message)
		{
			// Reading the event once means the null check and the call use the same delegate even
			// if handlers change concurrently. With no subscribers the result is dropped.
			EventHandler<OemProtectionEventArgs> passwordSet = this.PasswordSet;
			if (passwordSet != null)
			{
				passwordSet(this, new OemProtectionEventArgs(result, message));
			}
		}
	}
}
