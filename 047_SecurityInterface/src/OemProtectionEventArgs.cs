/*
 * Carries an OemProtectionStatus and a message from a strategy to its event handlers, both fixed
 * once by the constructor.
 */
using System;

namespace SecurityInterface
{
	public class OemProtectionEventArgs : EventArgs
	{
		public OemProtectionStatus Status { get; private set; }

		public string Message { get; private set; }

		public OemProtectionEventArgs(OemProtectionStatus status, string message)
		{
			Status = status;
			Message = message;
		}
	}
}
