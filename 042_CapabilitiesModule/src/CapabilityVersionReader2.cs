/*
 * A VersionReader that reports address 0 and version 0.0 and raises VersionRead at once, without
 * using the node or the communication manager.
 */
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Threading;

internal class CapabilityVersionReader2 : VersionReader
{
	internal override ushort Address => 0;
	internal override MemoryBankVersion Version => new MemoryBankVersion(0, 0);

	internal override void ReadVersion(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
	{
		base.OnVersionRead();
	}
}
