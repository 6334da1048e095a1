using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureInterfaceSelectionTests
{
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
            var device = new MemoryBankBus { WritesWithBank = true };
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
            device.Banks[0xCB6A][0x0D] = 9;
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
