using System;
using Xunit;

namespace Tests.FeatureEmergencyTests
{
    public class EmergencyTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenClipFlagOfTheLevel()
        {
            var plugin = new global::FeatureEmergency.FeatureEmergency();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantLookup.mb(1)", error.Message);
        }
    }
}
