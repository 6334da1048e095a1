using System.Collections.Generic;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Extends the Advanced factory for the Expert profile. It inherits the EcoFactoryLink base
    /// feature, adds both coded light features through BuildFeatures, and reports Expert as its
    /// profile.
    /// </summary>
    public class ExpertFeatureFactory : AdvancedFeatureFactory
    {
        internal override void AddProfileFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            List<IFeatures> codedLightFeatures = new List<IFeatures>
            {
                Utility.FeatureSet.CodedLightInjector,
                Utility.FeatureSet.CodedLightPwm
            };

            // Calling base first puts any profile features the Advanced factory adds ahead of the
            // coded light ones.
            base.AddProfileFeatures(featureListToBuild, deviceFeatures, privileges);
            BuildFeatures(codedLightFeatures, ref featureListToBuild, deviceFeatures, privileges);
        }

        protected override ApplicationProfile GetApplicationProfile()
        {
            return ApplicationProfile.Expert;
        }
    }
}
