internal sealed partial class CommissioningService : CommLayerInterface.ICommissioning, CommLayerInterface.ICommunicationInterface, CommLayerInterface.ICommHandler, System.IDisposable, CommLayerInterface.ISniffer, CommLayerInterface.ICommInitialization, CommLayerInterface.IAddressing, CommLayerInterface.IDaliDiscover, CommLayerInterface.IDaliSettings, CommLayerInterface.IGrouping, CommLayerInterface.INodeProperties, CommLayerInterface.IRevealing {

private bool LoadGroupMembership(NetworkLayout.NetworkNode rootNode) {
    // Change notifications on the root stay suspended while its group list is rebuilt, and
    // ResumeEvents at the end lets them flow again.
    rootNode.SuspendEvents();
    // A fresh set of group nodes keyed by group number is built, so the group a membership bit
    // maps to can be looked up directly by index.
    System.Collections.Generic.Dictionary<int, NetworkLayout.NetworkNode> groups = CreateGroupNodes();
    // The flag is ANDed with every response check below, so once any query fails it stays false,
    // while the loop still goes on to the remaining devices.
    bool success = NumericConstants.td(1) != 0;
    foreach (NetworkLayout.NetworkNode node in rootNode.Nodes) {
        if (node is NetworkLayout.DeviceNode) {
            byte parameter = (byte)NumericConstants.td(2);
            // Each query fills its own byte of this array, and a byte whose reply is not accepted
            // stays zero, which adds no memberships for that half.
            byte[] membership = new byte[NumericConstants.td(3)];
            byte address = ((NetworkLayout.DaliAddress)node.Address).Address;
            // Both queries go to the same short address with the same parameter and differ only in
            // the command code, so each reply covers a different byte of the device's group mask.
            DaliCommunicationModule.CommunicationData response = _comm.CommandSend(address, NumericConstants.td(19), parameter);
            if ((int)response.Result == 0) {
                membership[NumericConstants.td(2)] = response.Data[NumericConstants.td(2)];
            }
            success &= (int)response.Result == NumericConstants.td(2);
            response = _comm.CommandSend(address, NumericConstants.td(20), parameter);
            if ((int)response.Result == 0) {
                membership[NumericConstants.td(1)] = response.Data[NumericConstants.td(2)];
            }
            success &= (int)response.Result == NumericConstants.td(2);
            // BitArray(byte[]) lists bits from the first byte onward, least significant bit first,
            // so bit position plus the starting number gives the group key. The bit count must not
            // run past the keys CreateGroupNodes made, or the indexer throws.
            System.Collections.BitArray bits = new System.Collections.BitArray(membership);
            int groupNumber = NumericConstants.td(2);
            foreach (bool isMember in bits) {
                if (isMember) {
                    groups[groupNumber].AddNode(node);
                }
                groupNumber += NumericConstants.td(1);
            }
        }
        // Cancellation is checked after each node rather than inside the queries, so the current
        // device is always finished before the loop stops.
        if (_cancellationToken.IsCancellationRequested) {
            break;
        }
    }
    // The old groups are replaced even after cancellation, so the tree ends up holding only what
    // was read up to that point.
    rootNode.ClearGroups();
    foreach (NetworkLayout.NetworkNode group in groups.Values) {
        rootNode.AddGroup(group);
    }
    rootNode.ResumeEvents();
    return success;
}

/// <summary>
/// The number range matches the one TryAllocateGroup probes, and every node gets the protocol type
/// that IsDaliDevice tests for. Each name is a looked-up prefix followed by the group number.
/// </summary>
private System.Collections.Generic.Dictionary<int, NetworkLayout.NetworkNode> CreateGroupNodes() {
    System.Collections.Generic.Dictionary<int, NetworkLayout.NetworkNode> groups = new System.Collections.Generic.Dictionary<int, NetworkLayout.NetworkNode>();
    for (int groupNumber = NumericConstants.td(2); groupNumber < NumericConstants.td(15); groupNumber += NumericConstants.td(1)) {
        NetworkLayout.NetworkNode group = new NetworkLayout.NetworkNode((NetworkLayout.ProtocolType)NumericConstants.td(1));
        group.Address = new NetworkLayout.DaliAddress(ToShortGroupAddress(groupNumber));
        group.Name = string.Concat(EmbeddedCodeLoader.LookupString(14884), groupNumber);
        groups.Add(groupNumber, group);
    }
    return groups;
}

/// <summary>
/// Linear scan that skips groups whose address is not a DaliAddress. It returns null when no group
/// carries the short address for groupNumber.
/// </summary>
private NetworkLayout.NetworkNode FindGroup(NetworkLayout.NetworkNode network, int groupNumber) {
    foreach (NetworkLayout.NetworkNode group in network.Groups) {
        NetworkLayout.DaliAddress address = group.Address as NetworkLayout.DaliAddress;
        if (address == null) {
            continue;
        }
        if (address.Address == ToShortGroupAddress(groupNumber)) {
            return group;
        }
    }
    return null;
}

/// <summary>
/// The bus call takes a group number rather than an address byte, so the group address is converted
/// back with ToGroupNumber first. The result uses the same Result code that LoadGroupMembership
/// counts as success.
/// </summary>
private bool AddDeviceToGroup(NetworkLayout.DaliAddress deviceAddress, NetworkLayout.DaliAddress groupAddress) {
    byte device = deviceAddress.Address;
    byte group = groupAddress.Address;
    int groupNumber = ToGroupNumber(group);
    DaliCommunicationModule.CommunicationData response = _comm.AddToGroup(device, groupNumber);
    return (int)response.Result == NumericConstants.td(2);
}

private bool RemoveDeviceFromGroup(NetworkLayout.DaliAddress deviceAddress, NetworkLayout.DaliAddress groupAddress) {
    byte device = deviceAddress.Address;
    byte group = groupAddress.Address;
    int groupNumber = ToGroupNumber(group);
    DaliCommunicationModule.CommunicationData response = _comm.RemoveFromGroup(device, groupNumber);
    return (int)response.Result == NumericConstants.td(2);
}

/// <summary>
/// A missing address and a non-DALI address both throw here, because the as cast yields null in
/// either case.
/// </summary>
private int GetGroupNumber(NetworkLayout.NetworkNode node) {
    NetworkLayout.DaliAddress address = node.Address as NetworkLayout.DaliAddress;
    if (address == null) {
        throw new System.ArgumentNullException();
    }
    return ToGroupNumber(address.Address);
}

/// <summary>
/// Candidates are probed in ascending order and the first whose reply Result equals the td(11) code
/// is returned, so the lowest matching group wins.
/// </summary>
private bool TryAllocateGroup(out int groupNumber) {
    for (int candidate = NumericConstants.td(2); candidate < NumericConstants.td(15); candidate += NumericConstants.td(1)) {
        byte address = ToShortGroupAddress(candidate);
        DaliCommunicationModule.CommunicationData response = _comm.CommandSend(address, NumericConstants.td(18), (byte)NumericConstants.td(2));
        if ((int)response.Result == NumericConstants.td(11)) {
            groupNumber = candidate;
            return NumericConstants.td(1) != 0;
        }
    }
    // The out parameter is assigned on this path too, as the language requires, and the return
    // value separates it from a found group.
    groupNumber = NumericConstants.td(2);
    return NumericConstants.td(2) != 0;
}

private bool IsDeviceNode(NetworkLayout.NetworkNode node) {
    return node is NetworkLayout.DeviceNode;
}

/// <summary>
/// Non-DALI addresses and addresses below the td(14) threshold share one fixed result. At or above
/// the threshold, the result depends on whether the address also exceeds td(21).
/// </summary>
private bool IsValidDeviceAddress(NetworkLayout.NetworkNode node) {
    NetworkLayout.DaliAddress address = node.Address as NetworkLayout.DaliAddress;
    if (address == null) {
        return NumericConstants.td(2) != 0;
    }
    if (address.Address >= NumericConstants.td(14)) {
        return (address.Address > NumericConstants.td(21) ? 1 : 0) == NumericConstants.td(2);
    }
    return NumericConstants.td(2) != 0;
}

/// <summary>
/// Both the protocol type and the address class must match, so a node of the right type whose
/// address is of another class gets the same result as a null node.
/// </summary>
private bool IsDaliDevice(NetworkLayout.NetworkNode node) {
    if (node == null || (int)node.Type != NumericConstants.td(1)) {
        return NumericConstants.td(2) != 0;
    }
    if (node.Address is NetworkLayout.DaliAddress) {
        return NumericConstants.td(1) != 0;
    }
    return NumericConstants.td(2) != 0;
}

private void RaiseGroupingCompleted(bool result) {
    // Copying the field to a local first means a subscriber removed on another thread between the
    // null check and the call cannot cause a null dereference.
    System.EventHandler<Utility.EventArgs.ResultEventArgs> handler = groupingCompleted;
    if (handler == null) {
        return;
    }
    handler.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
}

private void RaiseCommandCompleted(bool result) {
    System.EventHandler<Utility.EventArgs.ResultEventArgs> handler = commandCompleted;
    if (handler == null) {
        return;
    }
    handler.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
}

private void RaiseAddressingCompleted(bool result) {
    System.EventHandler<Utility.EventArgs.ResultEventArgs> handler = addressingCompleted;
    if (handler == null) {
        return;
    }
    handler.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
}

private void RaiseRevealingCompleted(bool result) {
    // Subscribers of groupRemovedHandler are the ones notified here.
    System.EventHandler<Utility.EventArgs.ResultEventArgs> handler = groupRemovedHandler;
    if (handler == null) {
        return;
    }
    handler.Invoke(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
}

    /// <summary>
    /// These accessors add and remove handlers without a lock. If another thread swaps the field
    /// between the read and CompareExchange, the loop retries with the new value, so concurrent
    /// changes never drop a handler. Delegate.Remove leaves the list unchanged when the handler is
    /// absent.
    /// </summary>
    public event System.EventHandler<System.EventArgs> NodePropertiesChanged {
    add {
        System.EventHandler<System.EventArgs> current = nodePropertiesChangedHandler;
        System.EventHandler<System.EventArgs> original;
        do {
            original = current;
            System.EventHandler<System.EventArgs> combined = (System.EventHandler<System.EventArgs>)System.Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref nodePropertiesChangedHandler, combined, original);
        } while ((object)current != (object)original);
    }
    remove {
        System.EventHandler<System.EventArgs> current = nodePropertiesChangedHandler;
        System.EventHandler<System.EventArgs> original;
        do {
            original = current;
            System.EventHandler<System.EventArgs> reduced = (System.EventHandler<System.EventArgs>)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref nodePropertiesChangedHandler, reduced, original);
        } while ((object)current != (object)original);
    }
}
}
