using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommLayerInterface;
using DatabaseHandler;
using NetworkLayout;
using NfcCommunication.NfcInterop;
using Utility.IO;
using Conversion = Utility.Conversion;

namespace NfcCommunication
{
    /// <summary>
    /// Communication module for NFC
    /// </summary>
    internal class CommLayerHandler : ICommHandler, IDisposable, ICommInitialization, IDirtyBytes, IDiscover, INodeProperties
    {
        #region variables

        private const int DISCOVER_TIMEOUT_IN_SEC = 20; // Default Discover timeout 20 sec
        private const int MAX_RETRY_TIMEOUT_IN_MS = 200; // Default RetryTimeout is 0.2 secs

        private const ushort MB_CONTROLS_PRODUCT_IDENTIFICATION = 0x6437;
        private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION = 1;
        private const byte MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION = 56;
        private const ushort MB_PRODUCT_IDENTIFICATION_MAC_ADDRESS = 0x3600;
        private const byte MAC_ADDRESS_ADDRESS = 0x04;
        private const byte MAC_ADDRESS_LENGTH = 0x08;
        private const ushort MB_CONNECTED_FACTORY_UUID = 0xBF08;

        private readonly IMemoryBanksDatabaseHandler _memoryBanksDatabaseHandler;
        private readonly INfcAdapter _adapter;
        private readonly INfcDiscover _discover;
        private readonly INfcMemoryManager _memoryManager;
        private readonly bool _useSupportedReadersOnly;
        private readonly Queue<CommunicationMessage> _messageQueue;
        private CancellationTokenSource _cancellationSource;
        private CancellationToken _cancellationToken;
        private List<NfcReader> _readers;
        private NfcReader _selectedReader;

        #endregion

        #region Constructor and destructor
        internal CommLayerHandler(IMemoryBanksDatabaseHandler memoryBanksDatabaseHandler, INfcAdapter adapter,
            INfcDiscover discover, INfcMemoryManager memoryManager, bool useSupportedReadersOnly, NfcReader selectedReader = null)
        {
            _memoryBanksDatabaseHandler = memoryBanksDatabaseHandler;

            _adapter = adapter;
            _discover = discover;
            _selectedReader = selectedReader;
            _useSupportedReadersOnly = useSupportedReadersOnly;
            _memoryManager = memoryManager;
            _messageQueue = new Queue<CommunicationMessage>();

            ResetCancellationToken();
            SubscribeCommandEvents();
        }

        /// <summary>
        /// Event that indicates that the status of the connection has changed
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Event that indicates that the communication interface wants to log something
        /// </summary>
        public event EventHandler<LogEventArgs> LogMessageEvent = (sender, args) => { };

        /// <summary>
        /// Event that indicates that a new message is send from the network
        /// and can be read with the <see cref="GetLastMessage" /> method.
        /// </summary>
        public event EventHandler MessageReceivedEvent;
        /// <summary>
        /// Event that indicates that the communication interface wants to update a progress
        /// indicator with the string given as eventArgs given.
        /// </summary>
        public event EventHandler<StringEventArgs> UpdateProgress = (sender, args) => { };
        /// <summary>
        /// Event that indicates that the communication initialization is done
        /// </summary>
        public event EventHandler<StatusEventArgs> CommInitializationDone;

        /// <summary>
        /// Event that indicates that the communication finalization is done
        /// </summary>
        public event EventHandler<StatusEventArgs> CommFinalizationDone;

        /// <summary>
        /// Gets or sets the communication settings.
        /// </summary>
        public CommunicationSetting Settings
        {
            // Every get runs reader detection again through GetSettings and rebuilds _readers.
            // This makes it costly, and the list of reader controls can change between calls.
            get
            {
                return GetSettings();
            }
            set
            {
                SetSettings(value);
            }
        }

        /// <summary>
        /// Gets whether or not sniffing is available in this communication module.
        /// Sniffing monitors communication between lights and tools/other lights and reports
        /// all messages (containing the same message structure as the send/receive message
        /// structure) as a <see cref="MessageReceivedEvent" /> event
        /// </summary>
        public bool SniffingAvailable { get; }

        /// <summary>
        /// Gets whether or not aborting the initialization is supported. 
        /// </summary>
        public bool AbortInitializationSupported
        {
            get { return true; }
        }

        #endregion

        #region methods

        public bool IsUsbInterfaceDetected()
        {
            var zentevikLCN9610VendorProductIds = new ushort[3];
            zentevikLCN9610VendorProductIds[0] = 0x0384;
            zentevikLCN9610VendorProductIds[1] = 0x91A5;

            var zentevikLCN9620VendorProductIds = new ushort[3];
            zentevikLCN9620VendorProductIds[0] = 0x0471;
            zentevikLCN9620VendorProductIds[1] = 0x0D14;

            var zentevikLCN9630VendorProductIds = new ushort[3];
            zentevikLCN9630VendorProductIds[0] = 0x0471;
            zentevikLCN9630VendorProductIds[1] = 0x0DB6;

            var vendorProductIds = new List<ushort[]> { zentevikLCN9610VendorProductIds, zentevikLCN9620VendorProductIds, zentevikLCN9630VendorProductIds };

            foreach (var interfaceDetails in vendorProductIds)
            {
                var detector = new UsbDetector(interfaceDetails[0], interfaceDetails[1]);
                if (detector.IsConnected())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Obtains all the available interfaces.
        /// </summary>
        /// <returns>
        /// An array of <see cref="ItemValue" />s, uniquely identifying all
        /// the ports connected to this communication module. This includes
        /// all detected physical hardware modules connected to the PC.
        /// </returns>
        public ItemValue[] GetConnectedPorts()
        {
            var ports = new ItemValue[0];
            // Walks the single interface list built by GetSettings. A reader control contributes
            // its child unique ids, and a control without children, such as the CR95HF auto-detect
            // entry, contributes itself.
            var interfaceControls = Settings.Groups[0].Values[0].Items;
            for (var i = 0; i < interfaceControls.Length; i += 1)
            {
                var interfaceControl = interfaceControls[i];
                var interfaceChildControls = interfaceControl.Items != null ? interfaceControl.Items[0].Items : new[] { interfaceControl };

                ports = ports.Concat(interfaceChildControls).ToArray();
            }

            return ports;
        }

        public bool FindSelectedPort(string selectedPort, string selectedInterface)
        {
            // When the interface is missing, false is returned. An empty port name then counts as
            // a match for the interface alone.
            if (!Settings.Groups[0].Values[0].Items.Any(itemValue => itemValue.Name.Equals(selectedInterface)))
                return false;

            if (string.IsNullOrEmpty(selectedPort))
                return true;

            return GetConnectedPorts().Any(
                itemValue => itemValue.Name.Equals(selectedPort));
        }

        /// <summary>
        /// Gets the interface associated with the first detected physical hardware module that is connected to the PC.
        /// </summary>
        /// <returns>
        /// An <see cref="ItemValue" />, uniquely identifying the interface associated to the first detected physical hardware module that is connected to the PC.
        /// </returns>
        public ItemValue GetFirstConnectedInterface()
        {
            var interfaceItemValues = Settings.Groups[0].Values[0].Items;

            return interfaceItemValues.FirstOrDefault();
        }

        /// <summary>
        /// Gets the first detected USB device connected to the system.
        /// </summary>
        /// <returns>
        /// An <see cref="ItemValue" />, if a USB device is connected to the system, otherwise it returns null
        /// </returns>
        public ItemValue GetPortOfFirstConnectedInterface()
        {
            var ports = GetConnectedPorts();
            // if is the case it means that the interface is a USB device
            if (ports.Any())
                return ports[0];

            return null;
        }

        /// <summary>
        /// Determine if the communication module can communicate with a network node.
        /// </summary>
        /// <param name = "node">The network node to communicate with</param>
        /// <returns>True, if communication is possible. False if this is not possible.</returns>
        public bool CanCommunicateWithNetworkNode(NetworkNode node)
        {
            return node != null;
        }


        /// <summary>
        /// Gets all virtual device properties that are used to determine the virtual device information.
        /// </summary>
        /// <returns>Virtual device properties.</returns>
        public VirtualDeviceProperties GetVirtualDeviceProperties()
        {
            return new VirtualDeviceProperties(true, true, false, true, false, false);
        }

        /// <summary>
        /// Sends a message to the connected Network.
        /// </summary>
        /// <param name = "message">message describing the messages to send</param>
        public void Send(CommunicationMessage message)
        {
            Stopwatch stopwatch = null;
            var memoryBankNumberConverted = false;

            stopwatch = new Stopwatch();
            stopwatch.Start();

            message.Result = 0;

            if (message.Node.MemorybankType == MemorybankType.Smart)
            {
                // This checks the second big-endian byte of DC before the conversion. Only when it
                // is non-zero is DC converted back after the transfer, so the caller gets its
                // original numbering again.
                if (Conversion.ToBigEndianByteArray(message.DC)[1] != 0)
                    memoryBankNumberConverted = true;

                message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, true, message.Node.SupportsSubMemoryBanks);
            }

            // Retry writing if communication with a node failed for a certain time
            while (message.Result == 0 && stopwatch.ElapsedMilliseconds < MAX_RETRY_TIMEOUT_IN_MS)
            {
                if (message.Type == MessageType.Read)
                {
                    var communicationResult = _memoryManager.ReadMemoryBank(message.Node, message.DC, message.Addr, message.NrOfBytes);
                    message.Result = NfcBlockHelper.ToResult(communicationResult.Result);
                    message.Data = communicationResult.Data;
                }
                else if (message.Type == MessageType.Write)
                {
                    var communicationResult = _memoryManager.WriteMemoryBank(message.Node, message.DC, message.Addr, message.Data);
                    message.Result = NfcBlockHelper.ToResult(communicationResult.Result);
                }
                else
                    throw new NotImplementedException("MessageType not supported");
            }

            if (memoryBankNumberConverted)
                message.DC = MemoryBankConverter.ConvertMemorybankNumber(message.DC, false, message.Node.SupportsSubMemoryBanks);

            message.TimeStamp = DateTime.Now;

            // Every completed message is queued, whether it succeeded or failed. Each
            // MessageReceivedEvent matches one entry, which is taken out by GetLastMessage.
            _messageQueue.Enqueue(message);

            OnMessageReceived();
        }

        /// <summary>
        /// Sniffs a message coming from the network.
        /// </summary>
        /// <returns>The received message from the network.</returns>
        public CommunicationMessage GetLastMessage()
        {
            // Dequeue throws InvalidOperationException when the queue is empty. Call this only
            // once per MessageReceivedEvent.
            return _messageQueue.Dequeue();
        }

        /// <summary>
        /// Gets the supported commands
        /// </summary>
        /// <returns>All supported commands</returns>
        public Commands GetCommands()
        {
            return new Commands();
        }

        /// <summary>
        /// Gets all available device addresses
        /// </summary>
        /// <returns>The list of available addresses</returns>
        public List<string> GetDeviceAddresses()
        {
            return new List<string>();
        }

        /// <summary>
        /// Gets the Application the communication module is in.
        /// </summary>
        /// <returns>The Application the communication is in.</returns>
        public string GetApplication()
        {
            if (_adapter.IsConnected())
            {
                var version = _adapter.GetHardwareType();

                // Maps one hardware type name to another before the suffix is added, so that both
                // report the same application name.
                if (version == Strings.LocalizedText18)
                    version = Strings.LocalizedText17;

                // Only these three hardware types get the extra suffix. Any other type is returned
                // as reported.
                if ((version == Strings.LocalizedText05) ||
                    (version == Strings.LocalizedText06) ||
                    (version == Strings.LocalizedText17))
                    version += Strings.LocalizedText12;

                return version;
            }
            return null;
        }

        /// <summary>
        /// Gets the UID of the PN532 active device.
        /// </summary>
        /// <returns>The UID of the PN532active device.</returns>
        public string GetApplicationUniqueId()
        {
            if (_adapter.IsConnected())
            {
                if (_selectedReader != null)
                    return _selectedReader.UniqueId;
            }
            return null;
        }

        /// <summary>
        /// Gets the version of the module.
        /// </summary>
        /// <returns>The version of the Module.</returns>
        public string GetVersion()
        {
            return _adapter.GetFirmwareVersion();
        }

        /// <summary>
        /// Gets the COM Module HW version.
        /// </summary>
        /// <returns>The HW version of the Module.</returns>
        public byte? GetHardwareVersion()
        {
            return _adapter.GetHardwareVersion();
        }

        /// <summary>
        /// Shows the settings window for this communication module. This method may throw an exception
        /// when the interface does not support ths shose of settings.
        /// </summary>
        public void ShowSettingsWindow()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Establishes a connection with the interface represented by this communication module.
        /// </summary>
        /// <returns>The result of the connection attempt.</returns>
        public InterfaceConnectionStatus Connect()
        {
            var connectionStatus = NfcResult.NfcUnknown;
            var selectedReader = _selectedReader;

            if (selectedReader != null)
            {
                var adapter = _adapter;
                var nfcReader = _selectedReader;

                adapter.SetConnection(nfcReader);

                connectionStatus = _adapter.ConnectUsingSetSettings();
            }

            // Invoke all threaded events
            OnConnectionStatusChanged();

            // If connecting is unsuccessful, return the reason
            if (connectionStatus != NfcResult.NfcSuccess)
            {
                // Only NfcDeviceNotFound maps to InterfaceNotFound. Every other failure, including
                // the case with no reader selected (NfcUnknown), is reported as Error.
                return connectionStatus == NfcResult.NfcDeviceNotFound ? InterfaceConnectionStatus.InterfaceNotFound : InterfaceConnectionStatus.Error;
            }

            return InterfaceConnectionStatus.Success;
        }

        /// <summary>
        /// Closes the connection with the interface represented by this communication module.
        /// </summary>
        public bool Disconnect()
        {
            var wasDisconnected = _adapter.Disconnect();

            OnConnectionStatusChanged();

            return wasDisconnected;
        }

        /// <summary>
        /// Aborts the communication.
        /// </summary>
        public void AbortCommunication()
        {
        }

        /// <summary>
        /// Gets the connection status of the communication interface.
        /// </summary>
        /// <returns>The result of the connection attempt.</returns>
        public ConnectionStatus GetConnectionStatus()
        {
            if (_selectedReader != null)
                return new ConnectionStatus(_adapter.IsConnected() ? InterfaceConnectionStatus.Success : InterfaceConnectionStatus.Error, GetApplication(), _selectedReader.UniqueId);

            return new ConnectionStatus(_adapter.IsConnected() ? InterfaceConnectionStatus.Success : InterfaceConnectionStatus.Error, string.Empty, string.Empty);
        }

        /// <summary>
        /// Prepares the object to get destroyed by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            UnsubscribeCommandEvents();
            _memoryManager.Dispose();

            // The null check is defensive. The constructor always creates a source, but Dispose
            // can run before or after other calls.
            if (_cancellationSource == null)
                return;
            _cancellationSource.Dispose();
        }

        /// <summary>
        /// Verifies whether the initialization is required and if user action is needed.
        /// </summary>
        /// <param name = "node">the network node for which the initialization may be required</param>
        /// <param name = "header">the header for the message box if extra information is needed for initialization</param>
        /// <param name = "text">the text for the message box if extra information is needed for initialization</param>
        /// <returns>true if user action is required</returns>
        public bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text)
        {
            header = Strings.LocalizedText23;
            text = Strings.LocalizedText24;
            return !_adapter.IsMultiDeviceUsingCr95Hf();
        }

        /// <summary>
        /// Verifies whether the initialization is required for the node.
        /// </summary>
        /// <param name = "node">the network node for which the initialization may be required</param>
        /// <returns>true if initialization is required</returns>
        public bool InitializationRequired(NetworkNode node)
        {
            return true;
        }

        /// <summary>
        /// Initializes the communication for the nodes.
        /// </summary>
        /// <param name = "node">the network node</param>
        /// <param name = "status">the status of the communication</param>
        /// <param name="setFactoryMode">Indicates if the dirty bytes shall be set to factory mode.</param>
        public void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
        {
            if (!_adapter.IsReaderConnected())
            {
                OnCommInitializationDone(node, new StatusEventArgs(false, false), status);
                return;
            }

            var stopWatch = new Stopwatch();
            StatusEventArgs args = null;

            stopWatch.Start();

            ResetCancellationToken();

            var isInitDone = false;

            // Elapsed.Seconds is only the seconds part of the TimeSpan, in the range 0..59, not
            // the total. The loop stops on success, on cancellation, or once that part goes above
            // DISCOVER_TIMEOUT_IN_SEC.
            while (stopWatch.Elapsed.Seconds <= DISCOVER_TIMEOUT_IN_SEC)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Each pass reconnects, and the memory bank layout is read only when the
                // multi-device CR95HF check passes. A node that is not yet in the field keeps the
                // loop polling until it times out or is cancelled.
                if (_adapter.ConnectUsingSetSettings() == NfcResult.NfcSuccess)
                {
                    if (_adapter.IsMultiDeviceUsingCr95Hf())
                    {
                        var nrOfFieldsResult = _memoryManager.ReadMemoryBankLayout();
                        isInitDone = nrOfFieldsResult.HasValue;

                        if (isInitDone)
                        {
                            // The number of fields decides the node's memory bank model. Exactly 1
                            // means Advanced and anything else means Smart. Sub memory banks are
                            // supported from 4 fields up, so 2 or 3 fields give Smart without sub
                            // banks.
                            node.SupportsSubMemoryBanks = nrOfFieldsResult.Value >= 4;
                            node.MemorybankType = nrOfFieldsResult.Value == 1 ? MemorybankType.Advanced : MemorybankType.Smart;
                            break;
                        }
                    }
                }

                // The 1 ms sleep yields the thread between polls so the loop does not spin at full
                // speed.
                Thread.Sleep(1);
            }

            stopWatch.Stop();

            // This is called whether or not initialization succeeded or was cancelled.
            _memoryManager.InitializeCommunication();

            // The cancellation flag is passed on, so listeners can tell a user abort from a
            // timeout when isInitDone is false.
            args = new StatusEventArgs(isInitDone, _cancellationToken.IsCancellationRequested);

            // Dirty bytes are checked only for a write session that initialized successfully.
            // Left-over dirty bytes replace the plain success args, and the list tells the caller
            // which ones are still set.
            if (isInitDone && status.Equals(ReadWriteStatus.Write))
            {
                List<ushort> dirtyBytes;
                if (!_memoryManager.ValidateMultiOneDirtyBytes(node, out dirtyBytes))
                {
                    args = new InitializeFinalizeStatusEventArgs(StatusResultValue.UnsetDirtyBytes, dirtyBytes, false);
                }
            }

            OnCommInitializationDone(node, args, status);
        }

        /// <summary>
        /// Finalizes the communication for the nodes.
        /// </summary>
        /// <param name = "node">Reference to the node that needs to be finalized</param>
        public void FinalizeCommunication(NetworkNode node)
        {
            var result = _memoryManager.WriteDirtyBits();

            var resultValue = result.Result;

            StatusEventArgs args = new StatusEventArgs(resultValue.Equals(ResultValue.NfcSuccess), false);

            // Dirty bits are unset only after the write of the dirty bits succeeded. On failure
            // the plain failed status is reported.
            if (result.Result == ResultValue.NfcSuccess)
            {
                result = _memoryManager.UnsetMultiOneDirtyBits(node);

                List<ushort> dirtyBytes;
                // The validation result is ignored here. It is called only to collect the dirty
                // bytes that are still set, which are sent along with the finalization status.
                _memoryManager.ValidateMultiOneDirtyBytes(node, out dirtyBytes);

                resultValue = result.Result;

                args =
                    new InitializeFinalizeStatusEventArgs(resultValue.Equals(ResultValue.NfcSuccess) ? StatusResultValue.Success : StatusResultValue.UnsetDirtyBytes, dirtyBytes, false);
            }

            OnCommFinalizationDone(args);
        }

        /// <summary>
        /// Cancels the wake-up calls to devices.
        /// </summary>
        public void AbortInitialization()
        {
            // This cancels the token of the current session. InitializeCommunication checks it
            // once per polling pass.
            _cancellationSource.Cancel();
        }

        /// <summary>
        /// Builds communication settings that use the given NFC interface and port.
        /// </summary>
        /// <param name="interfaceStr">The nfc interface the standard settings shall be used with.</param>
        /// <param name="port">The port the standard settings shall be used with.</param>
        /// <returns>A <see cref="CommunicationSetting"/> implementing the standard settings.</returns>
        public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port)
        {
            var groups = Settings.Groups;
            var settings = groups[0];
            var controlGroup = settings.Values;
            var nrOfControls = controlGroup.Length;
            var indexOfNfcInterface = 0;
            ItemValue itemNfcInterface = null;

            // The outer loop has no break, so when several controls contain the name, the last
            // match wins. When no control matches, the result has no Groups set.
            for (; indexOfNfcInterface < nrOfControls; indexOfNfcInterface++)
            {
                var control = controlGroup[indexOfNfcInterface];
                var xmlItems = control.XmlItems;

                foreach (var xmlItem in xmlItems)
                {
                    if (xmlItem.Name == interfaceStr)
                    {
                        itemNfcInterface = xmlItem;
                        break;
                    }
                }
            }

            var result = new CommunicationSetting();

            if (itemNfcInterface != null)
            {
                var interfaceItemValue = new ItemValue
                {
                    ItemType = SettingsType.List,
                    Name = Strings.NfcInterface,
                    Value = Strings.ZentevikLcnNfcInterface,
                    ChosenValue = itemNfcInterface,
                    Items = new[] { itemNfcInterface }
                };

                // A choice is made only when the interface has exactly one child. A single port is
                // picked automatically. With several ports the one named port is picked, and when
                // no name matches, none is chosen.
                if (itemNfcInterface.Items != null && itemNfcInterface.Items.Length == 1)
                {
                    itemNfcInterface.ChosenValue = itemNfcInterface.Items[0];

                    if (itemNfcInterface.ChosenValue.Items != null)
                    {
                        if (itemNfcInterface.ChosenValue.Items.Length == 1)
                        {
                            itemNfcInterface.ChosenValue.ChosenValue = itemNfcInterface.ChosenValue.Items[0];
                        }
                        else if (itemNfcInterface.ChosenValue.Items.Length > 1)
                        {
                            foreach (var nfcInterfacePort in itemNfcInterface.ChosenValue.Items)
                            {
                                if (nfcInterfacePort.Name == port)
                                {
                                    itemNfcInterface.ChosenValue.ChosenValue = nfcInterfacePort;
                                    break;
                                }
                            }
                        }
                    }
                }

                var nfcGroup = new SettingsGroup
                {
                    Name = Strings.NfcComm,
                    Values = new[] { interfaceItemValue }
                };

                result.Groups = new[] { nfcGroup };
            }
            return result;
        }

        /// <summary>
        /// Write memorybanks from node.
        /// </summary>
        /// <param name = "node">The node.</param>
        /// <param name = "memorybankIds">The ids of the memorybanks which shall be written.</param>
        /// <param name = "writableMemoryBanks">All writable memorybanks, which we are aware of.</param>
        /// <returns>The result: Success if memorybanks can be written and error if they cannot.</returns>
        public Result SetMemorybanksToWrite(NetworkNode node, List<ushort> memorybankIds, List<ushort> writableMemoryBanks)
        {
            // The writable banks have to be saved before the dirty bits are set, because the
            // dirty-bit write refers to them.
            _memoryManager.SaveWritableMemoryBanks(writableMemoryBanks);
            var result = _memoryManager.SetMultiOneDirtyBits(node, memorybankIds);

            return NfcBlockHelper.ToResult(result.Result);
        }

        /// <summary>
        /// Indicate the type of Dirty Bytes communication supported by this communication module.
        /// This can be MultiDirty Bytes only, MultiOne Dirty Bytes only or both.
        /// </summary>
        /// <returns>Whether MultiOneDirtyBytes communication is supported by this module.</returns>
        public bool DirtyBytesSupported()
        {
            return true;
        }

        #endregion methods

        #region Event sending

        /// <summary>
        /// Sends the InitializationDone event to delegates.
        /// </summary>
        /// <param name = "node">the network node</param>
        /// <param name = "eventArgs">the event arguments</param>
        /// <param name = "status">the status of the communication</param>
        private void OnCommInitializationDone(NetworkNode node, StatusEventArgs eventArgs, ReadWriteStatus status)
        {
            // When the result fails, the done event is raised right away. On success the event is
            // raised only after the WELVILOR capabilities have been read, through the
            // ReadWelvilorCapabilitiesDone callback.
            if (!eventArgs.Result)
            {
                OnCommInitializationDone(this, eventArgs);
                return;
            }

            // The handler is removed before it is added, so repeated sessions keep a single
            // handler and one capabilities read raises CommInitializationDone once.
            _memoryManager.ReadWelvilorCapabilitiesDone -= OnCommInitializationDone;
            _memoryManager.ReadWelvilorCapabilitiesDone += OnCommInitializationDone;
            _memoryManager.ReadWelvilorCapabilities(node, status);
        }

        private void OnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            if (CommInitializationDone == null)
                return;
            CommInitializationDone(this, eventArgs);
        }

        /// <summary>
        /// Sends the FinalizationDone event to delegates.
        /// </summary>
        /// <param name = "eventArgs">the event arguments</param>
        private void OnCommFinalizationDone(StatusEventArgs eventArgs)
        {
            if (CommFinalizationDone == null)
                return;
            CommFinalizationDone(this, eventArgs);
        }

        private void SubscribeCommandEvents()
        {
            _discover.DiscoverFinished += OnDiscoveryDone;
            _discover.IdentifyFinished += OnDiscoverStatusEvent;
        }

        private void UnsubscribeCommandEvents()
        {
            _discover.DiscoverFinished -= OnDiscoveryDone;
            _discover.IdentifyFinished -= OnDiscoverStatusEvent;
        }

        /// <summary>
        /// Fires event that a message has been received
        /// </summary>
        private void OnMessageReceived()
        {
            if (MessageReceivedEvent == null)
                return;
            MessageReceivedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Fires event that the connection status has been changed
        /// </summary>
        private void OnConnectionStatusChanged()
        {
            if (ConnectionStatusChanged == null)
                return;
            ConnectionStatusChanged(this, new ConnectionEventArgs(GetConnectionStatus().InterfaceConnectionStatus));
        }

        /// <summary>
        /// Sets the communication settings.
        /// </summary>
        /// <param name="settings">The communication settings.</param>
        private void SetSettings(CommunicationSetting settings)
        {
            // An empty Groups array leaves _selectedReader as it is. Otherwise the selection is
            // cleared first, so a control that matches nothing leaves no reader selected.
            if (settings.Groups.Any())
            {
                _selectedReader = null;
                var serialNumberControl = settings.Groups[0].Values[0].ChosenValue;

                if (serialNumberControl == null)
                    return;

                // The value "1" is the auto-detect control that GetSettings adds for RS232
                // (CR95HF) readers. It picks the first RS232 reader found.
                if (serialNumberControl.Value == 1.ToString(CultureInfo.InvariantCulture))
                {
                    // _readers is filled only by GetSettings. Setting Settings before anything has
                    // read it leaves _readers null and throws here.
                    _selectedReader = _readers.FirstOrDefault(x => x.Type == NfcReader.ReaderType.Rs232Reader);
                }
                else if (settings.Groups[0].Values[0].ChosenValue.Value == NfcMessageStrings.ZentevikLCN9610HardwareName || settings.Groups[0].Values[0].ChosenValue.Value == NfcMessageStrings.ZentevikLCN9620HardwareName || settings.Groups[0].Values[0].ChosenValue.Value == NfcMessageStrings.ZentevikLCN9630HardwareName)
                {
                    // When a unique id is chosen in the child list, the reader is matched on that
                    // id. Otherwise it is matched on the reader name, which gives the first reader
                    // of that model.
                    if (settings.Groups[0].Values[0].ChosenValue.Items[0].ChosenValue != null)
                        _selectedReader = _readers.FirstOrDefault(x => x.UniqueId.ToString(CultureInfo.InvariantCulture) == settings.Groups[0].Values[0].ChosenValue.Items[0].ChosenValue.Value);
                    else
                        _selectedReader = _readers.FirstOrDefault(x => x.ReaderName == settings.Groups[0].Values[0].ChosenValue.Value);
                }
                else if (!String.IsNullOrEmpty(serialNumberControl.Value))
                {
                    if (settings.Groups[0].Values[0].ChosenValue.Items[0].ChosenValue != null)
                        _selectedReader = _readers.FirstOrDefault(x => x.UniqueId.ToString(CultureInfo.InvariantCulture) == settings.Groups[0].Values[0].ChosenValue.Items[0].ChosenValue.Value);
                    else
                        _selectedReader = _readers.FirstOrDefault(x => x.ReaderName == settings.Groups[0].Values[0].ChosenValue.Value);
                }
            }
        }

        private CommunicationSetting GetSettings()
        {
            var result = new CommunicationSetting();
            var availableControls = new List<ItemValue>();

            _readers = NfcReaderDetection.GetConnectedReaders(_useSupportedReadersOnly);

            // Temporarily only enable auto detection for CR95HF
            if (_readers.Any(x => x.Type == NfcReader.ReaderType.Rs232Reader))
            {
                var autoDetectControl = new ItemValue
                {
                    ItemType = SettingsType.List,
                    Name = NfcMessageStrings.CR95HF,
                    Value = 1.ToString(CultureInfo.InvariantCulture),
                    ChosenValue = null,
                };

                availableControls.Add(autoDetectControl);
            }

            // Normal NFC devices
            if (_readers.Any(r => r.Type == NfcReader.ReaderType.UsbHidReader))
            {
                foreach (var reader in _readers.Where(r => r.Type == NfcReader.ReaderType.UsbHidReader))
                {
                    // Readers of the same model share one control. Each further reader only adds
                    // its unique id to that control's child list. For example, two readers with
                    // the same name and ids A and B give one control whose child holds [A, B].
                    if (availableControls.All(x => x.Name != reader.ReaderName))
                    {
                        var readerControl = new ItemValue
                        {
                            ItemType = SettingsType.List,
                            Name = reader.ReaderName,
                            Value = reader.ReaderName,
                            ChosenValue = null,
                            Items = new[]
                                                        {
                                                            new ItemValue
                                                            {
                                                                ItemType = SettingsType.List,
                                                                Name = NfcMessageStrings.InterfaceName,
                                                                Value = string.Empty
                                                            }
                                                        }
                        };

                        availableControls.Add(readerControl);
                    }

                    var interfaceControl = availableControls.First(x => x.Name == reader.ReaderName);
                    // first child (which is the one with the interface ID)
                    var interfaceChild = interfaceControl.Items.First(); // assume there is only one
                    var interfaceChildIDs = interfaceChild.Items == null ? new List<ItemValue>() : interfaceChild.Items.ToList();

                    interfaceChildIDs.Add(new ItemValue { Name = reader.UniqueId, Value = reader.UniqueId });
                    interfaceChild.Items = interfaceChildIDs.ToArray();
                }
            }

            // Embedded NFC device
            var embeddedReaderSettingItems = new ItemValue
            {
                Name = NfcMessageStrings.InterfaceName,
                ItemType = SettingsType.List,
                Value = NfcMessageStrings.Nfc,
                Items = availableControls.ToArray()
            };


            var settingGroup = new SettingsGroup { Name = NfcMessageStrings.InterfaceConfiguration, Values = new[] { embeddedReaderSettingItems } };

            result.Groups = new[] { settingGroup };

            return result;
        }

        private void ResetCancellationToken()
        {
            // The old source is disposed before it is replaced, so no handle is left behind by
            // each initialization.
            if (_cancellationSource != null)
            {
                _cancellationSource.Dispose();
            }

            _cancellationSource = new CancellationTokenSource();
            _cancellationToken = _cancellationSource.Token;
        }

        #endregion Event sending

        #region ICommand members

        public event EventHandler<DiscoverResultEventArgs> DiscoveryDone;
        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent = (sender, args) => { };

        public event EventHandler<IdentifyResultEventArgs> IdentifyDone;
        public event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent = (sender, args) => { };

        public bool AbortDiscover()
        {
            return false;
        }

        public bool AbortIdentify()
        {
            return false;
        }

        public bool AbortSupported()
        {
            return true;
        }

        /// <summary>
        /// Performs the discovery of the network
        /// </summary>
        /// <param name = "rootNode">The NetworkNode to start the Discover from</param>
        public void Discover(NetworkNode rootNode)
        {
            _discover.ReadDeviceInfo(rootNode);
        }

        /// <summary>
        /// Performs an nIdentifying mode of the devices.
        /// </summary>
        /// <param name = "rootNode">The NetworkNode to start Identifying from</param>
        public void Identify(NetworkNode rootNode)
        {
            _discover.Identify();
        }

        private void OnDiscoveryDone(object sender, EventArgs e)
        {
            SendDiscoverDone();
        }

        private void SendDiscoverDone()
        {
            if (DiscoveryDone == null)
                return;
            DiscoveryDone(this, new DiscoverResultEventArgs(Status.Success));
        }

        private void OnDiscoverStatusEvent(object sender, EventArgs e)
        {
            SendDiscoverStatus();
        }

        private void SendDiscoverStatus()
        {
            // A discover status update is raised to listeners as IdentifyDone with Success.
            if (IdentifyDone == null)
                return;
            IdentifyDone(this, new IdentifyResultEventArgs(Status.Success));
        }

        #endregion ICommand members

        #region INodePropertiesMembers

        public event EventHandler<EventArgs> NodePropertiesChanged;

        public void ReadNodeProperties(NetworkNode node)
        {
            var nfcNodeInfo = node.NodeInfo as NfcNodeInfo;

            if (nfcNodeInfo != null)
            {
                // These values are cleared first so that a failed read does not leave values from
                // an earlier node.
                nfcNodeInfo.TwelveNumberedCode = null;
                nfcNodeInfo.FirmwareRevision = null;

                CommunicationResult readResult;

                byte majorVersion = 0, minorVersion = 0;

                // Bank versions are read first, because the offsets and lengths of the fields come
                // from the database for that version. When the version is not in the database, the
                // initial version 1.56 layout is used.
                var memoryBankResult = _memoryManager.GetMemoryBankVersions(node, MB_CONTROLS_PRODUCT_IDENTIFICATION, out majorVersion, out minorVersion);
                if (memoryBankResult.Result == ResultValue.NfcSuccess)
                {
                    if (!_memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(MB_CONTROLS_PRODUCT_IDENTIFICATION, majorVersion, minorVersion))
                    {
                        majorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MAJOR_VERSION;
                        minorVersion = MB_CONTROLS_PRODUCT_IDENTIFICATION_INITIAL_MINOR_VERSION;
                    }

                    // Manufacturer id
                    if (TryReadData(out readResult, node, MB_CONTROLS_PRODUCT_IDENTIFICATION, majorVersion, minorVersion, Strings.ManufacturerCode))
                    {
                        nfcNodeInfo.TwelveNumberedCode = readResult.Data;
                    }

                    // Firmware revision (add low byte and high byte)
                    if (TryReadData(out readResult, node, MB_CONTROLS_PRODUCT_IDENTIFICATION, majorVersion, minorVersion, Strings.FirmwareMajorVersion))
                    {
                        // Two bytes combine big-endian into the revision. For example Data =
                        // {0x02, 0x10} gives 0x0210 = 528. This needs at least 2 bytes from the
                        // database length.
                        nfcNodeInfo.FirmwareRevision = (readResult.Data[0] << 8) | readResult.Data[1];
                    }

                    // Device properties (contains information about which UID the device has)
                    if (TryReadData(out readResult, node, MB_CONTROLS_PRODUCT_IDENTIFICATION, majorVersion, minorVersion, Strings.DeviceProperties))
                    {
                        nfcNodeInfo.UidType = GetDeviceUid(readResult.Data[0]);
                    }
                }

                // This runs even when the version read failed. UidType then keeps its earlier
                // value, and the default fallback reads the MAC address.
                nfcNodeInfo.DeviceIdentifier = GetUnsaltedDeviceIdentifier(nfcNodeInfo, node);

                nfcNodeInfo.PropertiesRead = true;
                OnNodePropertiesChanged();
            }
        }

        public string GetUniqueChipId(NetworkNode node)
        {
            return _adapter.GetTagIdOfConnectedReader();
        }

        public bool SupportsPropertyReading(NetworkNode node)
        {
            // Only the exact DeviceNode type counts. Subclasses of DeviceNode are rejected.
            return node.GetType() == typeof(DeviceNode);
        }

        private void OnNodePropertiesChanged()
        {
            if (NodePropertiesChanged == null)
                return;

            NodePropertiesChanged(this, new EventArgs());
        }

        private string GetUnsaltedDeviceIdentifier(NfcNodeInfo deviceNode, NetworkNode node)
        {
            switch (deviceNode.UidType)
            {
                case UidType.WirelessTag:
                    return _adapter.GetTagIdOfConnectedReader();
                case UidType.WirelessControllerMac:
                    return GetMacAddress(node);
                case UidType.LumiluxNfc:
                    return GetLumiluxNfcUid(node);
                case UidType.Unset:
                default:
                    // Unset and unknown types use the MAC address and fall back to the reader's
                    // tag id when the MAC read fails.
                    return GetMacAddressOfConnectedDevice(node);
            }
        }

        private UidType GetDeviceUid(byte deviceProperties)
        {
            // Bits 7..5 of the device-properties byte hold the UID type. For example 0xA0 (1010
            // 0000) shifted right by 5 gives 0b101 = 5; the mask 0b111 keeps the result in the
            // range 0..7 whatever the lower bits are.
            var deviceIdentifier = (deviceProperties >> 5) & 0b111;

            // Values that are not defined in UidType map to Unset, so that
            // GetUnsaltedDeviceIdentifier falls back to the MAC address or the tag id instead of
            // casting to an undefined enum value.
            if (Enum.IsDefined(typeof(UidType), deviceIdentifier))
            {
                return (UidType)deviceIdentifier;
            }

            return UidType.Unset;
        }

        private string GetMacAddress(NetworkNode node)
        {
            // Bank 0x3600 Address 0x04 Length 0x08
            var readResult = _memoryManager.ReadMemoryBank(node, MB_PRODUCT_IDENTIFICATION_MAC_ADDRESS, MAC_ADDRESS_ADDRESS, MAC_ADDRESS_LENGTH);

            if (readResult.Result == ResultValue.NfcSuccess)
            {
                return Conversion.ParseByteArrayToHexString(readResult.Data);
            }

            return null;
        }

        private string GetMacAddressOfConnectedDevice(NetworkNode node)
        {
            var macAddress = GetMacAddress(node);

            // Fall back to the tag id of the connected reader
            return macAddress ?? _adapter.GetTagIdOfConnectedReader();
        }

        private string GetLumiluxNfcUid(NetworkNode node)
        {
            var readResult = _memoryManager.GetMemoryBankVersions(node, (ushort)MemoryBanks.Cells, out var majorVersion, out var minorVersion);

            if (readResult.Result == ResultValue.NfcSuccess)
            {
                TryReadData(out readResult, node, (ushort)MemoryBanks.Cells, majorVersion, minorVersion, Strings.UidCode);

                if (readResult.Result == ResultValue.NfcSuccess)
                {
                    return Conversion.ParseByteArrayToHexString(readResult.Data);
                }
            }

            // An empty string is returned on failure, unlike GetMacAddress, which returns null and
            // so allows a fallback.
            return string.Empty;
        }

        private bool TryReadData(out CommunicationResult result, NetworkNode node, ushort memoryBank, int majorVersion, int minorVersion, string propertyName)
        {
            var memoryBanksValues = _memoryBanksDatabaseHandler.GetParameterValues((int)memoryBank, majorVersion, minorVersion, propertyName);

            if (memoryBanksValues != null)
            {
                // Offset and length are converted to byte, so values above 255 throw
                // OverflowException.
                result = _memoryManager.ReadMemoryBank(node, memoryBank, Convert.ToByte(memoryBanksValues.Offset), Convert.ToByte(memoryBanksValues.BytesToRead));

                return result.Result == ResultValue.NfcSuccess;
            }

            // A parameter that is not in the database for this bank version counts as a failed
            // read with no data.
            result = new CommunicationResult(ResultValue.NfcNotSuccessful, null);
            return false;
        }
        #endregion INodePropertiesMembers
    }
}
