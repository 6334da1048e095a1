using System;
using Xunit;

namespace Tests.FeatureWelvilorTests
{
    public class WelvilorTests
    {
        [Fact]
        public void EnablingThePasswordEndsAtTheHiddenReservedValue()
        {
            var plugin = new global::FeatureWelvilor.FeatureWelvilor();
            var viewModel = plugin.GetViewModel(1);

            var error = Assert.Throws<NotSupportedException>(() => viewModel.FeatureEnabled = true);

            Assert.Equal("ConstantTable.pr(16)", error.Message);
        }
    }
}
