using System;
using Xunit;

namespace Tests.FeatureWorkingHoursTests
{
    public class WorkingHoursTests
    {
        [Fact]
        public void TheViewModelEndsAtTheHiddenUpperLimit()
        {
            var plugin = new global::FeatureWorkingHours.FeatureWorkingHours();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantTable.lb(3)", error.Message);
        }
    }
}
