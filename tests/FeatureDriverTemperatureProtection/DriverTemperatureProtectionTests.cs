using System;
using Xunit;

namespace Tests.FeatureDriverTemperatureProtectionTests
{
    public class DriverTemperatureProtectionTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenParameterMask()
        {
            var plugin = new global::FeatureDriverTemperatureProtection.FeatureDriverTemperatureProtection();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(2));

            Assert.Equal("ConstantHelper.GetInt32(16)", error.Message);
        }
    }
}
