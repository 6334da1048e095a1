using FeatureGenerics.DataHandler;
using FeatureTouchAndDim;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureTouchAndDimTests
{
    [Collection("CommunicationManager")]
    public class TouchAndDimTests
    {
        [Fact]
        public void BrownOutLevelAndToggleLimitsAreWrittenAndReadBack()
        {
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureTouchAndDim.FeatureTouchAndDim();
            var model = (TouchAndDimViewModelData)plugin.GetViewModel(2);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("ResourceStrings.GetString(18950)", m));
            model.UseLastKnownLevel.Value = false;
            model.BrownOutLevel.Value = 40;
            model.IgnoreToggleLimits.Value = true;

            dali.Write(2);
            handler.TempModel = (TouchAndDimViewModelData)plugin.GetViewModel(2);
            dali.Read(2);

            var temp = (TouchAndDimViewModelData)handler.TempModel;
            Assert.Equal(new byte[] { 40, 1 }, new[] { bus.Banks[25617][4], bus.Banks[25617][5] });
            Assert.Equal(40, temp.BrownOutLevel.Value);
            Assert.False(temp.UseLastKnownLevel.Value);
            Assert.True(temp.IgnoreToggleLimits.Value);
        }

        [Fact]
        public void AVersionOneFileWithTheLastKnownLevelLoadsIntoVersionTwo()
        {
            var plugin = new global::FeatureTouchAndDim.FeatureTouchAndDim();
            var oldModel = (TouchAndDimViewModelData)plugin.GetViewModel(1);
            oldModel.BrownOutLevel.Value = 30;
            FeatureData saved = ((IFileDataHandler)plugin.GetDataHandler(oldModel)).GetFeatureData(true);
            var model = (TouchAndDimViewModelData)plugin.GetViewModel(2);
            model.BrownOutLevel.Value = 20;
            model.UseLastKnownLevel.Value = false;
            model.IgnoreToggleLimits.Value = true;

            var loaded = (TouchAndDimViewModelData)((IFileDataHandler)plugin.GetDataHandler(model)).SetFeatureData(saved, true, true);

            Assert.Equal(2, saved.FeatureVersion);
            Assert.True(loaded.UseLastKnownLevel.Value);
            Assert.Equal(20, loaded.BrownOutLevel.Value);
            Assert.False(loaded.IgnoreToggleLimits.Value);
        }
    }
}
