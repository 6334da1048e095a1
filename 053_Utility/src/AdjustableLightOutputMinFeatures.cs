/*
 * Supplies constant key strings for the minimum adjustable light output feature: its identifier,
 * long and short name keys, and the minimum value key.
 */
namespace Utility
{
    public class AdjustableLightOutputMinFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "AdjustableLightOutputMin"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        public string AloMinValue {
            get { return "AdjustableLightOutputMinValue"; }
        }
    }
}
