/*
 * Plugin entry point for the amp-dim feature. It reports the feature id and builds the data
 * handler, the view model and the scripts the host asks for by id.
 */
using DeviceLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;

namespace FeatureAmpDim
{
    public class FeatureAmpDim : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.AmpDim.FeatureId; } }

        /// <summary>
        /// The view model is converted with as, so one of another type reaches AmpDimDataHandler as
        /// null.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null)
        {
            return new AmpDimDataHandler(viewModel as AmpDimViewModel);
        }

        /// <summary>
        /// Maps a script id to a new script bound to commManager. Any other id returns null, so
        /// callers must check the result.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == AmpDimScriptNames.AutomaticActivation)
            {
                return new AmpDimFeature2(commManager);
            }
            else if (scriptId == AmpDimScriptNames.AutomaticLevelSetup)
            {
                return new VoltageSettingsWriter(commManager);
            }

            return null;
        }

        /// <summary>
        /// The id and name always come from FeatureSet.AmpDim; only featureVersion is taken from
        /// the caller.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            return new AmpDimViewModel(FeatureSet.AmpDim.FeatureId, FeatureSet.AmpDim.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
