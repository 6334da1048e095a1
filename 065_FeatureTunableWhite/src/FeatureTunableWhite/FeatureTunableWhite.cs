/*
 * Acts as the plugin entry point for the tunable-white feature: it maps script ids to script
 * objects and a feature version to a matching view model and data handler. Version 1 gets
 * TunableWhiteViewModel and TunableWhiteDataHandler2; every other version gets
 * TunableWhiteWithoutDALI209ViewModel and TunableWhiteDataHandler. GetDataHandler and
 * InitializeViewModel branch on the view model's FeatureVersion with the same split between 1 and
 * all other values that GetViewModel uses.
 */
namespace FeatureTunableWhite
{
    using System;
    using CommLayer;
    using DeviceLayerInterface;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;

    public class FeatureTunableWhite : IFeaturePlugin
    {
        public string FeatureId
        {
            get
            {
                return FeatureSet.TunableWhite.FeatureId;
            }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each matching id returns a new script bound to the given communication manager; an
            // id matching neither value returns null, so callers get null for unknown ids.
            if (scriptId == ResourceMessages.qr(39054))
            {
                return new TunableWhiteLayer(commManager);
            }
            if (scriptId == ResourceMessages.qr(39061))
            {
                return new TunableWhiteFeature(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, String featureId = null, String readableName = null, object specialParametersObject = null)
        {
            // Only featureVersion 1 selects the first model; 0, 2 or any other value takes the
            // default branch.
            switch (featureVersion)
            {
                case 1:
                    return new TunableWhiteViewModel(FeatureSet.TunableWhite.FeatureId, FeatureSet.TunableWhite.ShortName, featureVersion);
                default:
                    return new TunableWhiteWithoutDALI209ViewModel(FeatureSet.TunableWhite.FeatureId, FeatureSet.TunableWhite.ShortName, featureVersion);
            }
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Both branches call the same synchronizer, so view-model initialization is identical
            // for every version.
            switch (viewModel.FeatureVersion)
            {
                case 1:
                    {
                        TunableWhiteSynchronizer.ApplyViewModel(properties, viewModel);
                    }
                    break;
                default:
                    {
                        TunableWhiteSynchronizer.ApplyViewModel(properties, viewModel);
                    }
                    break;
            }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Branches on the view model's own FeatureVersion, so a model built for version 1 is
            // paired with TunableWhiteDataHandler2 as long as that property holds the version
            // passed to its constructor.
            switch (viewModel.FeatureVersion)
            {
                case 1:
                    return new TunableWhiteDataHandler2(viewModel);
                default:
                    return new TunableWhiteDataHandler(viewModel);
            }
        }
    }
}
