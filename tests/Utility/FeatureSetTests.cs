using global::Utility;
using Xunit;

namespace Tests.UtilityParts
{
    public class FeatureSetTests
    {
        [Fact]
        public void NamesAreFoundByFeatureIdAndLongName()
        {
            Assert.Equal("TW", FeatureSet.GetShortNameByFeatureId(FeatureSet.TunableWhite.FeatureId));
            Assert.Equal("Dali_209", FeatureSet.GetLongNameByFeatureId("DCT"));
            Assert.Null(FeatureSet.GetLongNameByFeatureId("NoSuchFeature"));
            Assert.Equal("DCT", FeatureSet.GetFeatureByLongName("Dali_209").FeatureId);
        }

        [Fact]
        public void WelvilorExtendedShortNameFallsBackToShortName()
        {
            // Only tunable white extends its short name (with the configuration method's).
            Assert.Equal("TWCM", FeatureSet.GetWelvilorExtendedShortNameByFeatureId("TunableWhite"));
            Assert.Equal("Address", FeatureSet.GetWelvilorExtendedShortNameByFeatureId("Addressing"));
            Assert.Null(FeatureSet.GetWelvilorExtendedShortNameByFeatureId("NoSuchFeature"));
        }

        [Fact]
        public void SharedLongNamesGiveTheFirstListedGroup()
        {
            // Most early key groups answer the long name "LongName"; ActiLumeGeneral is listed first.
            Assert.IsType<ActiLumeGeneralFeatures>(FeatureSet.GetFeatureByLongName("LongName"));
        }

        [Fact]
        public void DisplayNamesAreReadByKey()
        {
            // Dali207 and Dali207DC share the key "FastFadeTime"; the table must still build.
            Assert.Equal("Fast Fade Time", FeatureSet.GetDisplayName(FeatureSet.Dali207.FastFadeTime));
            Assert.Equal("Tx Power", FeatureSet.GetDisplayName(FeatureSet.TxPower.TxPower));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => FeatureSet.GetDisplayName("NoSuchKey"));
        }

        [Fact]
        public void FeatureSettingsEqualOnIdVersionAndExtension()
        {
            var settings = new FeatureSettings("Clo", 2, 1);
            Assert.True(settings.Equals(new FeatureSettings(settings)));
            Assert.False(settings.Equals(new FeatureSettings("Clo", 3, 1)));
            Assert.False(new FeatureSettings("Clo", 2).Equals(new FeatureSettings("Clo", 2, 0)));
            Assert.False(settings.Equals(null));
        }
    }
}
