namespace DevLayer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CommLayer;
    using CommLayerInterface;
    using DatabaseHandler;
    using DeviceLayerInterface;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// Device Layer class.
    /// </summary>
    public class DeviceLayer : IDeviceLayer
    {
        #region Fields

        /// <summary>
        /// The lock done on object to access the device layer.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// The device layer.
        /// </summary>
        private static volatile DeviceLayer _devLayer;

        /// <summary>
        /// The Physical devices.
        /// </summary>
        private readonly Dictionary<CommType, Dictionary<NetworkNode, IDevice>> _physicalDevices;

        /// <summary>
        /// The Logical devices.
        /// </summary>
        private readonly Dictionary<CommType, Dictionary<NetworkNode, IDevice>> _virtualDevices;

        /// <summary>
        /// Selected device dictionary.
        /// </summary>
        private readonly Dictionary<CommType, IDevice> _selectedDevice;

        /// <summary>
        /// The short address handler.
        /// </summary>
        private readonly DeviceAddressAssigner _shortAddressHandler;

        /// <summary>
        /// The queue containing all the physical devices during the load method.
        /// </summary>
        private Queue<IDevice> _physicalDevicesToLoad;

        /// <summary>
        /// The is aborted.
        /// </summary>
        private bool _isAborted;

        /// <summary>
        /// The fire events.
        /// </summary>
        private bool _fireEvents;

        /// <summary>
        /// The previous device.
        /// </summary>
        private IDevice _previousDevice;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates the device layer on the application's communication manager, with an empty
        /// physical and virtual device list for every communication channel.
        /// </summary>
        private DeviceLayer()
        {
            CommManager = CommunicationManager.Instance;
            MemBankLoader = new MemoryBankLoader(CommManager);
            _physicalDevices = new Dictionary<CommType, Dictionary<NetworkNode, IDevice>>();
            _virtualDevices = new Dictionary<CommType, Dictionary<NetworkNode, IDevice>>();
            _selectedDevice = new Dictionary<CommType, IDevice>();
            foreach (CommType commType in Enum.GetValues(typeof(CommType)))
            {
                _physicalDevices[commType] = new Dictionary<NetworkNode, IDevice>();
                _virtualDevices[commType] = new Dictionary<NetworkNode, IDevice>();
            }

            _shortAddressHandler = new DeviceAddressAssigner(CommManager);
            _fireEvents = true;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Event raised when a new virtual device is added.
        /// </summary>
        public event EventHandler<VirtualDeviceEventArgs> VirtualDeviceAdded;

        /// <summary>
        /// Event raised when identification is done.
        /// </summary>
        public event EventHandler NewIdentificationDoneEvent;

        /// <summary>
        /// Event raised when a device is selected.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceSelectedEvent;

        /// <summary>
        /// Event raised when a device has been loaded.
        /// </summary>
        public event EventHandler DevicesLoaded;

        /// <summary>
        /// Event raised when devices are cleared.
        /// </summary>
        public event EventHandler DevicesCleared;

        /// <summary>
        /// Event raised when new address is set for the node.
        /// </summary>
        public event EventHandler<AddressSetEventArgs> DeviceAddressChanged;

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Gets a device layer object. If not created, creates and returns a new device layer.
        /// This method is thread safe
        /// </summary>
        public static DeviceLayer GetInstance
        {
            get
            {
                // To avoid calling the lock object for each GetInstance call
                if (_devLayer == null)
                {
                    // Locked only the first time
                    lock (_lockObject)
                    {
                        // Checked again inside the lock so two threads that both saw null create
                        // only one instance.
                        if (_devLayer == null)
                        {
                            _devLayer = new DeviceLayer();
                        }
                    }
                }

                return _devLayer;
            }
        }

        /// <summary>
        ///  Gets the MemoryBankLoader for loading memory banks .
        /// </summary>
        public IMemoryBankLoader MemBankLoader { get; }

        /// <summary>
        /// Gets or sets the Selected Device.
        /// </summary>
        public IDevice SelectedDevice
        {
            get
            {
                // The selection is kept per communication channel. Switching CurrentCommType gives
                // that channel's own selection, or null if none was set.
                if (!this._selectedDevice.ContainsKey(CommManager.CurrentCommType))
                {
                    return null;
                }

                return this._selectedDevice[CommManager.CurrentCommType];
            }

            private set
            {
                // Writes only the entry for the current channel. Access levels are applied only
                // for a non-null device.
                this._selectedDevice[CommManager.CurrentCommType] = value;

                if (this._selectedDevice[CommManager.CurrentCommType] != null)
                {
                    this._selectedDevice[CommManager.CurrentCommType].SetAccessLevelsInAccessControl();
                }
            }
        }

        /// <summary>
        ///  Gets the communication manager.
        /// </summary>
        public ICommunicationManager CommManager { get; }

        /// <summary>
        /// Suspends events to complete all operations before the GUI and platform review events.
        /// </summary>
        [Obsolete("Patch to prevent events to generate too many user objects")]
        public void SuspendEvents()
        {
            this._fireEvents = false;
        }

        /// <summary>
        /// Resumes events to show real time fields for batch mode of commissioning.
        /// </summary>
        [Obsolete("Patch to prevent events to generate too many user objects")]
        public void ResumeEvents()
        {
            this._fireEvents = true;
        }

        /// <summary>
        ///  Function to Check whether the short address already exists in the network or not.
        /// </summary>
        /// <param name="address">Address to be checked</param>
        /// <returns>returns true if address exists or false if it does not exist.</returns>
        public bool ShortAddressExists(byte address)
        {
            // Casts every node address to DaliAddress, so any other address type throws
            // InvalidCastException. The current channel must already have an entry, otherwise the
            // indexer throws KeyNotFoundException.
            return
                this._physicalDevices[CommManager.CurrentCommType].Keys.Any(
                    node => ((DaliAddress)node.Address).Address == address);
        }

        /// <summary>
        ///  Control function for aborting the operation.
        /// </summary>
        /// <param name="isInstantlyAborted">if true timer is used or else if false device load abort is done.</param>
        public void AbortLoadDevices(bool isInstantlyAborted)
        {
            if (!isInstantlyAborted)
            {
                // Only the non-instant path forwards the abort to each physical device. The flag
                // is set in both cases and affects devices still queued in LoadNextDevice.
                var physicalDevices = GetPhysicalDevices();
                foreach (var physicalDevice in physicalDevices)
                {
                    physicalDevice.AbortLoadDevices();
                }
            }

            this._isAborted = true;
        }

        /// <summary>
        ///  Sets the SelectedDevice to null, so that no devices are selected.
        /// </summary>
        public void ResetSelectedDevice()
        {
            // Returning early skips reloading the default memory bank when nothing is selected.
            if (this.SelectedDevice == null)
            {
                return;
            }

            this.SelectedDevice = null;
            this._previousDevice = null;
            this.LoadDefaultMB();
        }

        /// <summary>
        /// Function to set the device to be selected.
        /// </summary>
        /// <param name="node"> The node of the device which needs to be selected.</param>
        public void SetSelectedDevice(NetworkNode node)
        {
            if (node == null)
            {
                return;
            }

            IDevice currentSelectedDevice = null;

            if (_physicalDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                currentSelectedDevice = _physicalDevices[CommManager.CurrentCommType][node];
            }
            else if (_virtualDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                currentSelectedDevice = _virtualDevices[CommManager.CurrentCommType][node];
            }

            // No need to update if device selected is the same as previous.
            if (currentSelectedDevice == _previousDevice)
            {
                return;
            }

            this.SelectedDevice = currentSelectedDevice;

            if (this.SelectedDevice != null)
            {
                this.SelectedDevice.SetAccessLevelsInAccessControl();

                // A device carrying memory bank content from XML gets that bank loaded. Otherwise,
                // and when no device matches, the default bank 0 is loaded.
                if (!string.IsNullOrEmpty(this.SelectedDevice.MbContent))
                {
                    // Note: Specifying default MB type as ram MB and startMB position ranges will be ignored while loading devices from XML
                    this.MemBankLoader.LoadMbFileAsPreferred(this.SelectedDevice.MbContent, false, MbFileSource.FromXml, this._fireEvents);
                }
                else
                {
                    this.MemBankLoader.LoadDefaultMb0();
                }
            }
            else
            {
                this.MemBankLoader.LoadDefaultMb0();
            }

            // On selection of device using SetSelectedDevice() application profile will be taken to account based on the MB selected.
            this.OnDeviceSelectedEvent();

            // Updated only after OnDeviceSelectedEvent, so handlers receive the device that was
            // selected before this one as PreviousDevice.
            this._previousDevice = currentSelectedDevice;
        }

        /// <summary>
        /// Changes the address of the object.
        /// </summary>
        /// <param name="node">
        /// The Selected node.
        /// </param>
        /// <param name="newShortAddress">
        /// The new Short Address.
        /// </param>
        public void ChangeAddress(NetworkNode node, byte newShortAddress)
        {
            this.InvokeChangeAddress(node, newShortAddress);

            // Need to mark the Device Node as commissioned as its address is set.
            if (node is DeviceNode selectedDeviceNode)
            {
                selectedDeviceNode.IsCommissioned = true;
            }
        }

        /// <summary>
        /// Resets the device's address.
        /// </summary>
        /// <param name="node">
        /// The Selected node.
        /// </param>
        public void DeviceAddressReset(NetworkNode node)
        {
            // 255 is the value passed to the assigner for a reset. The node is then marked
            // uncommissioned.
            InvokeChangeAddress(node, 255);

            // Need to mark the Device Node as uncommissioned as its address has been reset.
            if (node is DeviceNode selectedDeviceNode)
            {
                selectedDeviceNode.IsCommissioned = false;
            }
        }

        /// <summary>
        ///  Load Devices from Node.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="applicationType">The type of profile which the device is using.</param>
        public void LoadDevices(NetworkNode rootNode, ApplicationProfile applicationType)
        {
            this.InvokeLoadDevices(rootNode, applicationType);
        }

        /// <summary>
        /// Clears the devices.
        /// </summary>
        public void ClearDevices()
        {
            // Only the physical devices of the current channel are removed. Virtual devices stay.
            _physicalDevices[CommManager.CurrentCommType].Clear();
            this.ResetSelectedDevice();
            this.OnDevicesClearedEvent();
        }

        /// <summary>
        ///  Function to Add the Logical Device.
        /// </summary>
        /// <param name="node">Network node for adding to virtual device collection.</param>
        /// <param name="applicationType">The application type of the virtual device which is required to update MB properties.</param>
        public void AddVirtualDevice(DeviceNode node, ApplicationProfile applicationType)
        {
            // The final true marks the device as virtual. LoadIdentifiedDevices passes false for
            // physical devices.
            var device = new Device(node, CommManager, MemBankLoader, applicationType, true);

            // Dictionary.Add throws ArgumentException for a node already present. In that case no
            // values are loaded and no event is raised.
            _virtualDevices[CommManager.CurrentCommType].Add(node, device);

            device.LoadDeviceValues(false);

            // Unlike the other events, VirtualDeviceAdded is raised even while events are
            // suspended.
            this.OnVirtualDeviceAdded(new VirtualDeviceEventArgs() { VirtualDevice = device });
        }

        /// <summary>
        ///  Function to remove the virtual device.
        /// </summary>
        /// <param name="node">The node of virtual device.</param>
        public void RemoveVirtualdevice(DeviceNode node)
        {
            if (_virtualDevices[CommManager.CurrentCommType].ContainsKey(node))
            {
                this._virtualDevices[CommManager.CurrentCommType].Remove(node);
                // Any removal clears the selection, even if another device was selected.
                this.ResetSelectedDevice();
            }
        }

        /// <summary>
        /// Loads the default MB file.
        /// </summary>
        public void LoadDefaultMB()
        {
            this.MemBankLoader.LoadDefaultMb0();
        }

        /// <summary>
        /// Method to get all the virtual devices from the DevLayer.
        /// </summary>
        /// <returns> List containing all the virtual devices.</returns>
        public IList<IDevice> GetVirtualDevices()
        {
            return this._virtualDevices[CommManager.CurrentCommType].Values.ToList();
        }

        /// <summary>
        /// Method to get all the physical devices from the DevLayer.
        /// </summary>
        /// <returns> List containing all the physical devices.</returns>
        public List<IDevice> GetPhysicalDevices()
        {
            return this._physicalDevices[CommManager.CurrentCommType].Values.ToList();
        }

        public void ResetDevice(NetworkNode selectedNode)
        {
            CommManager.CmdWrite(selectedNode, new[] { 0x06 }, new byte[] { 0x05 });
        }

        #endregion

        // Events Subscribed.

        #region Methods

        /// <summary>
        /// Selects the current device again after an identification is done.
        /// </summary>
        private void FetchMbDetailsForNewlyFoundDevices(object sender, EventArgs eventArgs)
        {
            if (this._selectedDevice[CommManager.CurrentCommType] != null)
            {
                this.SetSelectedDevice(this._selectedDevice[CommManager.CurrentCommType].Node);
            }
        }

        /// <summary>
        ///  Change the address of the specified node.
        /// </summary>
        /// <param name="node">Node for which we need to change address</param>
        /// <param name="shortAddress">New address for the node we want to change</param>
        private void InvokeChangeAddress(NetworkNode node, byte shortAddress)
        {
            if (node == null)
            {
                return;
            }

            // Subscribed for each call. CompleteChangeShortAddress removes the handler again, so
            // one subscription serves one assignment.
            this._shortAddressHandler.ShortAddressSetNotifier += this.CompleteChangeShortAddress;
            this._shortAddressHandler.AssignShortAddress(node, shortAddress);
        }

        /// <summary>
        /// Completes the action of change address.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="args">Event arguments containing node whose address has been changed. </param>
        private void CompleteChangeShortAddress(object sender, AddressSetEventArgs args)
        {
            // Unsubscribe first so the next address change starts with a single subscription.
            // DeviceAddressChanged is raised before DeviceSelectedEvent.
            this._shortAddressHandler.ShortAddressSetNotifier -= this.CompleteChangeShortAddress;
            this.OnDeviceAddressChanged(args);
            this.OnDeviceSelectedEvent();
        }

        /// <summary>
        /// Load Devices from Node recursively and adds it to the physical device list. 
        ///  Go through all the physical devices and call LoadDeviceValues for each device synchronously,
        ///  when this operation is completed OnDevicesLoaded method is called.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="applicationType">The type of profile which the device is using.</param>
        private void InvokeLoadDevices(NetworkNode rootNode, ApplicationProfile applicationType)
        {
            // Need to load identified devices first
            LoadIdentifiedDevices(rootNode, applicationType);

            // Now load Device Values for all devices
            _physicalDevicesToLoad = new Queue<IDevice>(_physicalDevices[CommManager.CurrentCommType].Values);
            // Starts a chain that loads one device at a time. Each device's DeviceInitializedEvent
            // calls UpdateDevice, which calls LoadNextDevice again, so the next device starts only
            // after the previous one reports it is initialised. If the root holds no identified
            // devices, the queue is empty and DevicesLoaded is raised at once.
            this.LoadNextDevice();
        }

        /// <summary>
        /// Loads the next device from the queue. If no device left it will generate an event.
        /// </summary>
        private void LoadNextDevice()
        {
            if (this._physicalDevicesToLoad.Any())
            {
                // Loading device Values for the next device from the queue.
                var device = this._physicalDevicesToLoad.Dequeue();
                // Subscribe before calling LoadDeviceValues, because the device may raise
                // DeviceInitializedEvent during that call. Subscribing afterwards could miss it
                // and stall the chain.
                device.DeviceInitializedEvent += this.UpdateDevice;
                try
                {
                    // The current abort flag is passed to every device dequeued after
                    // AbortLoadDevices, so the devices still waiting are told the load was
                    // aborted.
                    device.LoadDeviceValues(this._isAborted);
                }
                catch (DatabaseException e)
                {
                    // Unsubscribe on failure so a later load of the same device does not call
                    // UpdateDevice twice. The devices still in the queue are not loaded, and the
                    // new exception keeps only the inner exception of the original.
                    device.DeviceInitializedEvent -= this.UpdateDevice;
                    throw new DatabaseException("Could not load Device", e.InnerException);
                }
            }
            else
            {
                // No Device left
                this.OnDevicesLoaded();

                // Reset the abort flag on loading completion, otherwise we will be unable to abort
                // from the next time.
                this._isAborted = false;
            }
        }

        /// <summary>
        /// Called on Device Layer loading completion. If fireEvents is true only the EventHandle is null.(for GetInstance)
        /// </summary>
        private void OnDevicesLoaded()
        {
            // Nothing is raised between SuspendEvents and ResumeEvents.
            if (this._fireEvents)
            {
                EventHandler handler = this.DevicesLoaded;
                if (handler == null)
                {
                    return;
                }

                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Function to Call When Selected device changes. 
        /// If fireEvents is true only the EventHandle is null.(for GetInstance)
        /// If previousDevice is null we just want to call device selected event with empty arguments, otherwise we want to fill in the values in device selected event.
        /// </summary>
        private void OnDeviceSelectedEvent()
        {
            if (this._fireEvents)
            {
                EventHandler<DeviceEventArgs> handler = this.DeviceSelectedEvent;
                if (handler == null)
                {
                    return;
                }

                // With no earlier selection the event carries empty arguments. Otherwise the comm
                // type is taken from the previous device's node, not from the current one.
                var deviceEventArgs = _previousDevice == null
                                          ? new DeviceEventArgs()
                                          : new DeviceEventArgs
                                          {
                                              PreviousDevice = _previousDevice,
                                              CommType = CommunicationManager.ToCommType(_previousDevice.Node.Type)
                                          };

                handler(
                    this,
                    deviceEventArgs);
            }
        }

        /// <summary>
        /// Called when a device address has been changed. If fireEvents is true only the EventHandle is null.(for GetInstance)
        /// </summary>
        /// <param name="args"> The args. </param>
        private void OnDeviceAddressChanged(AddressSetEventArgs args)
        {
            if (this._fireEvents)
            {
                EventHandler<AddressSetEventArgs> handler = this.DeviceAddressChanged;
                if (handler == null)
                {
                    return;
                }

                handler(this, args);
            }
        }

        /// <summary>
        /// Called when the devices are cleared. If fireEvents is true only the EventHandle is null.(for GetInstance)
        /// </summary>
        private void OnDevicesClearedEvent()
        {
            if (this._fireEvents)
            {
                EventHandler handler = this.DevicesCleared;
                if (handler == null)
                {
                    return;
                }

                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when a virtual device is added.
        /// </summary>
        /// <param name="e">The arguments of the calling device.</param>
        private void OnVirtualDeviceAdded(VirtualDeviceEventArgs e)
        {
            EventHandler<VirtualDeviceEventArgs> handler = this.VirtualDeviceAdded;
            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        /// <summary>
        /// Updates the Device after completion of Device load.
        /// </summary>
        /// <param name="sender">The device </param>
        /// <param name="e"> Event args.</param>
        private void UpdateDevice(object sender, EventArgs e)
        {
            if (sender is Device device)
            {
                // Detach so that a device from this run does not advance a later run's queue. A
                // sender that is not a Device still advances the queue.
                device.DeviceInitializedEvent -= this.UpdateDevice;
            }

            this.LoadNextDevice();
        }

        /// <summary>
        /// Recursively loads the IdentifiedDevices into Physical devices.
        /// </summary>
        /// <param name="rootNode">The root Node</param>
        /// <param name="applicationType">The type of profile the device is using.</param>
        /// <exception cref="FileNotFoundException">FileNotFoundException is rethrown when it is thrown while loading a sub node</exception>
        private void LoadIdentifiedDevices(NetworkNode rootNode, ApplicationProfile applicationType)
        {
            var node = rootNode as DeviceNode;
            if (node != null)
            {
                // Devices already known are kept as they are, and nodes whose identification is
                // not done are skipped. Their child nodes are still searched.
                if (!this._physicalDevices[CommManager.CurrentCommType].ContainsKey(node) &&
                    node.IsIdentificationDone)
                {
                    var device = new Device(node, CommManager, MemBankLoader, applicationType, false);
                    this._physicalDevices[CommManager.CurrentCommType].Add(node, device);
                }
            }

            // A node without children ends the recursion here.
            if (!rootNode.Nodes.Any())
            {
                return;
            }

            foreach (var subnode in rootNode.Nodes)
            {
                try
                {
                    this.LoadIdentifiedDevices(subnode, applicationType);
                }
                catch (FileNotFoundException e)
                {
                    // The rethrown exception keeps only the message and file name of the original,
                    // not its stack trace.
                    throw new FileNotFoundException(e.Message, e.FileName);
                }
            }
        }

        #endregion
    }
}
