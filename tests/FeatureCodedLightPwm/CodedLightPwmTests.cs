using System;
using Xunit;

namespace Tests.FeatureCodedLightPwmTests
{
    public class CodedLightPwmTests
    {
        [Fact]
        public void TheViewModelEndsAtAHiddenConstant()
        {
            var plugin = new global::FeatureCodedLightPwm.FeatureCodedLightPwm();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConfigurationConstants.sb(0)", error.Message);
        }
    }
}
