using System;
using FeatureActiveCooling;
using Xunit;

namespace Tests.FeatureActiveCoolingTests
{
    public class ActiveCoolingTests
    {
        [Fact]
        public void TheViewModelEndsAtTheUnnumberedSensorDefault()
        {
            var plugin = new global::FeatureActiveCooling.FeatureActiveCooling();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("DefaultValues.TempSensorBetaValueDefault", error.Message);
        }

        [Fact]
        public void ALevelAboveItsLimitMakesTheScheduleInvalidUntilClipped()
        {
            var schedule = new ActiveCoolingSchedule();
            schedule.FanMaxLevel.Max = 100;
            schedule.FanMaxLevel.Value = 120;

            schedule.Validate();
            Assert.False(schedule.IsValid);
            schedule.Clip();
            schedule.Validate();

            Assert.Equal(100, schedule.FanMaxLevel.Value);
            Assert.True(schedule.IsValid);
        }

        [Fact]
        public void AnEditOfAClonedScheduleIsForwardedToItsListeners()
        {
            var clone = (ActiveCoolingSchedule)new ActiveCoolingSchedule().Clone();
            int changes = 0;
            clone.ParameterChanged += (s, e) => changes++;

            clone.FanStartLevel.Value = 5;

            Assert.NotEqual(0, changes);
        }
    }
}
