using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using NetworkLayout;
using Utility.EventArgs;
using Xunit;

#pragma warning disable CS0067 // events of the interface the test does not raise
namespace Tests.FeatureInterfaceSelection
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
    public class InterfaceSelectionTests
    {
        [Fact]
        public void DeviceCapabilitiesPickTheInterfaceAndFlagUnsupportedOnes()
        {
            var plugin = new global::FeatureInterfaceSelection.FeatureInterfaceSelection();
            var model = (InterfaceSelectionViewModel)plugin.GetViewModel(1);

            plugin.InitializeViewModel(new DeviceProperties { SupportsMinDimLevel = true, SupportsAmpDim = false, SupportsLineSwitch = true }, model);
            Assert.Equal(1, model.SelectedInterface.Value);
            Assert.True(model.IsValid);

            model.SelectedInterface.Value = 3;

            Assert.Equal(ParameterStatus.UnverifiableHighLimit, model.SelectedInterface.Status);
            Assert.Equal("The device does not support AmpDim.", model.SelectedInterface.StatusMessage);
        }

        [Fact]
        public void InterfaceAndDimmingCurveAreWrittenAndReadBack()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var device = new Device();
            manager.InitProtocol(CommType.DALI, device);
            var plugin = new global::FeatureInterfaceSelection.FeatureInterfaceSelection();
            var model = (InterfaceSelectionViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataWritten += (s, e) => done.Add(e);
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("InterfaceSelectionScript", manager);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            model.SelectedDimmingCurve.Value = 1;

            handler.WriteConfiguration();
            Assert.True(done.TryTake(out var first, 5000) && done.TryTake(out var second, 5000) && first.Result && second.Result);
            device.Memory[0xCB6A][0x0D] = 9;
            device.CommandAnswers[0x600EE] = 1;
            handler.TempModel = (InterfaceSelectionViewModelData)model.Clone();
            handler.ReadConfiguration();
            for (int i = 0; i < 2; i++)
            {
                Assert.True(done.TryTake(out var read, 5000) && read.Result);
                handler.HandleFeatureDataReceived(read.FeatureName);
            }

            Assert.Equal(new[] { "CB6A/02:55", "CB6A/0D:00", "CB6A/02:FF", "101:01", "600E3:00" }, device.Writes);
            var temp = (InterfaceSelectionViewModelData)handler.TempModel;
            Assert.Equal((-1, 1), (temp.SelectedInterface.Value, temp.SelectedDimmingCurve.Value));
        }
    }
}
