using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.CommLayer
{
    /// <summary>
    /// Test double of a channel's handler: answers every message at once (DC/command echoed in the
    /// data), or after Gate opens, and records what it was sent.
    /// </summary>
    internal class FakeCommHandler : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly List<CommunicationMessage> Sent = new List<CommunicationMessage>();
        public ManualResetEventSlim Gate = new ManualResetEventSlim(true);
        public ItemValue[] Ports = new ItemValue[0];
        public bool Detected;

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public void Send(CommunicationMessage message)
        {
            Gate.Wait(5000);
            lock (Sent) Sent.Add(message);
            message.Data = new[] { (byte)(message.Cmd?[0] ?? message.DC) };
            message.Result = Result.OK;
            _answers.Enqueue(message);
            MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
        }

        public CommunicationMessage GetLastMessage() => _answers.TryDequeue(out var m) ? m : null;
        public bool IsUsbInterfaceDetected() => Detected;
        public ItemValue[] GetConnectedPorts() => Ports;
        public bool FindSelectedPort(string selectedPort, string selectedInterface) => selectedInterface == "Saved" && selectedPort == "COM9";
        public ItemValue GetFirstConnectedInterface() => new ItemValue { Name = "First" };
        public ItemValue GetPortOfFirstConnectedInterface() => Ports[0];
        public CommunicationSetting Settings { get; set; }
        public bool SniffingAvailable => false;
        public bool CanCommunicateWithNetworkNode(NetworkNode node) => true;
        public VirtualDeviceProperties GetVirtualDeviceProperties() => null;
        public Commands GetCommands() => new Commands();
        public List<string> GetDeviceAddresses() => new List<string>();
        public string GetApplication() => null;
        public string GetApplicationUniqueId() => null;
        public string GetVersion() => null;
        public byte? GetHardwareVersion() => null;
        public void ShowSettingsWindow() { }
        public InterfaceConnectionStatus Connect() => InterfaceConnectionStatus.Success;
        public bool Disconnect() => true;
        public void AbortCommunication() { }
        public ConnectionStatus GetConnectionStatus() => null;
        public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port) => null;
        public void Dispose() { }
    }

    /// <summary>A handler that can also set addresses; it reports each request as done at once.</summary>
    internal class FakeAddressingHandler : FakeCommHandler, IAddressing
    {
        public NetworkAddress AddressSetTo;
        public event EventHandler<ResultEventArgs> AllAddressesReset;
        public event EventHandler<ResultEventArgs> AddressReset;
        public event EventHandler<ResultEventArgs> AddressSet;

        public void ResetAllAddresses(NetworkNode rootNode) { }
        public void ResetAddress(NetworkNode nodeToReset) { }

        public void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet)
        {
            AddressSetTo = addressToSet;
            AddressSet?.Invoke(this, new ResultEventArgs(false, null, null));
        }
    }
}
