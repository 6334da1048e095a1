using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.CapabilitiesModule
{
    /// <summary>
    /// Test double of a bus handler: records every message and, when Answer is set, acknowledges
    /// it like a bus would, one at a time and in the order sent.
    /// </summary>
    internal class BusHandlerDouble : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly BlockingCollection<CommunicationMessage> Sent = new BlockingCollection<CommunicationMessage>();
        public bool Answer = true;

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public void Send(CommunicationMessage message)
        {
            Sent.Add(message);
            if (!Answer) return;
            Thread.Sleep(20);
            message.Result = Result.OK;
            _answers.Enqueue(message);
            MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
        }

        public CommunicationMessage GetLastMessage() => _answers.TryDequeue(out var m) ? m : null;
        public bool IsUsbInterfaceDetected() => true;
        public ItemValue[] GetConnectedPorts() => new ItemValue[0];
        public bool FindSelectedPort(string selectedPort, string selectedInterface) => false;
        public ItemValue GetFirstConnectedInterface() => null;
        public ItemValue GetPortOfFirstConnectedInterface() => null;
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
}
