using System;
using System.Collections.Generic;
using FeatureActiLume;
using FeatureGenerics.Interfaces;
using Xunit;

namespace Tests.FeatureActiLumeTests
{
    public class ActiLumeTests
    {
        public static IEnumerable<object[]> Plugins => new[]
        {
            new object[] { new FeatureActiLumeGeneral(), true, "Constants.MaximumIndependentDevices" },
            new object[] { new FeatureActiLumeMode(), 1, "ConstantTable.arr(0)" },
            new object[] { new FeatureActiLumeScene(), 1, "ConstantTable.arr(0)" },
            new object[] { new FeatureActiLumeWiredGeneral(), new List<int> { 1 }, "ConstantTable.arr(0)" },
            new object[] { new FeatureActiLumeWiredMode(), 1, "ConstantTable.arr(0)" },
            new object[] { new FeatureActiLumeWiredScene(), 1, "ConstantTable.arr(0)" },
            new object[] { new FeatureActiLumeWirelessGeneral(), new List<int> { 1 }, "ConstantTable.GetValue(0)" },
            new object[] { new FeatureActiLumeWirelessMode(), 1, "ConstantTable.GetValue(0)" },
        };

        [Theory]
        [MemberData(nameof(Plugins))]
        public void EachSubFeatureViewModelEndsAtAHiddenNumber(IFeaturePlugin plugin, object special, string message)
        {
            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1, null, null, special));

            Assert.Equal(message, error.Message);
        }
    }
}
