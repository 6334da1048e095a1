using FeatureDipswitch;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureDipswitchTests
{
    public class DipswitchTests
    {
        [Fact]
        public void TheSavedSceneTableLoadsBack()
        {
            var plugin = new global::FeatureDipswitch.FeatureDipswitch();
            var viewModel = (DipswitchViewModelData)plugin.GetViewModel(1);
            viewModel.NrOfProgDipswitchSettings = 4;
            viewModel.AocMaxCurrent = 1000;
            viewModel.Schedule.Parameters.Add(new DipswitchScene(0, 1000, 10, 20, 30, 40, 50, 60, 70, 80));
            var handler = (IFileDataHandler)plugin.GetDataHandler(viewModel);

            var loaded = (DipswitchViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);

            Assert.Equal(40, loaded.Schedule.Parameters[0].Current_Dipswitch_Setting_3.Value);
            // Settings the device does not have are loaded as the highest current.
            Assert.Equal(1000, loaded.Schedule.Parameters[0].Current_Dipswitch_Setting_7.Value);
        }
    }
}
