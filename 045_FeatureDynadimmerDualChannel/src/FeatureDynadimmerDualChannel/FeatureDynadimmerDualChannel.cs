/*
 * Plugin entry point through which the host obtains everything for the dual-channel dynadimmer
 * feature: its id, a new view model, model initialization, a data handler wrapping the model, and
 * the settings-reading script. InitializeViewModel hands all its work to
 * DualChannelViewModelInitializer.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDynadimmerDualChannel
{
    public class FeatureDynadimmerDualChannel : IFeaturePlugin
    {
        #region IFeaturePlugin

        public string FeatureId
        {
            get { return FeatureSet.DynadimmerDualChannel.FeatureId; }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            // The as cast passes null to the handler when the view model is of another type.
            return new DynadimmerDualChannelDataHandler(viewModel as DynadimmerDualChannelViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the settings script id is recognized; any other id returns null.
            switch (scriptId)
            {
                case "FeatureDynadimmerDualChannel.GetDynadimmSettings":
                    return new DynadimmerDualChannelFeature(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The id and short name always come from FeatureSet; only featureVersion is taken from
            // the caller.
            return new DynadimmerDualChannelViewModel(FeatureSet.DynadimmerDualChannel.FeatureId,
                FeatureSet.DynadimmerDualChannel.ShortName,
                featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DualChannelViewModelInitializer.Initialize(properties, viewModel);
        }

        #endregion
    }
}
