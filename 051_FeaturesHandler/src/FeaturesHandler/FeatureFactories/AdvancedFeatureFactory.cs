/*
 * Builds the feature list for the Advanced application profile. AddBaseFeatures adds a single
 * EcoFactoryLink feature, and only when its plugin can be found. AddProfileFeatures adds nothing
 * here. GetApplicationProfile reports Advanced, and subclasses override it.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    public class AdvancedFeatureFactory : AbstractFeatureFactory
    {
        internal override void AddBaseFeatures(List<IFeatureInfo> featureListToBuild, IPrivilegeSet privileges)
        {
            FeatureDataHandlerBase featureDataHandler = null;
            FeaturesHandler.DataHandler.IScriptDataHandler ecFactoryLinkDataHandler = null;
            IFeaturePlugin ecFactoryLinkPlugin = PluginLoader.FindPlugin(Utility.FeatureSet.EcoFactoryLink.FeatureId);

            // If no plugin is found for the feature id, nothing is added and the list is left
            // unchanged.
            if (ecFactoryLinkPlugin != null)
            {
                var ecFactoryLinkViewModel = ecFactoryLinkPlugin.GetViewModel(4, null, null, null);
                featureDataHandler = (FeatureGenerics.DataHandler.FeatureDataHandlerBase)ecFactoryLinkPlugin.GetDataHandler(ecFactoryLinkViewModel, (IFeatures)null, (FeatureGenerics.DataHandler.PrivilegesData)null);
                // GetApplicationProfile is virtual, so on an ExpertFeatureFactory this script
                // handler receives Expert rather than Advanced.
                ecFactoryLinkDataHandler = new FeatureDataScriptHandler(featureDataHandler, privileges, GetApplicationProfile(), false);
                
                // The same handler object serves both as the script handler's source and as the
                // file data handler, and the 4 matches the value given to GetViewModel.
                featureListToBuild.Add(new FeatureInfo(ecFactoryLinkDataHandler, (IFileDataHandler)featureDataHandler, (Utility.IFeatures)Utility.FeatureSet.EcoFactoryLink, ecFactoryLinkViewModel, 4, privileges, null, true, default(Utility.FeatureType)));
            }
        }

        internal override void AddProfileFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {

        }

        protected override ApplicationProfile GetApplicationProfile()
        {
            return ApplicationProfile.Advanced;
        }
    }
}
