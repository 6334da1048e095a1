using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeaturesHandler;
using NetworkLayout;
using Tests.FeatureGenericsTests;
using Traceability;
using Utility;
using Xunit;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.TraceabilityTests
{
    /// <summary>Test double of a device: only its node and its traceability support are read.</summary>
    internal sealed class TracedDevice : IDevice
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

    /// <summary>
    /// The traceability controller on the DALI channel of the communication manager, whose handler
    /// is a double holding one device's memory banks.
    /// </summary>
    [Collection("CommunicationManager")]
    public class TraceabilityTests
    {
        private static TraceabilityController Controller()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, new MemoryBankBus());
            manager.SwitchToProtocol(CommType.DALI);
            return new TraceabilityController(manager);
        }

        [Fact]
        public void TheLogOfTheSelectedNodeIsReadThroughTheLegacyAdapterOutsideTheNetworkSerialChannel()
        {
            var controller = Controller();
            TraceabilityEventArgs read = null;
            controller.LogRead += (s, e) => read = e;

            controller.ReadTraceabilityLog(null);

            Assert.True(read.Success);
            Assert.Null(controller.TraceabilityData);
        }

        [Fact]
        public void ADeviceThatDoesNotReportTraceabilitySupportGetsASessionWithoutWritingButNoLog()
        {
            var controller = Controller();
            var device = new TracedDevice();
            TraceabilitySessionEventArgs started = null;
            TraceabilityEventArgs read = null;
            controller.SessionStarted += (s, e) => started = e;
            controller.LogRead += (s, e) => read = e;

            controller.StartSession(device, TraceabilityProgrammerType.Automotive, true);
            controller.ReadTraceabilityLog(device);

            Assert.Equal((TraceabilitySessionMode.VerifyAndWrite, true), (started.SessionMode, started.Success));
            Assert.False(read.Success);
        }

        [Fact]
        public void OrderNumbersPrintWithoutAnEmptySubOrderAndWithAnUpperCasePrefix()
        {
            Assert.Equal("1234", new RegularOrderInformation(1234, 0, true).ToString());
            Assert.Equal("A57", new AlphabeticOrderInformation(57, "a").ToString());
        }
    }
}
