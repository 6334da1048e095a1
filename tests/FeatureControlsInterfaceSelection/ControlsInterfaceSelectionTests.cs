using System.Collections.Concurrent;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureControlsInterfaceSelection;
using FeatureGenerics.Scripts;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.FeatureControlsInterfaceSelectionTests
{
    [Collection("CommunicationManager")]
    public class ControlsInterfaceSelectionTests
    {
        [Fact]
        public void TheDynadimmerEnabledOnTheDeviceIsReadAsTheSelectedInterface()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[0x6401] = new byte[256];
            bus.Banks[0x6401][5] = 0x08;
            manager.InitProtocol(CommType.DALI, bus);
            var plugin = new global::FeatureControlsInterfaceSelection.FeatureControlsInterfaceSelection();
            var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { AvailableInterfaces = new List<string> { FeatureSet.AmpDim.FeatureId, FeatureSet.Dynadim.FeatureId } }, model);
            var handler = plugin.GetDataHandler(model);
            handler.ReadNode = manager.GetNetworkLayout(CommType.DALI).Root;
            var done = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataReceived += (s, e) => done.Add(e);
            handler.Script = plugin.GetScript("V1", manager);
            handler.TempModel = (ControlsInterfaceSelectionViewModelData)model.Clone();

            handler.ReadConfiguration();
            Assert.True(done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);
        }
    }
}
