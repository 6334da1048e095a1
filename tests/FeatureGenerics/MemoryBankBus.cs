using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.FeatureGenerics
{
    /// <summary>
    /// Test double of a channel's handler: one device's memory banks. Reads answer the stored
    /// bytes, writes store them; banks listed in Failing answer with a failure. Each answer takes a
    /// bus frame's time, as on a real bus, so replies reach the scripts in the order they were sent.
    /// </summary>
    internal sealed class MemoryBankBus : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly Dictionary<ushort, byte[]> Banks = new Dictionary<ushort, byte[]>();
        public readonly List<string> Writes = new List<string>();
        public readonly HashSet<ushort> Failing = new HashSet<ushort>();

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public void Send(CommunicationMessage message)
        {
            System.Threading.Thread.Sleep(10);
            lock (Banks)
            {
                if (!Banks.ContainsKey(message.DC)) Banks[message.DC] = new byte[256];
                var bank = Banks[message.DC];
                if (message.Type == MessageType.DataContainerWrite)
                {
                    Array.Copy(message.Data, 0, bank, message.Addr, message.Data.Length);
                    Writes.Add($"{message.Addr:X2}:{BitConverter.ToString(message.Data)}");
                }
                else
                {
                    message.Data = new byte[message.NrOfBytes];
                    Array.Copy(bank, message.Addr, message.Data, 0, message.NrOfBytes);
                }

                message.Result = Failing.Contains(message.DC) ? Result.Failure : Result.OK;
            }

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
