using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureControlsInterfaceSelection;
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
            var bus = new MemoryBankBus();
            bus.Banks[0x6401] = new byte[256];
            bus.Banks[0x6401][5] = 0x08;
            var plugin = new global::FeatureControlsInterfaceSelection.FeatureControlsInterfaceSelection();
            var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { AvailableInterfaces = new List<string> { FeatureSet.AmpDim.FeatureId, FeatureSet.Dynadim.FeatureId } }, model);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("V1", m));
            handler.TempModel = (ControlsInterfaceSelectionViewModelData)model.Clone();

            dali.Read();

            Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);
        }
    }
}
