/*
 * Base for readers that fetch a memory bank version from a node; subclasses supply Address,
 * Version and ReadVersion, and call OnVersionRead to notify VersionRead subscribers.
 */
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Threading;

internal abstract class VersionReader
{
	internal event EventHandler<EventArgs> VersionRead;

	protected void OnVersionRead()
	{
		EventHandler<EventArgs> eventHandler = this.VersionRead;
		if (eventHandler != null)
		{
			eventHandler(this, new EventArgs());
		}
	}

	internal abstract ushort Address { get; }
	internal abstract MemoryBankVersion Version { get; }
	internal abstract void ReadVersion(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken);
}
