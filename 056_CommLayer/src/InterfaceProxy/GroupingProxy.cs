using System;
using System.Linq;

using CommLayerInterface;

using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    using Utility.EventArgs;

    /// <summary>
    /// Routes grouping requests to the communication handler for a node's protocol and re-raises
    /// the handler's completion events with this proxy as sender. It holds one active handler at a
    /// time, so overlapping requests for different protocols share _grouping.
    /// </summary>
    public class GroupingProxy
    {
        #region global fields

        /// <summary>
        /// Reference to the CommManager object
        /// which contains all communication handlers.
        /// </summary>
        private readonly ICommunicationManager _commManager;

        /// <summary>
        /// Refers to this proxy's active grouping
        /// communication handler
        /// </summary>
        private IGrouping _grouping;

        #endregion // global fields

        #region events

        /// <summary>
        /// Event which is raised when the groups of a certain
        /// network have been retrieved.
        /// </summary>
        public event EventHandler<ResultEventArgs> GroupsQueried;

        /// <summary>
        /// Event which is raised when a device has been
        /// added to a certain group.
        /// </summary>
        public event EventHandler<ResultEventArgs> DeviceAddedToGroup;

        /// <summary>
        /// Event which is raised when a device has been
        /// removed from a certain group.
        /// </summary>
        public event EventHandler<ResultEventArgs> DeviceRemovedFromGroup;

        /// <summary>
        /// Event which is raised when a group has been
        /// removed from a certain network.
        /// </summary>
        public event EventHandler<ResultEventArgs> GroupRemoved;

        #endregion // events

        #region constructor

        public GroupingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #endregion // constructor

        #region public methods

        /// <summary>
        /// Returns false for a null node or a handler without grouping support. Otherwise the
        /// handler decides, and the handler it found remains stored as the active one.
        /// </summary>
        public bool QueryGroupsAllowed(NetworkNode node)
        {
            if (node == null)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // network node, so that the grouping capability
            // of the communication handler can be queried
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type));

            // The handler found here is kept in _grouping and reused by QueryGroups right after,
            // and by the event callbacks to unsubscribe. Every public method overwrites it.
            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            return _grouping.QueryGroupsAllowed(node);
        }

        /// <summary>
        /// Throws NotSupportedException instead of returning false when the node is null or its
        /// handler cannot group. A false return therefore comes only from the handler's own
        /// QueryGroups.
        /// </summary>
        public bool QueryGroups(NetworkNode node)
        {
            // check if the communication handler of the respective
            // communication handler is capable of grouping
            if (!this.QueryGroupsAllowed(node))
            {
                // the communication handler does not support grouping
                // or the grouping capability could not be determined
                // at this time
                throw new NotSupportedException(Strings.LocalizedText11);
            }

            // attach eventhandler to event which is raised when the
            // groups of a certain network have been retrieved
            _grouping.GroupsQueried += OnGroupsQueried;

            return _grouping.QueryGroups(node);
        }

        /// <summary>
        /// Returns false without raising DeviceAddedToGroup when the types differ or grouping is
        /// unsupported. Callers should wait for the event only after a true return. Null arguments
        /// are not checked and fail on the type comparison.
        /// </summary>
        public bool AddToNewGroup(NetworkNode network, NetworkNode device, GroupType type)
        {
            // Both nodes must share a protocol type, because only one communication handler,
            // chosen by the device type, carries out the request. A mismatch returns false and
            // raises no event.
            if (network.Type != device.Type)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // device network node
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(device.Type));

            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            // attach eventhandler to event which is raised when
            // a device has been added to a certain group
            _grouping.DeviceAddedToGroup += OnDeviceAddedToGroup;

            return _grouping.AddToNewGroup(network, device, type);
        }

        public bool AddToGroup(NetworkNode device, NetworkNode group)
        {
            if (device.Type != group.Type)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // device network node
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(device.Type));

            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            // attach eventhandler to event which is raised when
            // a device has been added to a certain group
            _grouping.DeviceAddedToGroup += OnDeviceAddedToGroup;

            return _grouping.AddToGroup(device, group);
        }

        public bool RemoveFromGroup(NetworkNode node, NetworkNode group)
        {
            if (node.Type != group.Type)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // network node
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type));

            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            // attach eventhandler to event which is raised when
            // a device has been removed from a certain group
            _grouping.DeviceRemovedFromGroup += OnDeviceRemovedFromGroup;

            return _grouping.RemoveFromGroup(node, group);
        }

        public bool MoveToGroup(NetworkNode node,
            NetworkNode originGroup, NetworkNode destinationGroup)
        {
            // node and origin group have to be of the same protocol type
            if (node.Type != originGroup.Type)
            {
                return false;
            }

            // origin and destination group have to be of the same protocol type
            if (originGroup.Type != destinationGroup.Type)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // node
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type));

            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            // attach eventhandler to event which is raised when
            // a device has been added to a certain group
            _grouping.DeviceAddedToGroup += OnDeviceAddedToGroup;

            return _grouping.MoveToGroup(node, originGroup, destinationGroup);
        }

        /// <summary>
        /// Unlike the other mutating methods, null arguments throw here instead of failing on the
        /// type comparison. Both checks use the same message text.
        /// </summary>
        public bool RemoveGroup(NetworkNode network, NetworkNode group)
        {
            if (network == null)
            {
                throw new ArgumentNullException(Strings.LocalizedText03);
            }

            if (group == null)
            {
                throw new ArgumentNullException(Strings.LocalizedText03);
            }

            if (network.Type != group.Type)
            {
                return false;
            }

            // communication handler which is associated
            // with the protocol type of the specified
            // group network nodes
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(network.Type));

            _grouping = commHandler as IGrouping;

            if (_grouping == null)
            {
                // the communication handler does not support grouping
                return false;
            }

            // attach eventhandler to event which is raised when
            // a group has been removed from a certain network
            _grouping.GroupRemoved += OnGroupRemoved;

            return _grouping.RemoveGroup(network, group);
        }

        /// <summary>
        /// No event is raised and nothing is returned, so a missing grouping capability goes
        /// unnoticed by the caller. A null network throws a NullReferenceException on the type
        /// lookup.
        /// </summary>
        public void ClearGroups(NetworkNode network)
        {
            // communication handler which is associated
            // with the protocol type of the specified
            // network node, so that the grouping capability
            // of the communication handler can be queried
            ICommHandler commHandler =
                _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(network.Type));

            _grouping = commHandler as IGrouping;

            // The local copy keeps the null check and the call on the same reference even if
            // _grouping is reassigned in the meantime.
            var grouping = _grouping;

            if (grouping == null)
            {
                return;
            }

            grouping.ClearGroups(network);
        }

        #endregion // public methods

        #region event handling

        /// <summary>
        /// Detaches itself before forwarding, so each subscription made by QueryGroups reports
        /// exactly one result. It detaches from the handler that raised the event, falling back
        /// to _grouping only when the sender is not a grouping handler.
        /// </summary>
        private void OnGroupsQueried(object sender, ResultEventArgs args)
        {
            IGrouping grouping = sender as IGrouping ?? _grouping;

            if (grouping != null)
            {
                grouping.GroupsQueried -= OnGroupsQueried;
            }

            OnGroupsQueried(args.Result);
        }

        /// <summary>
        /// Also serves MoveToGroup, whose completion is reported as DeviceAddedToGroup, not as a
        /// removal.
        /// </summary>
        private void OnDeviceAddedToGroup(object sender, ResultEventArgs args)
        {
            IGrouping grouping = sender as IGrouping ?? _grouping;

            if (grouping != null)
            {
                grouping.DeviceAddedToGroup -= OnDeviceAddedToGroup;
            }

            OnDeviceAddedToGroup(args.Result);
        }

        private void OnDeviceRemovedFromGroup(object sender, ResultEventArgs args)
        {
            IGrouping grouping = sender as IGrouping ?? _grouping;

            if (grouping != null)
            {
                grouping.DeviceRemovedFromGroup -= OnDeviceRemovedFromGroup;
            }

            OnDeviceRemovedFromGroup(args.Result);
        }

        private void OnGroupRemoved(object sender, ResultEventArgs args)
        {
            IGrouping grouping = sender as IGrouping ?? _grouping;

            if (grouping != null)
            {
                grouping.GroupRemoved -= OnGroupRemoved;
            }

            OnGroupRemoved(args.Result);
        }

        /// <summary>
        /// Copies the delegate so a subscriber removed between the null check and the invocation
        /// cannot cause a NullReferenceException. The forwarded args carry only the result flag;
        /// the other two values are always null.
        /// </summary>
        private void OnGroupsQueried(bool result)
        {
            EventHandler<ResultEventArgs> eh = this.GroupsQueried;

            if (eh == null)
            {
                return;
            }

            eh(this, new ResultEventArgs(result, null, null));
        }

        private void OnDeviceAddedToGroup(bool result)
        {
            EventHandler<ResultEventArgs> eh = this.DeviceAddedToGroup;

            if (eh == null)
            {
                return;
            }

            eh(this, new ResultEventArgs(result, null, null));
        }

        private void OnDeviceRemovedFromGroup(bool result)
        {
            EventHandler<ResultEventArgs> eh = this.DeviceRemovedFromGroup;

            if (eh == null)
            {
                return;
            }

            eh(this, new ResultEventArgs(result, null, null));
        }

        private void OnGroupRemoved(bool result)
        {
            EventHandler<ResultEventArgs> eh = this.GroupRemoved;

            if (eh == null)
            {
                return;
            }

            eh(this, new ResultEventArgs(result, null, null));
        }

        #endregion // event handling
    }
}
