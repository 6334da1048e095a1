using System;
using Xunit;

namespace Tests.FeatureDali102DCTests
{
    public class Dali102DCTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenParameterMask()
        {
            var plugin = new global::FeatureDali102DC.FeatureDali102DC();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantValues.GetInt32(34)", error.Message);
        }
    }
}
