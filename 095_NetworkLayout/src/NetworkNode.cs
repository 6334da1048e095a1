#pragma warning disable CS1591

namespace NetworkLayout
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Represents the information of a node in <see cref="NetworkLayoutModel"/>.
    /// </summary>
    public class NetworkNode
    {
        #region Fields

        private readonly ProtocolType _type;
        private readonly List<NetworkNode> _nodes = new();
        private readonly List<NetworkNode> _groups = new();
        private string _name = string.Empty;
        private bool _fireEvents = true;
        private NetworkState _state = NetworkState.Enabled;
        private SupportStatus _supportStatus;
        private NetworkAddress _address = new NullAddress();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">The protocol type used to communicate with the node.</param>
        public NetworkNode(ProtocolType type)
        {
            _type = type;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="node">Network node object.</param>
        public NetworkNode(NetworkNode node)
        {
            _nodes = [];
            _groups = [];
            _name = string.Empty;
            _state = NetworkState.Enabled;
            _address = new NullAddress();
            _fireEvents = true;
            _type = node.Type;
            _name = node.Name;
            _supportStatus = node.SupportStatus;
            MemorybankType = node.MemorybankType;
            // The copy shares the source address object. Assigning it through the setter attaches
            // the handler, so changes to that address raise this copy's event too.
            Address = node.Address;
            _state = node.State;
            // The child lists are shallow copies that share the same child instances. The copy
            // does not subscribe to the children's NodeChanged, so their changes do not reach this
            // copy.
            _nodes = [.. node.Nodes];
            SupportsSubMemoryBanks = node.SupportsSubMemoryBanks;
            _groups = [.. node.Groups];
            NodeInfo = node.NodeInfo;
            SupportsMemoryBanks = node.SupportsMemoryBanks;
        }

        #endregion

        #region Index

        /// <summary>
        /// Raised when any content within node has changed.
        /// </summary>
        public event EventHandler NodeChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the node type.
        /// </summary>
        public ProtocolType Type => _type;

        /// <summary>
        /// Gets or sets a bool which indicates if node supports memory banks.
        /// </summary>
        public bool SupportsMemoryBanks { get; set; }

        /// <summary>
        /// Gets or sets a bool which indicates if node supports sub-memory banks.
        /// </summary>
        public bool SupportsSubMemoryBanks { get; set; }

        /// <summary>
        /// Gets or sets memory bank type.
        /// </summary>
        public MemorybankType MemorybankType { get; set; }

        /// <summary>
        /// Gets or sets the node's address. Setting the value to a different value fires NodeChanged event.
        /// </summary>
        public NetworkAddress Address
        {
            get => _address;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // This is a reference comparison. A distinct address object with equal content
                // still replaces the old one and fires NodeChanged.
                if (!ReferenceEquals(_address, value))
                {
                    // _address is not expected to be null here; the check guards the detach step.
                    if (_address != null)
                    {
                        // The handler is detached from the old address so that its later changes
                        // no longer raise this node's event.
                        _address.AddressChanged -= AddressChangedHandler;
                    }

                    _address = value;
                    _address.AddressChanged += AddressChangedHandler;
                    InvokeNodeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the node's aux information. Setting the value doesn't fire NodeChanged event.
        /// </summary>
        public INodeInfo NodeInfo { get; set; }

        /// <summary>
        /// Gets or sets the node's state. Setting the value to a different value fires NodeChanged event.
        /// </summary>
        public NetworkState State
        {
            get => _state;
            set
            {
                if (_state != value)
                {
                    _state = value;
                    InvokeNodeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets a protocol supported status. Setting the value fires NodeChanged event.
        /// </summary>
        public SupportStatus SupportStatus
        {
            get => _supportStatus;
            set
            {
                // Unlike the other setters, this one fires NodeChanged even when the value is
                // unchanged.
                _supportStatus = value;
                InvokeNodeChangedEvent();
            }
        }

        /// <summary>
        /// Gets or sets the node's name. Setting the value to a different value fires NodeChanged event.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                // This is an ordinal string comparison, and null is accepted as a name.
                if (_name != value)
                {
                    _name = value;
                    InvokeNodeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets a bool which indicates if underlying node has group child nodes.
        /// </summary>
        public bool HasGroups => _groups.Count > 0;

        /// <summary>
        /// Gets a bool which indicates if underlying node has sub child nodes.
        /// </summary>
        public bool HasNodes => _nodes.Count > 0;

        /// <summary>
        /// Gets a collection of sub child nodes.
        /// </summary>
        public IEnumerable<NetworkNode> Nodes => _nodes.AsReadOnly();

        /// <summary>
        /// Gets a collection of group child nodes.
        /// </summary>
        public IEnumerable<NetworkNode> Groups => _groups.ToList();

        #endregion

        #region IProperties

        /// <summary>
        /// Gets the properties data table for the node.
        /// </summary>
        /// <returns>The properties data table for the node.</returns>
        public virtual DataTable GetProperties()
        {
            DataTable dt = new();

            dt.Columns.Add(Strings.h, typeof(string));
            dt.Columns.Add(Strings.ph, typeof(string));

            dt.Rows.Add([Strings.pi, Name]);
            // NodeInfo must be set before this call. Merge appends its rows, matching columns by
            // name.
            dt.Merge(NodeInfo.GetProperties());

            return dt;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a sub node.
        /// </summary>
        /// <param name="subNode">A sub node to add.</param>
        public void AddNode(NetworkNode subNode)
        {
            // NetworkNode does not override Equals, so duplicates are detected by reference rather
            // than by IsEqual.
            bool exists = _nodes.Contains(subNode);
            if (!exists)
            {
                subNode.NodeChanged += NodeChangedHandler;
                _nodes.Add(subNode);
                InvokeNodeChangedEvent();
            }
        }

        /// <summary>
        /// Removes a sub node.
        /// </summary>
        /// <param name="subNode">A sub node to remove.</param>
        public void RemoveNode(NetworkNode subNode)
        {
            bool exists = _nodes.Contains(subNode);
            if (exists)
            {
                subNode.NodeChanged -= NodeChangedHandler;
                _nodes.Remove(subNode);
                InvokeNodeChangedEvent();
            }
        }

        /// <summary>
        /// Removes all sub child nodes.
        /// </summary>
        public void ClearNodes()
        {
            // Nodes is a read-only view of _nodes. Detaching handlers does not modify the list, so
            // this enumeration is not invalidated.
            foreach (NetworkNode subNode in Nodes)
            {
                subNode.NodeChanged -= NodeChangedHandler;
            }

            // Handlers must be detached before clearing, or removed children would keep raising
            // this node's event.
            _nodes.Clear();
            InvokeNodeChangedEvent();
        }

        /// <summary>
        /// Adds a group child node.
        /// </summary>
        /// <param name="subNode">A group node to add.</param>
        public void AddGroup(NetworkNode subNode)
        {
            bool exists = _groups.Contains(subNode);
            if (!exists)
            {
                _groups.Add(subNode);
                subNode.NodeChanged += NodeChangedHandler;
                InvokeNodeChangedEvent();
            }
        }

        /// <summary>
        /// Removes a group child node.
        /// </summary>
        /// <param name="subNode">A group node to remove.</param>
        public void RemoveGroup(NetworkNode subNode)
        {
            bool exists = _groups.Contains(subNode);
            if (exists)
            {
                _groups.Remove(subNode);
                subNode.NodeChanged -= NodeChangedHandler;
                InvokeNodeChangedEvent();
            }
        }

        /// <summary>
        /// Removes all group child nodes.
        /// </summary>
        public void ClearGroups()
        {
            // Groups returns a fresh copy, so this loop works on a snapshot.
            foreach (NetworkNode subNode in Groups)
            {
                subNode.NodeChanged -= NodeChangedHandler;
            }

            _groups.Clear();
            InvokeNodeChangedEvent();
        }

        /// <summary>
        /// Gets the string representation of this object which is the node name.
        /// </summary>
        /// <returns>Node name.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Suspends internal events firing. An event is fired when the event is resumed.
        /// </summary>
        public void SuspendEvents()
        {
            // This is a flag, not a counter. One ResumeEvents re-enables firing after any number
            // of SuspendEvents calls. Changes made while suspended are dropped rather than queued.
            _fireEvents = false;
        }

        /// <summary>
        /// Resumes internal events firing.
        /// </summary>
        public void ResumeEvents()
        {
            // Exactly one NodeChanged is raised here, whether or not anything changed while
            // suspended.
            _fireEvents = true;
            InvokeNodeChangedEvent();
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="node">Another object to compare to.</param>
        /// <returns>true if node and this instance are the same type and represent the same value; otherwise, false.</returns>
        public virtual bool IsEqual(NetworkNode node)
        {
            // node must not be null. Only type and name are compared; state, address, children and
            // groups are ignored.
            ProtocolType type = node.Type;
            return type == _type && node.Name == _name;
        }

        /// <summary>
        /// Raised NodeChanged event.
        /// </summary>
        protected void InvokeNodeChangedEvent()
        {
            // Child and address changes also route through here. A suspended parent therefore
            // swallows changes from its children too.
            if (NodeChanged != null && _fireEvents)
            {
                NodeChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Event handlers

        private void NodeChangedHandler(object sender, EventArgs eventArgs)
        {
            InvokeNodeChangedEvent();
        }

        private void AddressChangedHandler(object sender, EventArgs eventArgs)
        {
            InvokeNodeChangedEvent();
        }

        #endregion
    }
}

#pragma warning restore CS1591
