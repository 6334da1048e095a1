/*
 * Acts as one process-wide hub that owns a communication layer and a network layout for each
 * CommType. InitProtocol creates both for a type and StopServices tears them all down. Each read
 * or write request gets a fresh transaction id, registers the caller's callbacks with the shared
 * DataCollector, and is routed to the layer that matches the node's network type. Replies raised
 * by any layer's MessageReceived event flow back into that same collector. SwitchToProtocol
 * selects the current layer, and GetConnectionSettings combines saved settings with USB detection
 * to choose an interface and port.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    public class CommunicationManager : ICommunicationManager
    {
        /// <summary>
        /// Backing field for the singleton. Instance creates it on first read and ResetInstance
        /// clears it, so the next read builds a manager with empty dictionaries.
        /// </summary>
        private static CommunicationManager _communicationManager;

        public event EventHandler CommunicationTypeChanged;

        /// <summary>
        /// Filled together with _networkLayout in InitProtocol and emptied together in
        /// StopServices, so both normally hold the same set of keys.
        /// </summary>
        private readonly Dictionary<CommType, ICommunicationLayer> _protocols;
        private readonly Dictionary<CommType, NetworkLayout.NetworkLayout> _networkLayout;

        /// <summary>
        /// A single collector shared by every protocol; callbacks are keyed by transaction id, so
        /// ids must stay distinct across all protocols.
        /// </summary>
        private readonly DataCollector _dataCollector;

        /// <summary>
        /// Holds the last id handed out. NextTransactionId increments it before returning, so the
        /// stored value is always the most recent id.
        /// </summary>
        private int _transactionId;

        /// <summary>
        /// Stays null until SwitchToProtocol succeeds once; CurrentCommType and AbortCommunication
        /// read through it, so that call must come first.
        /// </summary>
        private ICommunicationLayer _currentCommunicationLayer;

        private CommunicationManager()
        {
            _protocols = new Dictionary<CommType, ICommunicationLayer>();
            _networkLayout = new Dictionary<CommType, NetworkLayout.NetworkLayout>();
            _dataCollector = new DataCollector();
            _transactionId = 0;
        }

        public static ICommunicationManager Instance
        {
            get
            {
                // Creation is lazy and the getter takes no lock; the private constructor makes
                // this the only way to obtain a manager.
                if (_communicationManager == null)
                {
                    _communicationManager = new CommunicationManager();
                }

                return _communicationManager;
            }
        }

        public DataCollector Collector => _dataCollector;

        /// <summary>
        /// Reads the protocol type from the current layer, so it needs SwitchToProtocol to have
        /// run.
        /// </summary>
        public CommType CurrentCommType => _currentCommunicationLayer.ProtocolType;

        public ICommunicationLayer GetCurrentCommunicationLayer => _currentCommunicationLayer;

        /// <summary>
        /// FileMode.Create truncates an existing file, so each call leaves only its own message in
        /// the temp file. Any exception is swallowed and reported as false.
        /// </summary>
        public static bool WriteLog(string strFileName, string strMessage)
        {
            try
            {
                System.IO.FileStream objFilestream = new FileStream(string.Format("{0}\\{1}", Path.GetTempPath(), strFileName), FileMode.Create, FileAccess.Write);
                StreamWriter objStreamWriter = new StreamWriter((Stream)objFilestream);
                objStreamWriter.WriteLine(strMessage);
                objStreamWriter.Close();
                objFilestream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public List<CommType> GetConnectedInterfaces()
        {
            List<CommType> interfaceList = new List<CommType>();
            // Because WriteLog recreates the file, each later write in the loop replaces this
            // line, and the file ends up holding only the last message written.
            WriteLog("DetectComInterface.txt", $"Detect Com Interface Start time : {DateTime.Now}");
            foreach (var protocol in _protocols)
            {
                // Only layers that are the concrete CommunicationLayer type are probed; any other
                // implementation is skipped and never reported as connected.
                if (protocol.Value is CommunicationLayer communicationLayer)
                {
                    WriteLog("DetectComInterface.txt", $"Detect Com Interface {protocol.Value.ProtocolType.ToString()} end time : {DateTime.Now}");
                    ICommHandler communicationHandler = communicationLayer.GetCommunicationHandler();
                    // A protocol counts as connected when its handler reports a detected USB
                    // interface; the result keeps dictionary order.
                    if (communicationHandler.IsUsbInterfaceDetected())
                    {
                        interfaceList.Add(protocol.Key);
                    }
                }
            }

            return interfaceList;
        }

        public ICommunicationLayer SwitchToProtocol(CommType protocolType)
        {
            // Types never passed to InitProtocol are rejected rather than leaving the current
            // layer unchanged.
            if (!_protocols.ContainsKey(protocolType))
            {
                throw new ArgumentOutOfRangeException(nameof(protocolType), string.Format(Strings.LocalizedText09, protocolType));
            }

            // Compares by reference, so choosing the layer that is already current does not raise
            // CommunicationTypeChanged.
            if (_currentCommunicationLayer != _protocols[protocolType])
            {
                _currentCommunicationLayer = _protocols[protocolType];
                OnCommunicationTypeChanged();
            }

            return _currentCommunicationLayer;
        }

        public ICommHandler GetCommunicationHandler(CommType type)
        {
            // Uses the same guard as SwitchToProtocol, but only looks up the handler and leaves
            // the current layer alone.
            if (!_protocols.ContainsKey(type))
            {
                throw new ArgumentOutOfRangeException(string.Format(Strings.LocalizedText09, type));
            }

            ICommunicationLayer communicationLayer = _protocols[type];

            return communicationLayer.GetCommunicationHandler();
        }

        public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo)
        {
            // Dmx is the answer only when no settings are supplied; otherwise the saved type
            // replaces it below.
            CommType connectionInterface = CommType.Dmx;
            string selectedPort = string.Empty;
            string selectedInterface = string.Empty;
            // With null settings this stays the enum's default value, and that value is still
            // tested against the detected list further down.
            CommType settingsConnectionInterface = default(CommType);
            string settingsPort = string.Empty;
            string settingsInterface = string.Empty;

            if (settingsFileInfo != null)
            {
                settingsConnectionInterface = settingsFileInfo.Item1;
                settingsPort = settingsFileInfo.Item3;
                // Item2 holds the interface and Item3 the port, and the returned tuple keeps that
                // same order.
                settingsInterface = settingsFileInfo.Item2;
                connectionInterface = settingsConnectionInterface;
            }

            var connectedInterfaces = GetConnectedInterfaces();

            // The saved port is kept only if the handler finds it. Failing that, a handler with
            // exactly one connected port falls back to its first interface.
            if (connectedInterfaces.Contains(settingsConnectionInterface))
            {
                var communicationHandler = GetCommunicationHandler(settingsConnectionInterface);
                connectionInterface = settingsConnectionInterface;
                if (communicationHandler.FindSelectedPort(settingsPort, settingsInterface))
                {
                    selectedInterface = settingsInterface;
                    selectedPort = settingsPort;
                }
                else if (communicationHandler.GetConnectedPorts()?.Length == 1)
                {
                    LoadFirstInterface(out selectedInterface, communicationHandler, ref selectedPort);
                }
            }

            // Fallback when nothing has been chosen yet. It takes effect only when exactly one
            // interface type is detected and its handler has exactly one port. Example: saved
            // DALI, detected [Dmx], Dmx has one port gives Dmx with its first interface. With two
            // detected types and no match, the saved type comes back with empty strings.
            if (string.IsNullOrEmpty(selectedPort) && string.IsNullOrEmpty(selectedInterface))
            {
                if (connectedInterfaces.Count == 1)
                {
                    connectionInterface = connectedInterfaces[0];
                    var communicationHandler = GetCommunicationHandler(connectionInterface);
                    if (communicationHandler != null)
                    {
                        // The null-conditional gives null when GetConnectedPorts returns null, and
                        // null never equals 1, so that case is skipped.
                        var commHandlerPort = communicationHandler.GetConnectedPorts()?.Length;
                        if (commHandlerPort == 1)
                        {
                            LoadFirstInterface(out selectedInterface, communicationHandler, ref selectedPort);
                        }
                    }
                }
            }

            return new Tuple<CommType, string, string>(connectionInterface, selectedInterface,
                selectedPort);
        }

        public void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null)
        {
            // Registers each type once; a later call for the same type is ignored, even if it
            // passes a different handler or root address.
            if (!_protocols.ContainsKey(protocolType))
            {
                ICommunicationLayer communicationLayer = new CommunicationLayer();
                _protocols.Add(protocolType, communicationLayer);
                // The layout is built here so customRootAddress can reach it; only the DALI branch
                // of CreateNetworkLayout uses the address.
                _networkLayout.Add(protocolType, CreateNetworkLayout(protocolType, customRootAddress));
                communicationLayer.SetProtocol(protocolType, handler);
                // This subscription is how replies from this layer reach the DataCollector;
                // StopServices removes it.
                communicationLayer.MessageReceived += CommunicationLayer_MessageReceived;
            }
        }

        public void StopServices()
        {
            // Each layer is disconnected, stopped and unsubscribed before the dictionary is
            // emptied, so InitProtocol can register the same types again afterwards.
            lock (_protocols)
            {
                foreach (var protocol in _protocols)
                {
                    protocol.Value.Disconnect();
                    protocol.Value.Stop();
                    protocol.Value.MessageReceived -= CommunicationLayer_MessageReceived;
                }

                _protocols.Clear();
            }

            _networkLayout.Clear();
        }

        public NetworkLayout.NetworkLayout GetNetworkLayout(CommType type)
        {
            // Returns null instead of throwing for a type that has no layout yet.
            if (_networkLayout.ContainsKey(type))
            {
                return _networkLayout[type];
            }

            return null;
        }

        public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // Overloads without a send time schedule the message for DateTime.Now; the other
            // request methods below follow the same pattern.
            DataContainerRead(node, dc, addr, numberOffBytes, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // The id is drawn first because both the message and the handler registration need the
            // same value.
            int transactionId = NextTransactionId();
            CommunicationMessage message = new CommunicationMessage
            {
                Type = MessageType.DataContainerRead,
                Node = node,
                DC = dc,
                Addr = addr,
                NrOfBytes = numberOffBytes,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            // Registration happens before sending, so even the immediate failure reply produced in
            // SendMessageToNetworkLayerProtocol finds the handler already in place.
            RegisterTransaction(transactionId, dataChangedHandler, transactionIdHandler);
            SendMessageToNetworkLayerProtocol(node, message);
        }

        public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            DataContainerWrite(node, dc, addr, data, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            int transactionId = NextTransactionId();
            CommunicationMessage message = new CommunicationMessage
            {
                Type = MessageType.DataContainerWrite,
                Node = node,
                DC = dc,
                Addr = addr,
                Data = data,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            RegisterTransaction(transactionId, dataChangedHandler, transactionIdHandler);
            SendMessageToNetworkLayerProtocol(node, message);
        }

        public void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            CmdRead(node, cmdId, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        /// <summary>
        /// Carries an array of command ids rather than a data-container address; the reply still
        /// arrives through the collector under the transaction id.
        /// </summary>
        public void CmdRead(NetworkNode node, int[] cmdId, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            int transactionId = NextTransactionId();
            CommunicationMessage message = new CommunicationMessage
            {
                Type = MessageType.CmdRead,
                Cmd = cmdId,
                Node = node,
                ScheduleTime = sendTime,
                TransactionId = transactionId,
            };

            RegisterTransaction(transactionId, dataChangedHandler, transactionIdHandler);
            SendMessageToNetworkLayerProtocol(node, message);
        }

        public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            CmdWrite(node, cmdId, data, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            int transactionId = NextTransactionId();

            CommunicationMessage message = new CommunicationMessage
            {
                Type = MessageType.CmdWrite,
                Cmd = cmdId,
                Node = node,
                Data = data,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            RegisterTransaction(transactionId, dataChangedHandler, transactionIdHandler);
            SendMessageToNetworkLayerProtocol(node, message);
        }

        public Commands GetCommands(CommType type)
        {
            // An unknown type returns an empty Commands object instead of throwing.
            if (_protocols.ContainsKey(type))
            {
                return _protocols[type].GetCommands();
            }
            else
            {
                return new Commands();
            }
        }

        public void AbortCommunication()
        {
            // Only the current layer is asked to abort; traffic queued on other protocols
            // continues.
            if (_protocols.ContainsKey(CurrentCommType))
            {
                _protocols[CurrentCommType].AbortCommunication();
            }
        }

        internal static void ResetInstance()
        {
            // The old instance is only dropped, not stopped, so its layers keep running unless
            // StopServices was called first.
            _communicationManager = null;
        }

        private void RegisterTransaction(int transactionId, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // The data handler is optional, while the id callback runs synchronously before the
            // message is sent, letting callers store the id ahead of any reply.
            if (dataChangedHandler != null)
            {
                Collector.RegisterHandler(transactionId, dataChangedHandler);
            }

            transactionIdHandler?.Invoke(transactionId);
        }

        private int NextTransactionId()
        {
            // The test runs on the stored last id before incrementing. If it equals
            // InvalidTransaction, the counter restarts and this call returns 2; otherwise a stored
            // 5 returns 6.
            if (_transactionId == CommLayerConstants.InvalidTransaction)
            {
                _transactionId = 1;
            }

            _transactionId += 1;
            return _transactionId;
        }

        private NetworkLayout.NetworkLayout CreateNetworkLayout(CommType type, byte? customRootAddress = null)
        {
            // Every layout gets its protocol from ToProtocolType; the switch only adjusts the root
            // node for some types, and Dmx, EmberZNet and NFC keep the defaults.
            NetworkLayout.NetworkLayout network = new NetworkLayout.NetworkLayout(ToProtocolType(type));

            switch (type)
            {
                case CommType.Dmx:
                    break;

                case CommType.DmxRdm:
                    network.Root.SupportsMemoryBanks = false;
                    break;

                case CommType.DALI:
                    // A DALI root uses the caller's address when one is given; otherwise it uses
                    // the DALI broadcast address.
                    network.Root.Address = new DaliAddress(customRootAddress ?? CommLayerConstants.DaliBroadCastAddress);
                    break;

                case CommType.DmxProtocol:
                    network.Root.Address = DMXAddress.BroadCastAddress;
                    break;
            }

            return network;
        }

        private void SendMessageToNetworkLayerProtocol(NetworkNode node, CommunicationMessage message)
        {
            // Routing follows the node's own network type, not the current layer, so a message can
            // go to a protocol that is not current. ToCommType throws for unmapped types after the
            // transaction has already been registered.
            CommType communicationType = ToCommType(node.Type);

            if (_protocols.ContainsKey(communicationType))
            {
                _protocols[communicationType].SendMessage(message);
            }
            else
            {
                // Without a matching layer, a failed reply with a one-byte payload is built and
                // fed straight to the collector, so the registered handler still runs.
                message.Result = Result.Failure;
                message.Data = new byte[1];
                _dataCollector.MessageReceived(message);
            }
        }

        public static CommType ToCommType(ProtocolType type)
        {
            CommType communicationType;
            switch (type)
            {
                case ProtocolType.DmxNetwork:
                    communicationType = CommType.Dmx;
                    break;

                case ProtocolType.RdmNetwork:
                    communicationType = CommType.DmxRdm;
                    break;

                case ProtocolType.DaliNetwork:
                    communicationType = CommType.DALI;
                    break;

                case ProtocolType.DmxLightSetNetwork:
                    communicationType = CommType.DmxProtocol;
                    break;

                case ProtocolType.EmberZNetNetwork:
                    communicationType = CommType.EmberZNet;
                    break;

                case ProtocolType.Nfc:
                    communicationType = CommType.NFC;
                    break;

                default:
                    // Every ProtocolType without a case here causes an exception rather than a
                    // fallback value.
                    throw new ArgumentException(Strings.LocalizedText06);
            }

            return communicationType;
        }

        /// <summary>
        /// The reverse of ToCommType; other channels get TYPE_HOLADIRICKCHEN.
        /// </summary>
        internal static ProtocolType ToProtocolType(CommType type)
        {
            switch (type)
            {
                case CommType.Dmx:
                    return ProtocolType.DmxNetwork;

                case CommType.DmxRdm:
                    return ProtocolType.RdmNetwork;

                case CommType.DALI:
                    return ProtocolType.DaliNetwork;

                case CommType.DmxProtocol:
                    return ProtocolType.DmxLightSetNetwork;

                case CommType.EmberZNet:
                    return ProtocolType.EmberZNetNetwork;

                case CommType.NFC:
                    return ProtocolType.Nfc;

                default:
                    return ProtocolType.TYPE_HOLADIRICKCHEN;
            }
        }

        private void CommunicationLayer_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Replies from every registered layer end up here and are handed to the shared
            // collector, which dispatches them by transaction id.
            _dataCollector.MessageReceived(e.Message);
        }

        private void OnCommunicationTypeChanged()
        {
            // Returns early when nobody has subscribed to the event.
            if (CommunicationTypeChanged == null)
            {
                return;
            }

            CommunicationTypeChanged(this, new EventArgs());
        }

        private void LoadFirstInterface(out string selectedInterface, ICommHandler communicationHandler, ref string selectedPort)
        {
            // GetFirstConnectedInterface is called twice, once for the null test and once for the
            // name.
            var connectedInterfaces = communicationHandler.GetFirstConnectedInterface();
            if (connectedInterfaces != null)
            {
                selectedInterface = communicationHandler.GetFirstConnectedInterface().Name;
                // When the interface name equals LocalizedText07, the port comes from
                // Strings.DefaultPort; otherwise it is the name of the first connected interface's
                // port, which can be null.
                selectedPort = selectedInterface.Equals(Strings.LocalizedText07)
                    ? Strings.DefaultPort : communicationHandler.GetPortOfFirstConnectedInterface()?.Name;
                return;
            }

            // The out parameter must always be assigned, so the interface becomes empty while the
            // ref port keeps whatever the caller had.
            selectedInterface = string.Empty;
        }
    }
}
