using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using NetworkLayout;
using Security;
using Security.Activity;
using Security.Factory;
using SecurityInterface;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

#pragma warning disable CS0067, CS0618 // events the doubles do not raise; SetCommunicationManagerInstance is kept for tests
namespace Tests.SecurityTests
{
    /// <summary>The workflow storage as the WELVILOR activities read it.</summary>
    internal sealed class WelvilorStorage : ActivitiesInterfaceTests.Content, IHandleWelvilorActivityContent
    {
        public OemWriteProtection OemWriteProtection { get; set; }
        public List<IFeatureSettings> ConvertedFeatureConfigFileData { get; } = new List<IFeatureSettings>();
        public ICommunicationManager CommunicationManager { get; set; }
        public IDevice WriteDevice { get; set; }
        public List<IFeatureInfo> FeatureInfos { get; } = new List<IFeatureInfo>();
        public Dictionary<IDevice, LinkedList<IMasterFeatureHandler>> DeviceFeatures { get; } = new Dictionary<IDevice, LinkedList<IMasterFeatureHandler>>();
    }

    /// <summary>The device to write: its node and feature list.</summary>
    internal sealed class WriteDevice : IDevice
    {
        public event EventHandler DeviceInitializedEvent;
        public event EventHandler<DataChangedEventArgs> DiagnosticsReadDone;
        public event EventHandler AccessLevelSet;
        public event EventHandler<StatusEventArgs> CommInitializationDone;
        public event EventHandler<StatusEventArgs> CommFinalizationDone;
        public event EventHandler FinalizeMemorybankWriteDone;
        public NetworkNode Node { get; set; }
        public string DisplayName => null;
        public string Version => null;
        public string TwelveNC => null;
        public string MbContent => null;
        public List<IFeatureSettings> Features { get; } = new List<IFeatureSettings>();
        public string DiagnosticsFileContent => null;
        public IDeviceProperties DeviceProperties { get; } = new DeviceProperties();
        public void AbortLoadDevices() { }
        public void SetDeviceNode(DeviceNode node) { }
        public bool HasFeature(string featureId, int? featureIdExtension = null) => false;
        public string GetFeatureScriptId(string featureId, int? featureIdExtension = null) => null;
        public IList<DiagnosticsLegacyValue> GetDiagnosticsStructure() => null;
        public void LoadDiagnosticsValues(IList<DiagnosticsLegacyValue> structure) { }
        public void SetAccessLevelsInAccessControl() { }
        public void SetDefaultAccessLevel() { }
        public void LoadDeviceValues(bool isAborted) { }
        public void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null) { }
        public void FinalizeCommunication() { }
        public void FinalizeMemorybankWrite() { }
        public bool FinalizeMemorybankWriteRequired() => false;
    }

    /// <summary>The bus of a device that needs initialization; it answers with Outcome and keeps what the listener threw.</summary>
    internal sealed class InitBus : MemoryBankBus, ICommInitialization
    {
        public StatusEventArgs Outcome;
        public Exception Thrown;
        public readonly System.Threading.ManualResetEventSlim Answered = new System.Threading.ManualResetEventSlim();
        /// <summary>When set, initialization waits (up to 5 s) for AbortInitialization and then answers cancelled.</summary>
        public System.Threading.ManualResetEventSlim Aborted;
        public event EventHandler<StatusEventArgs> CommInitializationDone;
        public event EventHandler<StatusEventArgs> CommFinalizationDone;
        public bool AbortInitializationSupported => false;
        public bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text) { header = text = null; return false; }
        public bool InitializationRequired(NetworkNode node) => true;
        public void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
        {
            if (Aborted != null) Outcome = new StatusEventArgs(false, Aborted.Wait(5000));
            try { CommInitializationDone?.Invoke(this, Outcome); }
            catch (Exception e) { Thrown = e; }
            finally { Answered.Set(); }
        }
        public void FinalizeCommunication(NetworkNode node) { }
        public void AbortInitialization() => Aborted?.Set();
    }

    [Collection("CommunicationManager")]
    public class SecurityTests
    {
        private static MemoryBankBus Bus(CommType type)
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[0xC802] = new byte[4 + 256]; // access control: the password goes as a whole 256-byte block from address 4
            manager.InitProtocol(type, bus);
            manager.SwitchToProtocol(type);
            AccessControl.SetCommunicationManagerInstance(manager);
            return bus;
        }

        private static DeviceNode Node() => new DeviceNode(ProtocolType.DaliNetwork) { Address = new DaliAddress(5) };

        private static OemProtectionEventArgs Await(BlockingCollection<OemProtectionEventArgs> results)
        {
            Assert.True(results.TryTake(out var result, 5000), "no result reported");
            return result;
        }

        // The comm type numbers that pick a strategy come from a hidden lookup: choosing ends there.
        [Fact]
        public void StrategyChoiceEndsAtTheHiddenCommTypeNumbers()
        {
            Bus(CommType.DALI);

            var welvilor = Assert.Throws<NotSupportedException>(() => OemProtectionStrategyFactory.GetWelvilorStrategy(CommunicationManager.Instance, 1, new List<IFeatureInfo>()));
            var orp = Assert.Throws<NotSupportedException>(() => OemProtectionStrategyFactory.GetOrpStrategy(CommunicationManager.Instance));

            Assert.Equal("ConfigValues.my(9)", welvilor.Message);
            Assert.Equal("ConfigValues.my(10)", orp.Message);
        }

        [Fact]
        public void OemPasswordIsSetAtTheGivenLevelAndReportedAsSet()
        {
            var bus = Bus(CommType.DALI);
            var strategy = new OrpOemStrategy();
            var results = new BlockingCollection<OemProtectionEventArgs>();
            strategy.PasswordSet += (s, e) => results.Add(e);

            strategy.SetPassword(10, new byte[] { 1, 2, 3, 4 }, ApplicationProfile.Update, Node());

            Assert.Equal(OemProtectionStatus.SET, Await(results).Status);
            var sent = bus.Sent.ToArray();
            Assert.Equal(new byte[] { 2, 4, 0x0C, 0x0D, 2 }, sent.Select(m => m.Addr));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 10 }, sent[1].Data.Skip(0x1C).Take(5));
        }

        // Without a password nothing is sent; the OEM and the manufacturer strategy report it differently.
        [Fact]
        public void MissingPasswordIsReportedWithoutTouchingTheDevice()
        {
            var bus = Bus(CommType.DALI);
            var results = new List<OemProtectionEventArgs>();
            var oem = new OrpOemStrategy();
            var manufacturer = new OrpManufacturerStrategy();
            oem.PasswordSet += (s, e) => results.Add(e);
            manufacturer.PasswordSet += (s, e) => results.Add(e);

            oem.SetPassword(10, null, ApplicationProfile.Update, Node());
            manufacturer.SetPassword(new DeviceLayerInterface.AccessLevel(150, "OEM", null, true), Node());

            Assert.Equal(OemProtectionStatus.NOT_EXIST, results[0].Status);
            Assert.Equal(OemProtectionStatus.UNKNOWN, results[1].Status);
            Assert.Equal(new[] { "LocalizedText6", "LocalizedText5" }, results.Select(r => r.Message));
            Assert.Empty(bus.Sent);
        }

        // Only the Service profile skips the prompt; it then sets its own level with the zero password.
        [Fact]
        public void ServiceProfileOverridesTheCallersLevelAndPassword()
        {
            var bus = Bus(CommType.DALI);
            var strategy = new OrpManufacturerStrategy();
            var results = new BlockingCollection<OemProtectionEventArgs>();
            strategy.PasswordSet += (s, e) => results.Add(e);

            strategy.SetPassword(150, new byte[] { 9, 9, 9, 9 }, ApplicationProfile.Service, Node());

            Await(results);
            Assert.False(strategy.UserNeedToPresentPassword(ApplicationProfile.Service));
            Assert.True(strategy.UserNeedToPresentPassword(ApplicationProfile.Update));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 4 }, bus.Sent.ToArray()[1].Data.Skip(0x1C).Take(5));
        }

        // Verification by login: a missing password logs in at the customer level with the zero password.
        [Fact]
        public void VerificationLogsInAtTheCustomerLevel()
        {
            var bus = Bus(CommType.DALI);
            var strategy = new WelvilorVerificationStrategy();
            var results = new BlockingCollection<OemProtectionEventArgs>();
            strategy.PasswordVerified += (s, e) => results.Add(e);

            strategy.VerifyPassword((byte[])null, ApplicationProfile.Update, CommunicationManager.Instance, true, Node());

            Assert.Equal(OemProtectionStatus.SET, Await(results).Status);
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0x0A }, bus.Sent.ToArray()[1].Data.Skip(0x1C).Take(5));
        }

        // Verification by the password feature: Service passes unasked, unknown versions are refused,
        // and the script of a known version is named by a hidden id (Language.Welvilor), so no script
        // answers and nothing is read.
        [Fact]
        public void FeatureVerificationEndsAtTheHiddenScriptIds()
        {
            var bus = Bus(CommType.DALI);
            var results = new List<OemProtectionEventArgs>();
            WelvilorStrategy Strategy(int version)
            {
                var strategy = new WelvilorFeatureStrategy(version, new List<IFeatureInfo>());
                strategy.PasswordVerified += (s, e) => results.Add(e);
                return strategy;
            }

            Strategy(9).VerifyPassword(new byte[4], ApplicationProfile.Service, CommunicationManager.Instance, true, Node());
            var refused = Assert.Throws<ArgumentException>(() => Strategy(9).VerifyPassword(new byte[4], ApplicationProfile.Update, CommunicationManager.Instance, true, Node()));
            Strategy(1).VerifyPassword(new byte[4], ApplicationProfile.Update, CommunicationManager.Instance, true, Node());

            Assert.Equal(OemProtectionStatus.SET, Assert.Single(results).Status);
            Assert.Equal("The WELVILOR Feature Version 9 is not supported", refused.Message);
            Assert.Empty(bus.Sent);
        }

        private static (HandleWelvilorActivity, List<IMessagePurpose>) Activity(WelvilorStorage storage)
        {
            var activity = new HandleWelvilorActivity(storage, false);
            var done = new List<IMessagePurpose>();
            activity.Done += (s, e) => done.Add(e.Purpose);
            return (activity, done);
        }

        // A password to check sends the step to the strategy factory, which ends at the hidden comm type numbers.
        [Fact]
        public void WelvilorStepWithAPasswordEndsAtTheHiddenCommTypeNumbers()
        {
            Bus(CommType.DALI);
            var device = new WriteDevice { Node = Node() };
            device.Features.Add(new FeatureSettings(FeatureSet.Welvilor.FeatureId, 2));
            var storage = new WelvilorStorage { CommunicationManager = CommunicationManager.Instance, WriteDevice = device, OemWriteProtection = new OemWriteProtection { Password = "1:2:3:4" } };
            var (activity, done) = Activity(storage);

            Assert.Equal("ConfigValues.my(9)", Assert.Throws<NotSupportedException>(() => activity.Run()).Message);
            Assert.Empty(done);
        }

        // On USB without a password and without WELVILOR on the device or in the file, nothing is checked.
        [Fact]
        public void WelvilorStepWithoutPasswordOrFeatureSucceedsUntouched()
        {
            var bus = Bus(CommType.USB);
            var storage = new WelvilorStorage { CommunicationManager = CommunicationManager.Instance, WriteDevice = new WriteDevice { Node = Node() } };
            var (activity, done) = Activity(storage);

            activity.Run();

            Assert.IsType<SuccessPurpose>(Assert.Single(done));
            Assert.Empty(bus.Sent);
        }

        // A file feature the device does not report is no feature WELVILOR protects: the initialized
        // device's step succeeds.
        [Fact]
        public void WelvilorStepSucceedsWhenTheFileHoldsAFeatureTheDeviceDoesNotReport()
        {
            var bus = new InitBus { Outcome = new WelvilorInitializeEventArgs(true, new FeatureResult(null, null)) };
            var storage = WelvilorDeviceBehindUsb(bus);
            storage.ConvertedFeatureConfigFileData.Add(new FeatureSettings(FeatureSet.Alo.FeatureId, 1));
            var (activity, done) = Activity(storage);

            activity.Run();

            Assert.True(bus.Answered.Wait(5000));
            Assert.Null(bus.Thrown);
            Assert.IsType<SuccessPurpose>(Assert.Single(done));
        }

        // A cancel while the device's initialization still runs aborts it, and the step ends as cancelled.
        [Fact]
        public void CancellingTheWelvilorInitializationAbortsIt()
        {
            var bus = new InitBus { Aborted = new System.Threading.ManualResetEventSlim() };
            var storage = WelvilorDeviceBehindUsb(bus);
            var (activity, done) = Activity(storage);

            activity.Run();
            storage.UserAction = UserAction.Cancel;

            Assert.True(bus.Answered.Wait(5000), "no end within 5 s");
            Assert.IsType<CancelPurpose>(Assert.Single(done));
        }

        /// <summary>The storage of a WELVILOR device whose DALI bus is <paramref name="bus" />, reached through the USB interface.</summary>
        private static WelvilorStorage WelvilorDeviceBehindUsb(InitBus bus)
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, bus);
            manager.InitProtocol(CommType.USB, new MemoryBankBus());
            manager.SwitchToProtocol(CommType.USB);
            var device = new WriteDevice { Node = Node() };
            device.Features.Add(new FeatureSettings(FeatureSet.Welvilor.FeatureId, 2));
            return new WelvilorStorage { CommunicationManager = manager, WriteDevice = device };
        }

        // The simplified step initializes a device with WELVILOR: a read without a WELVILOR result
        // succeeds, a failed read ends at the hidden message number of its error text.
        [Fact]
        public void SimplifiedStepSucceedsOnInitializationAndFailedReadsEndAtTheHiddenMessageNumber()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new InitBus { Outcome = new WelvilorInitializeEventArgs(true, null) };
            manager.InitProtocol(CommType.DALI, bus);
            var device = new WriteDevice { Node = Node() };
            device.Features.Add(new FeatureSettings(FeatureSet.Welvilor.FeatureId, 2));
            var storage = new WelvilorStorage { CommunicationManager = manager, WriteDevice = device };
            var activity = new HandleWelvilorSimplifiedWorkflowActivity(storage, false);
            var done = new BlockingCollection<IMessagePurpose>();
            activity.Done += (s, e) => done.Add(e.Purpose);

            activity.Run();
            Assert.True(done.TryTake(out var purpose, 5000));
            Assert.IsType<SuccessPurpose>(purpose);
            Assert.True(bus.Answered.Wait(5000));
            bus.Answered.Reset();
            bus.Outcome = new StatusEventArgs(false);
            activity.Run();

            Assert.True(bus.Answered.Wait(5000));
            Assert.Equal("ConfigValues.my(16)", Assert.IsType<NotSupportedException>(bus.Thrown).Message);
            Assert.Equal(ExitCode.Status_DeviceReadError, storage.LastExitCode);
            Assert.Empty(done);
        }
    }
}
