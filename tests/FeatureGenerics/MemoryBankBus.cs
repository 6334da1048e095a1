using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.FeatureGenericsTests
{
    /// <summary>
    /// Test double of a channel's handler, shared by the test folders: one device's memory banks.
    /// Reads answer the stored bytes, writes store them; banks listed in Failing answer with a
    /// failure; a command read listed in CommandAnswers answers that byte. Each answer takes a bus
    /// frame's time, as on a real bus, so replies reach the scripts in the order they were sent; a
    /// request to an address listed in Late is answered after a longer pause. Every message is kept
    /// in Sent; with Answer off none is answered. A double that answers otherwise overrides Send and
    /// hands its answer on with Reply.
    /// </summary>
    internal class MemoryBankBus : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly Dictionary<ushort, byte[]> Banks = new Dictionary<ushort, byte[]>();
        public readonly List<string> Writes = new List<string>();
        public readonly HashSet<ushort> Failing = new HashSet<ushort>();
        public readonly Dictionary<int, byte> CommandAnswers = new Dictionary<int, byte>();
        public readonly HashSet<byte> Late = new HashSet<byte>();
        public readonly BlockingCollection<CommunicationMessage> Sent = new BlockingCollection<CommunicationMessage>();
        public bool Answer = true;
        /// <summary>Writes records commands too ("command:data") and banks as "bank/address:data" rather than "address:data".</summary>
        public bool WritesWithBank;
        /// <summary>A read of a bank listed in Failing answers its failure with no data, as a device that stopped replying.</summary>
        public bool FailuresCarryNoData;

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public virtual void Send(CommunicationMessage message)
        {
            Sent.Add(message);
            if (!Answer) return;
            Thread.Sleep(Late.Contains(message.Addr) ? 200 : 10);
            lock (Banks)
            {
                if (!Banks.ContainsKey(message.DC)) Banks[message.DC] = new byte[256];
                var bank = Banks[message.DC];
                if (message.Type == MessageType.CmdWrite && WritesWithBank)
                    Writes.Add($"{message.Cmd[0]:X}:{BitConverter.ToString(message.Data)}");
                else if (message.Type == MessageType.CmdRead && CommandAnswers.TryGetValue(message.Cmd[0], out var answer))
                    message.Data = new[] { answer };
                else if (message.Type == MessageType.DataContainerWrite)
                {
                    Array.Copy(message.Data, 0, bank, message.Addr, message.Data.Length);
                    Writes.Add((WritesWithBank ? $"{message.DC:X4}/" : "") + $"{message.Addr:X2}:{BitConverter.ToString(message.Data)}");
                }
                else if (!FailuresCarryNoData || !Failing.Contains(message.DC))
                {
                    message.Data = new byte[message.NrOfBytes];
                    Array.Copy(bank, message.Addr, message.Data, 0, message.NrOfBytes);
                }

                message.Result = Failing.Contains(message.DC) ? Result.Failure : Result.OK;
            }

            Reply(message);
        }

        protected void Reply(CommunicationMessage message)
        {
            _answers.Enqueue(message);
            MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
        }

        public CommunicationMessage GetLastMessage() => _answers.TryDequeue(out var m) ? m : null;
        public CommunicationSetting Settings { get; set; }
        public bool SniffingAvailable => false;
        public virtual bool IsUsbInterfaceDetected() => false;
        public virtual ItemValue[] GetConnectedPorts() => new ItemValue[0];
        public virtual bool FindSelectedPort(string selectedPort, string selectedInterface) => false;
        public virtual ItemValue GetFirstConnectedInterface() => null;
        public virtual ItemValue GetPortOfFirstConnectedInterface() => null;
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
