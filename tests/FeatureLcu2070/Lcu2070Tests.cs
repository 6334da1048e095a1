using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureLcu2070;
using NetworkLayout;
using Utility.EventArgs;
using Xunit;

#pragma warning disable CS0067 // events of the interface the test does not raise
namespace Tests.FeatureLcu2070
{
    /// <summary>Test double of the DALI handler: one device's memory banks.</summary>
    internal sealed class Banks : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly Dictionary<ushort, byte[]> Memory = new Dictionary<ushort, byte[]>();
        public readonly List<string> Writes = new List<string>();
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;

        public void Send(CommunicationMessage message)
        {
            lock (Memory)
            {
                if (!Memory.ContainsKey(message.DC)) Memory[message.DC] = new byte[256];
                if (message.Type == MessageType.DataContainerWrite)
                {
                    Array.Copy(message.Data, 0, Memory[message.DC], message.Addr, message.Data.Length);
                    Writes.Add($"{message.DC:X4}/{message.Addr:X2}:{BitConverter.ToString(message.Data)}");
                }
                else
                {
                    message.Data = new byte[message.NrOfBytes];
                    Array.Copy(Memory[message.DC], message.Addr, message.Data, 0, message.NrOfBytes);
                }
                message.Result = Result.OK;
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

    [Collection("CommunicationManager")]
    public class Lcu2070Tests
    {
        [Fact]
        public void GroupSettingsAreWrittenAndStoredAndReadBackFromTheDevice()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new Banks();
            manager.InitProtocol(CommType.DALI, bus);
            var node = manager.GetNetworkLayout(CommType.DALI).Root;
            var plugin = new global::FeatureLcu2070.FeatureLcu2070();
            var model = (Lcu2070ViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("Lcu2070FeatureScript", manager);
            handler.ReadNode = handler.WriteNode = node;
            model.RedGroupSettings.Value = 1;
            model.GreenGroupSettings.Value = 7;
            model.YellowGroupSettings.Value = 9;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            bus.Memory[0x6445] = new byte[] { 0, 0, 4, 3, 0, 2, 9, 0 };
            handler.TempModel = (Lcu2070ViewModelData)model.Clone();
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            // Green 7 is no option and was corrected to 0; the store command follows the values.
            byte checksum = Utility.Calculation.CalculateCheckSum(new byte[] { 1 }, new byte[] { 0x75 });
            Assert.Equal(new[] { "6445/02:55", "6445/02:01-00-00-00-09", "643D/02:55", $"643D/0B:01-75-{checksum:X2}", "643D/02:FF", "6445/02:FF" }, bus.Writes);
            var temp = (Lcu2070ViewModelData)handler.TempModel;
            Assert.Equal(new byte[] { 4, 3, 2, 9 }, new[] { temp.RedGroupSettings.Value, temp.PurpleGroupSettings.Value, temp.GreenGroupSettings.Value, temp.YellowGroupSettings.Value });
        }
    }
}
