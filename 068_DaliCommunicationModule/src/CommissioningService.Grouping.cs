/*
 * Carries out DALI group operations on the network model: it reads a device's group membership,
 * adds devices to a new or an existing group, removes or moves them between groups, and empties a
 * whole group. Each public operation checks its nodes with IsDaliDevice, IsDeviceNode and
 * IsValidDeviceAddress, and returns early if a check fails. It then sends the bus command and
 * updates the in-memory group node only when the command succeeds. Most operations finish by
 * raising a completion event with the outcome. RemoveGroup hands the per-device removals to a
 * background thread, which reports its result through RaiseRevealingCompleted.
 */
using CommLayerInterface;
using DaliCommunicationModule;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility.EventArgs;

internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    public event EventHandler<ResultEventArgs> GroupRemoved
    {
        add
        {
            // Lock-free subscription: the handler is read, combined with the new value, and
            // swapped in only if the field still holds what was read. If another thread changed it
            // in between, CompareExchange returns the newer delegate and the loop retries with it,
            // so no concurrent add is lost.
            EventHandler<ResultEventArgs> current = groupRemovedHandler;
            EventHandler<ResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref groupRemovedHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            // Same compare-and-swap retry as in add, using Delegate.Remove so that concurrent
            // unsubscriptions do not overwrite each other.
            EventHandler<ResultEventArgs> current = groupRemovedHandler;
            EventHandler<ResultEventArgs> previous;
            do
            {
                previous = current;
                EventHandler<ResultEventArgs> reduced = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref groupRemovedHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    public bool QueryGroupsAllowed(NetworkNode node)
    {
        return IsDaliDevice(node);
    }

    public bool QueryGroups(NetworkNode node)
    {
        if (!this.QueryGroupsAllowed(node))
        {
            return NumericConstants.td(2) != 0;
        }

        // The grouping-completed event carries the same outcome that the caller receives.
        bool loaded = LoadGroupMembership(node);
        RaiseGroupingCompleted(loaded);
        return loaded;
    }

    public bool AddToNewGroup(NetworkNode network, NetworkNode node, GroupType type)
    {
        if (!IsDaliDevice(node))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDaliDevice(network))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDeviceNode(node))
        {
            return NumericConstants.td(2) != 0;
        }

        int groupNumber;
        // The group number is allocated before anything is sent; the matching group node must
        // already exist in the network, or the method returns without sending a command.
        if (!TryAllocateGroup(out groupNumber))
        {
            return NumericConstants.td(2) != 0;
        }

        NetworkNode value = FindGroup(network, groupNumber);
        if (value == null)
        {
            return NumericConstants.td(2) != 0;
        }

        // The local model is changed only after the bus command succeeds, so the group node's
        // Nodes list follows the device's actual membership.
        bool added = AddDeviceToGroup(node.Address as DaliAddress, value.Address as DaliAddress);
        if (added)
        {
            value.AddNode(node);
        }

        // Completion is raised whether or not the add succeeded, and the return value reports the
        // outcome of the add.
        RaiseCommandCompleted(added);
        return added;
    }

    public bool AddToGroup(NetworkNode node, NetworkNode group)
    {
        if (!IsDaliDevice(node))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDaliDevice(group))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDeviceNode(node))
        {
            return NumericConstants.td(2) != 0;
        }

        // The group must have a valid address, because it becomes the target of the add command.
        if (!IsValidDeviceAddress(group))
        {
            return NumericConstants.td(2) != 0;
        }

        bool added = AddDeviceToGroup(node.Address as DaliAddress, group.Address as DaliAddress);
        if (added)
        {
            group.AddNode(node);
        }

        RaiseCommandCompleted(added);
        return added;
    }

    public bool RemoveFromGroup(NetworkNode node, NetworkNode group)
    {
        if (!IsDaliDevice(node))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDeviceNode(node))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDaliDevice(group))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsValidDeviceAddress(group))
        {
            return NumericConstants.td(2) != 0;
        }

        // A node that is not listed in the group is turned away before any bus traffic is sent.
        if (!group.Nodes.Contains(node))
        {
            return NumericConstants.td(2) != 0;
        }

        bool removed = RemoveDeviceFromGroup(node.Address as DaliAddress, group.Address as DaliAddress);
        if (removed)
        {
            group.RemoveNode(node);
        }

        // This path reports through RaiseAddressingCompleted, unlike the add paths, which use
        // RaiseCommandCompleted.
        RaiseAddressingCompleted(removed);
        return removed;
    }

    public bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup)
    {
        if (!IsDaliDevice(node) || !IsDaliDevice(originGroup) || !IsDaliDevice(destinationGroup))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsDeviceNode(node) || !IsValidDeviceAddress(originGroup) || !IsValidDeviceAddress(destinationGroup))
        {
            return NumericConstants.td(2) != 0;
        }

        // Moving a node within one group number is turned away, as is a move where the node is not
        // in the origin group or is already in the destination.
        if (GetGroupNumber(originGroup) == GetGroupNumber(destinationGroup))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!originGroup.Nodes.Contains(node) || destinationGroup.Nodes.Contains(node))
        {
            return NumericConstants.td(2) != 0;
        }

        // The removal runs first. If it fails, the method returns without raising any completion
        // event.
        bool succeeded = RemoveDeviceFromGroup(node.Address as DaliAddress, originGroup.Address as DaliAddress);
        if (!succeeded)
        {
            return NumericConstants.td(2) != 0;
        }

        // The origin group is updated before the add is tried. If the add then fails, the node
        // belongs to neither group, and the completion event reports that failure.
        originGroup.RemoveNode(node);
        succeeded = AddDeviceToGroup(node.Address as DaliAddress, destinationGroup.Address as DaliAddress);
        if (succeeded)
        {
            destinationGroup.AddNode(node);
        }

        RaiseCommandCompleted(succeeded);
        return succeeded;
    }

    public bool RemoveGroup(NetworkNode network, NetworkNode group)
    {
        if (!IsDaliDevice(network) || !IsDaliDevice(group))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!IsValidDeviceAddress(group))
        {
            return NumericConstants.td(2) != 0;
        }

        if (!network.Groups.Contains(group))
        {
            return NumericConstants.td(2) != 0;
        }

        // An empty group is turned away, so the background removal always has at least one member
        // to work on.
        if (!group.Nodes.Any())
        {
            return NumericConstants.td(2) != 0;
        }

        List<DeviceNode> devices = new List<DeviceNode>();
        bool allDevicesValid = NumericConstants.td(1) != 0;
        // Validation stops at the first member that is not a DeviceNode or has no DaliAddress.
        // Members collected before that point are still passed to the removal thread.
        foreach (NetworkNode item in group.Nodes)
        {
            DeviceNode deviceNode = item as DeviceNode;
            if (!IsDeviceNode(deviceNode))
            {
                allDevicesValid = NumericConstants.td(2) != 0;
                break;
            }

            if (deviceNode != null)
            {
                DaliAddress address = deviceNode.Address as DaliAddress;
                if (address == null)
                {
                    allDevicesValid = NumericConstants.td(2) != 0;
                    break;
                }
            }

            devices.Add(deviceNode);
        }

        // The list is complete before the thread starts, so the lambda never sees it change. The
        // return value reflects only the validation above; the removal outcome comes later through
        // the revealing-completed event.
        Thread thread = new Thread(() => RemoveDevicesFromGroup(group, devices));
        thread.Start();
        return allDevicesValid;
    }

    public void ClearGroups(NetworkNode network)
    {
    }

    /// <summary>
    /// Adds a fixed offset to the group number; ToGroupNumber subtracts the same offset, so the two
    /// undo each other for any sum that fits in a byte. Larger sums are truncated by the byte cast.
    /// </summary>
    internal static byte ToShortGroupAddress(int groupNumber)
    {
        return (byte)(NumericConstants.td(14) + groupNumber);
    }

    internal static int ToGroupNumber(byte shortAddress)
    {
        return shortAddress - NumericConstants.td(14);
    }

    private void RemoveDevicesFromGroup(NetworkNode group, IEnumerable<DeviceNode> devices)
    {
        bool allRemoved = NumericConstants.td(1) != 0;
        // If the group has no DaliAddress, no commands are sent and the completion event reports
        // the initial value of allRemoved.
        DaliAddress groupAddress = group.Address as DaliAddress;
        if (groupAddress != null)
        {
            int groupNumber = ToGroupNumber(groupAddress.Address);
            foreach (DeviceNode item in devices)
            {
                DaliAddress address = item.Address as DaliAddress;
                if (address == null)
                {
                    continue;
                }

                // A device whose address text matches the looked-up string is skipped and counts
                // as a failure. A device without a DaliAddress is skipped silently and does not
                // affect the result.
                if (address.ToString() == EmbeddedCodeLoader.LookupString(15070))
                {
                    allRemoved = NumericConstants.td(2) != 0;
                    continue;
                }

                CommunicationData communicationData = _comm.RemoveFromGroup(address.Address, groupNumber);
                // allRemoved is ANDed across all devices, so one failed command makes the overall
                // result a failure, while successful devices are still removed from the group node
                // one by one.
                bool removed = (int)communicationData.Result == NumericConstants.td(2);
                allRemoved &= removed;
                if (removed)
                {
                    group.RemoveNode(item);
                }
            }
        }

        RaiseRevealingCompleted(allRemoved);
    }
}
