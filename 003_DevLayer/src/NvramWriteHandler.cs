/*
 * Asks a node to store its data to EEPROM through a generic command data container. It writes the
 * unlock key, a zero-filled parameter block, the store command, its checksum and finally the lock
 * byte. Only the last write registers a callback, and completion is raised from that callback.
 */
using System.Threading;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

internal class NvramWriteHandler : StoreHandlerBase
{
    private const ushort GENERIC_COMMAND_ENTRY = 51202;
    private const byte LOCK_ADDR = 2;
    private const byte UNLOCK_BYTE = 85;
    private const byte LOCK_BYTE = 255;
    private const byte PARAM_ADDR = 4;
    private const byte COMMAND_ADDR = 12;
    private const byte CHECKSUM_ADDR = 13;
    private const byte STORE_TO_EEPROM_COMMAND = 12;

    internal override void Commence(NetworkNode node)
    {
        WriteStoreCommand(node);
    }

    private void WriteStoreCommand(NetworkNode node)
    {
        var commMgr = CommunicationManager.Instance;

        // set the mailbox unlock key
        commMgr.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, LOCK_ADDR, [UNLOCK_BYTE], null, null);
        // A new byte array is all zeros, so the parameter region is cleared.
        commMgr.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, PARAM_ADDR, new byte[ValueSource.rn(16)], null, null);
        commMgr.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, COMMAND_ADDR, [STORE_TO_EEPROM_COMMAND], null, null);

        var commandArray = new byte[] { STORE_TO_EEPROM_COMMAND };
        // The checksum covers only the single command byte and goes to its own address.
        var checkSumByte = Calculation.CalculateCheckSum(commandArray);
        commMgr.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, CHECKSUM_ADDR, [checkSumByte], null, null);
        // Relocking is written last, and it is the only write whose reply is examined.
        commMgr.DataContainerWrite(node, GENERIC_COMMAND_ENTRY, LOCK_ADDR, [LOCK_BYTE],
        (CommunicationMessage message) => CommandFinished(message), null);
    }

    private void CommandFinished(CommunicationMessage message)
    {
        // A null reply raises no event, so subscribers are never told the store finished.
        if (message is null)
            return;

        // Completion is raised only when the reply's first byte equals the lock byte, and any
        // other value is ignored. The sleep blocks the thread the callback runs on.
        if (message.Data[0] == LOCK_BYTE)
        {
            Thread.Sleep(ValueSource.rn(13));
            RaiseEepromStored();
        }
    }
}
