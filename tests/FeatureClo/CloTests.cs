using System;
using CommLayer;
using FeatureClo;
using FeatureGenerics.ScriptTypes;
using Xunit;

namespace Tests.FeatureCloTests
{
    public class CloTests
    {
        [Fact]
        public void TheCloViewModelEndsAtItsHiddenBurningHoursDefault()
        {
            var error = Assert.Throws<NotSupportedException>(() => new global::FeatureClo.FeatureClo().GetViewModel(1, null, null));

            Assert.Equal("NumericConstants.mx(9)", error.Message);
        }

        [Fact]
        public void TheCloHidScriptServedForWriteReachesItsUnknownBank()
        {
            var plugin = new FeatureCloHid();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1, null, null), null);
            handler.Script = plugin.GetScript(Scripts.Write, CommunicationManager.Instance);

            Assert.Equal("CloHidScript2.FEATURE_MB", Assert.Throws<NotSupportedException>(() => handler.ReadEnabled()).Message);
        }
    }
}
