using System;
using System.Collections.Generic;
using System.Data;
using Utility;

namespace NetworkLayout {
    /// <summary>
    /// Class holding device information.
    /// </summary>
    public class DeviceNode : NetworkNode {
        private List<DeviceType> _type = new List<DeviceType>();
        private string _version = string.Empty;

        #region c'tor
        /// <summary>
        /// Constructor for the <see cref="DeviceNode"/> class.
        /// </summary>
        /// <param name="type">The <see cref="ProtocolType"/> which is used in the network to communicate with the node.</param>
        public DeviceNode(ProtocolType type) : base(type) {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Status if the node is commissioned or not.
        /// </summary>
        public bool IsCommissioned { get; set; } = false;

        /// <summary>
        /// Status if the node is in update mode or not.
        /// </summary>
        public bool IsInUpdateMode { get; set; } = false;

        /// <summary>
        /// Status for identification step in which the name has been read.
        /// </summary>
        public bool NameRead { get; set; } = false;

        /// <summary>
        /// Status for identification step in which the version has been read.
        /// </summary>
        public bool VersionRead { get; set; } = false;

        /// <summary>
        /// Status for identification step in which the update mode has been read.
        /// </summary>
        public bool UpdateStatusRead { get; set; } = false;

        /// <summary>
        /// Status if identification step has been done or not by checking each identification status individually.
        /// </summary>
        public bool IsIdentificationDone => NameRead && VersionRead;

        /// <summary>
        /// Status if if the node is a virtual device or not.
        /// </summary>
        public bool IsVirtualDevice { get; set;} = false;

        /// <summary>
        /// Status if the memory bank type is known or not.
        /// </summary>
        public bool IsMemorybankTypeKnown {get;set;} = false;

        /// <summary>
        /// The family type property is a combination of the component type and the primary vendor product name.
        /// </summary>
        public int? FamilyType { get; set; }

        /// <summary>
        /// The type of device.
        /// </summary>
        public List<DeviceType> DeviceType {
            // The list is handed out by reference; adding or removing items through it raises no
            // NodeChanged event.
            get { return this._type; }
            set {
                // Reference comparison: assigning a different list with the same contents still
                // raises the event.
                if(this._type != value) {
                    this._type = value;
                    this.InvokeNodeChangedEvent();
                }
            }
        }

        /// <summary>
        /// The version of the device.
        /// </summary>
        public string Version {
            get { return this._version; }
            set {
                // Ordinal string comparison, so a change only in letter case still counts as a
                // change and notifies.
                if(this._version != value) {
                    this._version = value;
                    this.InvokeNodeChangedEvent();
                }
            }
        }

        /// <summary>
        /// Status if the node has been initialized or not.
        /// </summary>
        public bool IsInitialized {get;set;} = false;
        #endregion

        #region ToString
        /// <summary>
        /// ToString method for the object.
        /// </summary>
        /// <returns>String showing object properties.</returns>
        public override string ToString() {
            // With a real address the text reads like "5(Lamp v:1.0)".
            return this.Address is NullAddress ? this.Name + @" v:" + this.Version : this.Address + "(" + this.Name + @" v:" + this.Version + ")";
        }
        #endregion

        #region IsEqual
        /// <summary>
        /// Check if networkNode is equal to networkNodeToBeAdded.
        /// <para>This method is used to check if a node can be added to the list of network nodes.</para>
        /// So to allow equal nodes in which only the address property differs. This method can be overridden.
        /// </summary>
        /// <param name="node">The node to compared with itself.</param>
        /// <returns>True if nodes are equal.</returns>
        public override bool IsEqual(NetworkNode node) {
            // Address is left out on purpose so that nodes differing only by address compare
            // equal; Type, Name and Version must all match.
            if(this.Type == node.Type) {
                if(node.Name == this.Name) {
                    // A node that is not a DeviceNode never matches, even with the same type and
                    // name.
                    if(node is DeviceNode devNode) {
                        if(devNode.Version == this._version) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region GetProperties
        /// <summary>
        /// Get the device properties.
        /// </summary>
        /// <returns>The device properties.</returns>
        public override DataTable GetProperties() {
            DataTable properties = new DataTable();
            properties.Columns.Add(Strings.Property, typeof(string));
            properties.Columns.Add(Strings.Value, typeof(string));
            // Name and version rows always come first; NodeInfo rows are appended after them.
            properties.Rows.Add(Strings.NameLower, this.Name);
            properties.Rows.Add(Strings.VersionLower, this.Version);
            // Merge adds any rows and columns the NodeInfo table brings; an empty table from
            // DefaultNodeInfo leaves this table unchanged. NodeInfo must not be null here.
            properties.Merge(this.NodeInfo.GetProperties());        //Get node specific properties via node info.
            return properties;
        }
        #endregion

    }
}
