using System;
using Xunit;

namespace Tests.FeatureDali202Tests
{
    public class Dali202Tests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenParameterMask()
        {
            var plugin = new global::FeatureDali202.FeatureDali202();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantProvider.le(4)", error.Message);
        }
    }
}
