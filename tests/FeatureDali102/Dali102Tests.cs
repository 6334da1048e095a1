using System;
using Xunit;

namespace Tests.FeatureDali102Tests
{
    public class Dali102Tests
    {
        [Fact]
        public void AValidModelEndsAtTheHiddenShortAddressBound()
        {
            var plugin = new global::FeatureDali102.FeatureDali102();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetDataHandler(plugin.GetViewModel(1)));

            Assert.Equal("DaliKeyMapper.mt(29)", error.Message);
        }
    }
}
