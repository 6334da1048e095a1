using DeviceLayerInterface;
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
            var device = new MemoryBankBus { WritesWithBank = true };
            var plugin = new global::FeatureInterfaceSelection.FeatureInterfaceSelection();
            var model = (InterfaceSelectionViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, device, m => plugin.GetScript("InterfaceSelectionScript", m));
            model.SelectedDimmingCurve.Value = 1;

            dali.Write(2);
            device.Banks[0xCB6A][0x0D] = 9;
            device.CommandAnswers[0x600EE] = 1;
            handler.TempModel = (InterfaceSelectionViewModelData)model.Clone();
            dali.Read(2);

            Assert.Equal(new[] { "CB6A/02:55", "CB6A/0D:00", "CB6A/02:FF", "101:01", "600E3:00" }, device.Writes);
            var temp = (InterfaceSelectionViewModelData)handler.TempModel;
            Assert.Equal((-1, 1), (temp.SelectedInterface.Value, temp.SelectedDimmingCurve.Value));
        }
    }
}
