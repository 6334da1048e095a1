/*
 * Exposes fixed lookup-key strings for one feature: its identifier plus the Value, LongName and
 * ShortName keys, each returned by a constant getter.
 */
namespace Utility
{
    public class APLFeatures : BaseFeatures, IFeatures
    {
        public string Value {
            get { return "Value"; }
        }

        public string FeatureId {
            get { return "AdditionalLightOutputPhotoTransistor"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }
    }
}
