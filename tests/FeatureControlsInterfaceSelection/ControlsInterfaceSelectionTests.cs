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
        [Theory]
        [InlineData("V1")]
        [InlineData("V2")]
        public void TheDynadimmerEnabledOnTheDeviceIsReadAsTheSelectedInterface(string script)
        {
            var bus = new MemoryBankBus();
            bus.Banks[0x6401] = new byte[256];
            bus.Banks[0x6401][5] = 0x08;
            var plugin = new global::FeatureControlsInterfaceSelection.FeatureControlsInterfaceSelection();
            var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { AvailableInterfaces = new List<string> { FeatureSet.AmpDim.FeatureId, FeatureSet.Dynadim.FeatureId } }, model);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript(script, m));
            handler.TempModel = (ControlsInterfaceSelectionViewModelData)model.Clone();

            dali.Read();

            Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);
        }

        [Fact]
        public void TheVersionThreeScriptReportsTheEnabledInterfaceWithoutDynadim()
        {
            var bus = new MemoryBankBus();
            bus.Banks[25605] = new byte[256];
            bus.Banks[25605][13] = 1;
            var plugin = new global::FeatureControlsInterfaceSelection.FeatureControlsInterfaceSelection();
            var model = (ControlsInterfaceSelectionViewModel)plugin.GetViewModel(1);
            plugin.InitializeViewModel(new DeviceProperties { AvailableInterfaces = new List<string> { FeatureSet.AmpDim.FeatureId, FeatureSet.LineSwitch.FeatureId } }, model);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("V3", m));
            handler.TempModel = (ControlsInterfaceSelectionViewModelData)model.Clone();

            dali.Read();

            Assert.Equal(1, ((ControlsInterfaceSelectionViewModelData)handler.TempModel).SelectedInterface.Value);
        }
    }
}
