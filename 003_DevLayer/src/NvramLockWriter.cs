/*
 * Stores a node's settings to non-volatile memory through three writes to one data container:
 * unlock the lock byte, set the store command at the activation address, then relock. Only the
 * final write registers a callback, and that callback reports completion through the base class
 * event.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Threading;
using DevLayer;

class NvramLockWriter : StoreHandlerBase
{
	private const ushort COMMAND_STORE_TO_NVRAM = 0x5600;

	private const byte LOCK_ADDR = 0x02;
	private const byte UNLOCK_BYTE = 0x55;
	private const byte LOCK_BYTE = 0xFF;

	private const byte ACTIVATION_STATUCS_ADDR = 0x04;
	private const byte STORE_TO_EEPROM_COMMAND = 0x01;

	internal override void Commence(NetworkNode node)
	{
		WriteStoreCommand(node);
	}

	private void WriteStoreCommand(NetworkNode node)
	{
		var commManager = CommunicationManager.Instance;

		commManager.DataContainerWrite(node, COMMAND_STORE_TO_NVRAM, LOCK_ADDR, new byte[] { UNLOCK_BYTE });
		commManager.DataContainerWrite(node, COMMAND_STORE_TO_NVRAM, ACTIVATION_STATUCS_ADDR, new byte[] { STORE_TO_EEPROM_COMMAND });
		// The completion callback is attached only to this last write, which sets the lock byte.
		commManager.DataContainerWrite(node, COMMAND_STORE_TO_NVRAM, LOCK_ADDR, new byte[] { LOCK_BYTE }, CommandFinished);

	}

	private void CommandFinished(CommunicationMessage message)
	{
		if (message == null) return;
		// Replies with no message, or whose first data byte is not the lock value, are ignored and
		// raise nothing.
		if (message.Data[0] != LOCK_BYTE) return;

		// The calling thread is blocked for 500 ms before completion is reported.
		Thread.Sleep(500);
		RaiseEepromStored();
	}
}
