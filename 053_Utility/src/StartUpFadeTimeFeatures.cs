/*
 * Returns one feature identifier and two display names from Resources, plus the literal key
 * StartUpFadeTimeLevel, which equals its own property name. No state is kept.
 */
namespace Utility
{

    public class StartUpFadeTimeFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.StartUpFadeTimeFeatureId; }
        }

        public string StartUpFadeTimeLevel
        {
            get { return "StartUpFadeTimeLevel"; }
        }

        public string LongName
        {
            get { return Resources.StartUpFadeTimeFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.StartUpFadeTimeFeature_ShortName; }
        }
    }
}
