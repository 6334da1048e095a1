using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDtlUnlock;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility.EventArgs;
using Xunit;

#pragma warning disable CS0067 // events of the interface the test does not raise
namespace Tests.FeatureDtlUnlock
{
    /// <summary>Test double of the DALI handler: one device's memory banks and command answers.</summary>
    internal sealed class Device : ICommHandler
    {
        private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
        public readonly Dictionary<ushort, byte[]> Memory = new Dictionary<ushort, byte[]>();
        public readonly Dictionary<int, byte> CommandAnswers = new Dictionary<int, byte>();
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
                if (message.Type == MessageType.CmdWrite)
                    Writes.Add($"{message.Cmd[0]:X}:{BitConverter.ToString(message.Data)}");
                else if (message.Type == MessageType.CmdRead)
                    message.Data = new[] { CommandAnswers[message.Cmd[0]] };
                else if (message.Type == MessageType.DataContainerWrite)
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
    public class DtlUnlockTests
    {
        [Fact]
        public void OnlyEqualTemperatureLimitsShowTheFeatureWithTheDeviceValues()
        {
            var plugin = new global::FeatureDtlUnlock.FeatureDtlUnlock();
            var model = (DtlUnlockViewModel)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties { MaxStopDim = 5, MaxShutDown = 5, UnlockCommand = 1, LockStatus = 0 }, model);

            Assert.True(model.FeatureEnabled);
            Assert.Equal(((byte)1, (byte)0), (model.UnlockCommandValue.Value, model.LockStatusValue.Value));
            plugin.InitializeViewModel(new DeviceProperties { MaxStopDim = 5, MaxShutDown = 6 }, model);
            Assert.False(model.FeatureEnabled);
        }

        [Fact]
        public void UnlockCommandIsWrittenAndBothValuesAreReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var device = new Device();
            manager.InitProtocol(CommType.DALI, device);
            var plugin = new global::FeatureDtlUnlock.FeatureDtlUnlock();
            var model = (DtlUnlockViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("ResourceStrings.GetString(17626)", manager);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            model.UnlockCommandValue.Value = 1;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var written, 5000) && written.Result);
            device.Memory[4][4] = 3;
            handler.TempModel = (DtlUnlockViewModelData)model.Clone();
            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "0004/02:55", "0004/03:01", "0004/02:FF" }, device.Writes);
            var temp = (DtlUnlockViewModelData)handler.TempModel;
            Assert.Equal(((byte)1, (byte)1), (temp.UnlockCommandValue.Value, temp.LockStatusValue.Value));
            Assert.True(model.IsUnlockStatusAvailable);
        }
    }
}
