using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    /// <summary>
    ///     FeatureCctMultiChannel plugin, which allows devices to report multiple CCT curves.
    /// </summary>
    public class FeatureCctMultiChannel : IFeaturePlugin
    {
        /// <summary>
        ///     Get string of the Feature ID.
        /// </summary>
        public string FeatureId => FeatureSet.CctMultiChannel.FeatureId;

        /// <summary>
        ///     Gets FeatureScript.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Script ids are matched exactly and case-sensitively. The V1 and V2 ids differ in
            // word order, and an unknown id returns null.
            if (scriptId == "FeatureCctMultiChannelV1Script")
            {
                return new CctMultiChannelScriptV1(commManager);
            }

            if (scriptId == "FeatureCctMultiChannelScriptV2")
            {
                return new CctMultiChannelScriptV2(commManager);
            }

            return null;
        }

        /// <summary>
        ///     Gets Feature Specific ViewModel.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special-parameter arguments are ignored. Only
            // featureVersion is passed through.
            return new CctMultiChannelViewModel(FeatureSet.CctMultiChannel.FeatureId, FeatureSet.CctMultiChannel.ShortName, featureVersion, null);
        }

        /// <summary>
        ///     Gets Feature Specific DataHandler.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model of another type reaches the handler as null through the as cast.
            return new CctMultiChannelDataHandler(viewModel as CctMultiChannelViewModel);
        }

        /// <summary>
        /// Custom Logic for initializing.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Throws if viewModel is null or is not CctMultiChannelViewModelData.
            CctCurveSetup.InitializeCurves(properties, viewModel);
        }
    }
}
