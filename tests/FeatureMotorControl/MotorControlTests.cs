using System;
using Xunit;

namespace Tests.FeatureMotorControlTests
{
    public class MotorControlTests
    {
        [Fact]
        public void TheViewModelEndsAtAHiddenConstant()
        {
            var plugin = new global::FeatureMotorControl.FeatureMotorControl();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantProvider.ni(6)", error.Message);
        }
    }
}
