using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Factory of the workflow (command-line and production) runs: the advanced features, handled
    /// under the production profile.
    /// </summary>
    public class WorkflowFeatureFactory : AdvancedFeatureFactory
    {
        protected override ApplicationProfile GetApplicationProfile()
        {
            return ApplicationProfile.Production;
        }
    }
}
