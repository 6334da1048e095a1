/*
 * Changes a node's short address by sending two unicast commands and waiting for both replies.
 * AssignShortAddress stores the node and the new address, records both command codes in a pending
 * list and sends the writes. ChangeAddress handles each reply by removing its code from that list.
 * Once the list is empty, it writes the new address into the node's address object and raises
 * ShortAddressSetNotifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class DeviceAddressAssigner
{
    private readonly CommLayer.ICommunicationManager _commManager;
    private readonly List<int> _messageQueue;
    private byte _newShortAddress;
    private NetworkLayout.NetworkNode _node;

    internal DeviceAddressAssigner(CommLayer.ICommunicationManager commManager)
    {
        _commManager = commManager;
        _messageQueue = new List<int>();
    }

    internal void AssignShortAddress(NetworkLayout.NetworkNode node, byte newShortAddress)
    {
        _node = node;
        _newShortAddress = newShortAddress;
        // The address is shifted left and its low bit is set, so 5 becomes 11 (0x0B); the byte
        // cast wraps large values, so 200 gives 401, which becomes 145.
        byte address = (byte)((newShortAddress << 1) + 1);
        // The pending list is reset and refilled before sending, so the replies always find
        // entries to remove.
        _messageQueue.Clear();
        _messageQueue.Add(CommLayer.UnicastComm.DTR);
        _messageQueue.Add(CommLayer.UnicastComm.ADD_DEVICE_TO_NEW_SHORT_ADDRESS);
        _commManager.CmdWrite(node, new int[] { CommLayer.UnicastComm.DTR }, new byte[] { address }, ChangeAddress);
        _commManager.CmdWrite(node, new int[] { CommLayer.UnicastComm.ADD_DEVICE_TO_NEW_SHORT_ADDRESS }, new byte[] { 0 }, ChangeAddress);
    }

    private void ChangeAddress(CommLayerInterface.CommunicationMessage message)
    {
        // Replies are matched by their first command code; an unknown or repeated code leaves the
        // list unchanged.
        bool messageRemoved = _messageQueue.Remove(message.Cmd[0]);
        // The update runs only after both codes are removed, in whichever order the replies
        // arrive.
        if (!_messageQueue.Any())
        {
            ((NetworkLayout.DaliAddress)_node.Address).Address = _newShortAddress;
            OnAddressSet(_node);
        }
    }

    internal event EventHandler<DeviceLayerInterface.AddressSetEventArgs> ShortAddressSetNotifier;

    private void OnAddressSet(NetworkLayout.NetworkNode node)
    {
        // Copying the delegate to a local means the null check and the call use the same
        // subscriber list.
        var handler = ShortAddressSetNotifier;
        if (handler == null) return;
        handler(this, new DeviceLayerInterface.AddressSetEventArgs { NetworkNode = node});
    }
}
