using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DatabaseHandler;
using DeviceLayerInterface;
using DevLayer;
using DevLayer.Activity;
using DevLayer.Activity.Content;
using NetworkLayout;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.DevLayerParts
{
    /// <summary>
    /// The device layer on the DALI channel of the communication manager, whose handler here is a
    /// double answering memory-bank reads from the banks of the gear it holds. Devices are looked up
    /// in the device database shipped with 078 (LED25 DALI, version 1, has no features; LED40 DALI,
    /// version 2, has three).
    /// </summary>
    [Collection("CommunicationManager")]
    public class DevLayerTests
    {
        private const string Led25Map = "<MemoryMap BigEndian=\"true\"><DataContainer DC=\"0\" DCName=\"MB0\"><Item Identifier=\"Gtin\" Addr=\"0x03\" Size=\"6\" Count=\"1\" /></DataContainer><DataContainer DC=\"1\" DCName=\"MB1\"><Item Identifier=\"OperatingHours\" Addr=\"0x03\" Size=\"2\" Count=\"2\" /></DataContainer></MemoryMap>";

        private static GearHandler DaliChannel()
        {
            SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
            var handler = new GearHandler();
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, handler);
            manager.SwitchToProtocol(CommType.DALI);
            return handler;
        }

        private static DeviceNode Gear(byte address, string name, string version = "1.0")
        {
            var node = new DeviceNode(ProtocolType.DALI) { Address = new DaliAddress(address), Name = name, Version = version, NodeInfo = new DaliNodeInfo() };
            node.NameRead = node.VersionRead = true;
            CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root.AddNode(node);
            return node;
        }

        private static T Take<T>(BlockingCollection<T> items)
        {
            Assert.True(items.TryTake(out var item, 5000), "no answer within 5 s");
            return item;
        }

        [Fact]
        public void GearOfTheBusAreLoadedWithTheirDatabasePropertiesAndOneIsSelected()
        {
            DaliChannel();
            var first = Gear(0, "LED25 DALI");
            Gear(1, "LED25 DALI");
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            int loaded = 0, selected = 0;
            layer.DevicesLoaded += (s, e) => loaded++;
            layer.DeviceSelectedEvent += (s, e) => selected++;

            layer.LoadDevices(CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root, ApplicationProfile.Expert);
            layer.SetSelectedDevice(first);

            var devices = layer.GetPhysicalDevices();
            Assert.Equal((1, 2, 1), (loaded, devices.Count, selected));
            var device = (Device)layer.SelectedDevice;
            Assert.Same(first, device.Node);
            Assert.Equal(Led25Map, device.MbContent);
            var p = (DeviceProperties)device.DeviceProperties;
            Assert.Equal("5 2 1 True", $"{p.MinimumDimLevel} {p.DaliMajorVersion} {p.DaliMinorVersion} {p.AccessLevelRequired}");
            Assert.Equal(MemorybankType.SinglePackage, first.MemorybankType);
            Assert.True(first.IsInitialized);
        }

        [Fact]
        public void AGearIsLoadedWithItsFeaturesTheirParametersAndItsAccessLevels()
        {
            DaliChannel();
            var gear = Gear(7, "LED40 DALI", "2.0");
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();

            layer.LoadDevices(gear, ApplicationProfile.Expert);

            var device = (Device)layer.GetPhysicalDevices().Single();
            Assert.Equal(new[] { "AdditionalLightOutput/2", "DevInfo/1", "MinDimLevel/1" }, device.Features.Select(f => $"{f.FeatureId}/{f.FeatureVersion}{f.FeatureIdExtension}"));
            Assert.True(device.HasFeature("MinDimLevel", null));
            var p = (DeviceProperties)device.DeviceProperties;
            Assert.Equal("150 700 350 True True", $"{p.AocMinCurrent} {p.AocMaxCurrent} {p.AocDefaultValue} {p.SupportsZentevikTraceability} {p.FirmwareUpdateUsingUuFileEnabled}");
            Assert.Equal("2 FwUpd02", $"{device.FirmwareUpdateAccessLevel.LevelId} {System.Text.Encoding.ASCII.GetString(device.FirmwareUpdateAccessLevel.Password.PasswordBytes)}");
            Assert.Equal("Svc0002", System.Text.Encoding.ASCII.GetString(global::CapabilitiesModule.AccessControl.LevelsByName["Mandatory"].Password.PasswordBytes));
            Assert.True(gear.IsInitialized);
        }

        [Fact]
        public void AFieldOfAGearIsReadByNameThroughTheLoadedMemoryMap()
        {
            var handler = DaliChannel();
            var gear = Gear(3, "LED25 DALI");
            handler.Banks[(3, 1)] = new byte[] { 4, 0, 0x55, 0x01, 0x02, 0x03, 0x04 };
            handler.Banks[(3, 0)] = new byte[] { 8, 0, 0, 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC };
            var file = Path.GetTempFileName();
            File.WriteAllText(file, Led25Map);
            var loader = global::DevLayer.DeviceLayer.GetInstance.MemBankLoader;
            var replies = new BlockingCollection<byte[]>();

            ((MemoryBankLoader)loader).LoadMbFileAsCustom(file, false);
            loader.CurrentMemoryLayout = MemoryLayoutSwitch.Custom;
            Assert.True(loader.DataContainerRead(gear, "MB1", "OperatingHours", (s, e) => replies.Add(e.CommunicationMessage.Data)));
            // Big-endian items come back in host order, item by item.
            Assert.Equal(new byte[] { 0x02, 0x01, 0x04, 0x03 }, Take(replies));
            // The default MB0 layout is used again once the preferred layout is active.
            loader.LoadDefaultMb0();
            loader.CurrentMemoryLayout = MemoryLayoutSwitch.Preferred;
            Assert.True(loader.DataContainerRead(gear, "MB0", "Gtin", (s, e) => replies.Add(e.CommunicationMessage.Data)));
            Assert.Equal(new byte[] { 0xBC, 0x9A, 0x78, 0x56, 0x34, 0x12 }, Take(replies));
            Assert.False(loader.DataContainerRead(gear, "MB1", "OperatingHours"));
            File.Delete(file);
        }

        [Fact]
        public void AWriteWhoseLengthDiffersFromTheFieldIsNotSent()
        {
            var handler = DaliChannel();
            var gear = Gear(4, "LED25 DALI");
            var loader = global::DevLayer.DeviceLayer.GetInstance.MemBankLoader;
            loader.LoadMbFileAsPreferred(Led25Map, false, MbFileSource.FromXml);
            loader.CurrentMemoryLayout = MemoryLayoutSwitch.Preferred;

            Assert.False(loader.DataContainerWriteArray(gear, "MB1", "OperatingHours", new byte[] { 1, 2, 3 }));
            Assert.True(loader.DataContainerWriteArray(gear, "MB1", "OperatingHours", new byte[] { 1, 2, 3, 4 }));
            Assert.True(handler.Written.TryTake(out var written, 5000));
            Assert.Equal("1 3 01-02-03-04", $"{written.DC} {written.Addr} {BitConverter.ToString(written.Data)}");
        }

        [Fact]
        public void CommunicationIsFinalizedWithoutLevelsToResetAndInitializationEndsAtTheHiddenLookup()
        {
            DaliChannel();
            var gear = Gear(5, "LED25 DALI");
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            layer.LoadDevices(gear, ApplicationProfile.Expert);
            var device = layer.GetPhysicalDevices().Single();
            var finalized = new BlockingCollection<StatusEventArgs>();
            device.CommFinalizationDone += (s, e) => finalized.Add(e);
            // No level to reset: communication is closed at once (the reset's unlock writes
            // complete only when their replies come back in order).
            global::CapabilitiesModule.AccessControl.Levels = null;

            device.FinalizeCommunication();

            Assert.True(Take(finalized).Result);
            var e2 = Assert.Throws<NotSupportedException>(() => device.InitializeCommunication(ReadWriteStatus.Read));
            Assert.Equal("ValueSource.rn(0)", e2.Message);
        }

        [Fact]
        public void IdentifyingClearsTheDevicesAndEndsAtTheHiddenLookupOfTheStrategy()
        {
            DaliChannel();
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            layer.LoadDevices(Gear(6, "LED25 DALI"), ApplicationProfile.Expert);
            var storage = new IdentifyStorage { CommunicationManager = CommunicationManager.Instance, DevLayer = layer };
            var activity = new IdentifyDeviceActivity(storage, false, false, ApplicationProfile.Expert);

            var e = Assert.Throws<NotSupportedException>(() => activity.Run());

            Assert.Equal("ValueSource.rn(0)", e.Message);
            Assert.Empty(layer.GetPhysicalDevices());
            Assert.Equal(nameof(IdentifyDeviceActivityStep.Initiate), storage.Step);
        }

        [Fact]
        public void IdentifyingWithoutCommunicationManagerIsLoggedAndRefused()
        {
            var storage = new IdentifyStorage();
            var activity = new IdentifyDeviceActivity(storage, false, false, ApplicationProfile.Expert);
            var logged = new List<LoggableEventArgs.Levels>();
            activity.LoggableEvent += (s, e) => logged.Add(e.Level);

            Assert.Throws<NullReferenceException>(() => activity.Run());
            Assert.Equal(LoggableEventArgs.Levels.Error, Assert.Single(logged));
        }

        [Fact]
        public void AGearLoadedAgainKeepsItsFeatures()
        {
            DaliChannel();
            var gear = Gear(10, "LED40 DALI", "2.0");
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            layer.LoadDevices(gear, ApplicationProfile.Expert);

            layer.LoadDevices(gear, ApplicationProfile.Expert);

            Assert.Equal(3, layer.GetPhysicalDevices().Single().Features.Count);
        }

        [Fact]
        public void AResetSelectionCanSelectTheSameGearAgain()
        {
            DaliChannel();
            var gear = Gear(8, "LED25 DALI");
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            layer.LoadDevices(gear, ApplicationProfile.Expert);
            layer.SetSelectedDevice(gear);

            layer.ResetSelectedDevice();
            layer.SetSelectedDevice(gear);

            Assert.Same(gear, layer.SelectedDevice?.Node);
        }

        [Fact]
        public void OneGearPassesTheComparisonOfACommissionAllRunWithVerification()
        {
            DaliChannel();
            var layer = global::DevLayer.DeviceLayer.GetInstance;
            layer.ClearDevices();
            layer.LoadDevices(Gear(9, "LED25 DALI"), ApplicationProfile.Expert);
            var storage = new RunStorage { DevLayer = layer };
            var activity = new IdenticalDeviceComparisonActivity(storage, false);
            IMessagePurpose purpose = null;
            activity.Done += (s, e) => purpose = e.Purpose;

            activity.Run();

            Assert.IsType<SuccessPurpose>(purpose);
        }

        [Fact]
        public void WaitingForADeviceAfterAnEarlierFailureStillEnds()
        {
            DaliChannel();
            var storage = new RunStorage { CommunicationManager = CommunicationManager.Instance, EarlierActivityFailed = true };
            var activity = new WaitForDeviceActivity(storage, false);
            var done = new List<IMessagePurpose>();
            activity.Done += (s, e) => done.Add(e.Purpose);

            activity.Run();

            Assert.IsType<SuccessPurpose>(Assert.Single(done));
        }

        // A cancel while the reader still waits for a tag aborts the initialization, which then ends as cancelled.
        [Fact]
        public void CancellingDuringInitializationAbortsItAndEndsAsCancel()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var reader = new Tests.SecurityTests.InitBus { Aborted = new System.Threading.ManualResetEventSlim() };
            manager.InitProtocol(CommType.NFC, reader);
            manager.SwitchToProtocol(CommType.NFC);
            var storage = new InitStorage { CommunicationManager = manager };
            var activity = new InitializeNfcCommunicationActivity(storage, false);
            var done = new BlockingCollection<IMessagePurpose>();
            activity.Done += (s, e) => done.Add(e.Purpose);

            activity.Run();
            storage.UserAction = UserAction.Cancel;

            Assert.IsType<CancelPurpose>(Take(done));
        }

        /// <summary>The workflow storage as the comparison and wait activities see it.</summary>
        private class RunStorage : IIdenticalDeviceComparisonActivityContent, IWaitForDeviceActivityBaseContent
        {
            public event EventHandler StorageChangedEvent;
            public UserAction UserAction { get; set; }
            public bool EarlierActivityFailed { get; set; }
            public ExitCode LastExitCode { get; set; }
            public Tuple<string, string> StepAndGuiMessage { get; set; }
            public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
            public void SetCurrentStep(string step) { }
            public void SetStepResult(string step, object result) { }
            public ICommunicationManager CommunicationManager { get; set; }
            public CommType CommunicationType => CommType.DALI;
            public IDeviceLayer DevLayer { get; set; }
            public bool CommissionAll => true;
            public bool MultipleDeviceConfiguring => true;
            public bool WriteAndVerify => true;
        }

        /// <summary>The workflow storage as the identify activity sees it.</summary>
        private class IdentifyStorage : IIdentifyDeviceActivityContent
        {
            public event EventHandler StorageChangedEvent;
            public UserAction UserAction { get; set; }
            public bool EarlierActivityFailed { get; set; }
            public ExitCode LastExitCode { get; set; }
            public Tuple<string, string> StepAndGuiMessage { get; set; }
            public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
            public string Step;
            public void SetCurrentStep(string step) => Step = step;
            public ICommunicationManager CommunicationManager { get; set; }
            public CommType CommunicationType => CommType.DALI;
            public byte? CommunicationAddress => null;
            public IDeviceLayer DevLayer { get; set; }
            public bool CommissionAll => false;
            public bool MultipleDeviceConfiguring => false;
            public SupportedDevicesCollection SupportedDevicesCollection => null;
            public IDictionary<string, string> UnsupportedDevices { get; } = new Dictionary<string, string>();
            public IDevice ReadDevice { get; set; }
            public IDevice WriteDevice { get; set; }
        }

        /// <summary>The workflow storage as the communication initialization sees it.</summary>
        private class InitStorage : ActivitiesInterfaceTests.Content, IInitializeFinalizeCommunicationActivityContent
        {
            public ICommunicationManager CommunicationManager { get; set; }
            public CommType CommunicationType => CommType.NFC;
            public ReadWriteStatus ReadWriteStatus => ReadWriteStatus.Read;
            public bool EnableDeviceSideAuthentication => true;
            public IDevice WriteDevice => null;
            public List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }
            public List<string> UniqueDeviceIds { get; } = new List<string>();
            public uint BatchProgress { get; set; }
        }

        /// <summary>
        /// Double of the DALI channel's handler: answers a memory-bank read from the banks of the gear
        /// (by short address and bank number) and records writes.
        /// </summary>
        private class GearHandler : MemoryBankBus
        {
            public new readonly ConcurrentDictionary<(byte, ushort), byte[]> Banks = new ConcurrentDictionary<(byte, ushort), byte[]>();
            public readonly BlockingCollection<CommunicationMessage> Written = new BlockingCollection<CommunicationMessage>();

            public override void Send(CommunicationMessage message)
            {
                if (message.Type == MessageType.DataContainerWrite)
                {
                    Written.Add(message);
                }
                else if (Banks.TryGetValue((((DaliAddress)message.Node.Address).Address, message.DC), out var bank))
                {
                    message.Data = bank.Skip(message.Addr).Take(message.NrOfBytes).ToArray();
                }
                message.Result = Result.OK;
                Reply(message);
            }
        }
    }
}
