using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.FeatureComBox
{
    /// <summary>
    /// Test double of a channel's handler: one device's memory banks; reads answer the stored bytes.
    /// The communication layer hands each answer on in its own thread, so a request listed in Late
    /// is answered after a pause, the way a bus answers one frame after another.
    /// </summary>
    internal sealed class ComBoxBus : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly Dictionary<ushort, byte[]> Banks = new Dictionary<ushort, byte[]>();
        public readonly HashSet<byte> Late = new HashSet<byte>();

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public void Send(CommunicationMessage message)
        {
            if (Late.Contains(message.Addr)) Thread.Sleep(200);
            message.Data = new byte[message.NrOfBytes];
            Array.Copy(Banks[message.DC], message.Addr, message.Data, 0, message.NrOfBytes);
            message.Result = Result.OK;
            _answers.Enqueue(message);
            MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
        }

        public CommunicationMessage GetLastMessage() => _answers.TryDequeue(out var m) ? m : null;
        public CommunicationSetting Settings { get; set; }
        public bool SniffingAvailable => false;
        public bool IsUsbInterfaceDetected() => false;
        public ItemValue[] GetConnectedPorts() => new ItemValue[0];
        public bool FindSelectedPort(string selectedPort, string selectedInterface) => false;
        public ItemValue GetFirstConnectedInterface() => null;
        public ItemValue GetPortOfFirstConnectedInterface() => null;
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
