using System;
using Xunit;

namespace Tests.FeatureAocMultiChannelTests
{
    public class AocMultiChannelTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenMaskOfTheChannelCount()
        {
            var plugin = new global::FeatureAocMultiChannel.FeatureAocMultiChannel();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("IntLookup.lm(13)", error.Message);
        }
    }
}
