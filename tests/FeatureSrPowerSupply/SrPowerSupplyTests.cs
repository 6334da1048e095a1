using System;
using Xunit;

namespace Tests.FeatureSrPowerSupplyTests
{
    public class SrPowerSupplyTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenMaskOfTheSwitches()
        {
            var plugin = new global::FeatureSrPowerSupply.FeatureSrPowerSupply();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(2));

            Assert.Equal("ConstantTable.lw(7)", error.Message);
        }
    }
}
