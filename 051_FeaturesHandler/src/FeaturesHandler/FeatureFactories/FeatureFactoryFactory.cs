/*
 * Picks a feature factory for an application profile, defaulting to Advanced. It also returns a
 * workflow factory on request, and each call creates a new instance.
 */
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    public static class FeatureFactoryFactory
    {
        public static IFeatureFactory GetFeatureFactory(ApplicationProfile applicationProfile = ApplicationProfile.Advanced)
        {
            IFeatureFactory result = null;
            // Any profile other than Advanced or Expert leaves result null, so callers receive
            // null for such profiles.
            if (applicationProfile != ApplicationProfile.Advanced)
            {
                if (applicationProfile == ApplicationProfile.Expert)
                {
                    result = new ExpertFeatureFactory();
                }
            }
            else
            {
                result = new AdvancedFeatureFactory();
            }
            return result;
        }

        public static IFeatureFactory GetWorkflowFeatureFactory()
        {
            return new WorkflowFeatureFactory();
        }
    }
}
