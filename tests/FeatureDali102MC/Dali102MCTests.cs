using System;
using Xunit;

namespace Tests.FeatureDali102MCTests
{
    public class Dali102MCTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenEnabledFlag()
        {
            var plugin = new global::FeatureDali102MC.FeatureDali102MC();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConfigValues.oi(1)", error.Message);
        }

        [Fact]
        public void ChannelTwoHoldsSixteenSceneColumns()
        {
            var script = new global::FeatureDali102MC.FeatureDali102MC().GetScript("MessageCatalog.of(12995)", null);

            var channelTwo = script.GetData(global::Utility.FeatureSet.Dali102MC.ChannelTwoSettings_MC);

            Assert.Equal(27, channelTwo.Columns.Count);
            Assert.True(channelTwo.Columns.Contains(global::Utility.FeatureSet.Dali102MC.Scene13_MC_2));
        }
    }
}
