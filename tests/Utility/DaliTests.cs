using System;
using global::Utility;
using Xunit;

namespace Tests.UtilityParts
{
    public class DaliTests
    {
        // The fade-time and arc-power tables come from ConstantPool, a hidden lookup: every job ends there.
        [Fact]
        public void ArcPowerAndFadeJobsEndAtTheHiddenConstantPool()
        {
            Action[] jobs =
            {
                () => Dali.FadeIndexToSecond(3),
                () => Dali.ArcPowerToLightLevel(100),
                () => Dali.ArcPowerToLinearPercentage(100),
                () => Dali.LightLevelToArcPower(50),
            };
            foreach (var job in jobs)
            {
                var e = Assert.Throws<TypeInitializationException>(job);
                Assert.Equal("ConstantPool.GetInt(1)", Assert.IsType<NotSupportedException>(e.InnerException).Message);
            }
        }
    }
}
