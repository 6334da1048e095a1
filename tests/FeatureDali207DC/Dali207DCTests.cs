using System;
using Xunit;

namespace Tests.FeatureDali207DCTests
{
    public class Dali207DCTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenEnabledFlag()
        {
            var plugin = new global::FeatureDali207DC.FeatureDali207DC();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantTable.lc(0)", error.Message);
        }
    }
}
