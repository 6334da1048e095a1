/*
 * Plugin entry point for the HID variant of CLO. It creates a CloHidViewModel and its file data
 * handler, and offers only a write script. It loads nothing from device properties.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureClo
{
    public class FeatureCloHid : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.CloHid.FeatureId; }
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, FeatureGenerics.DataHandler.PrivilegesData privilegesData = null)
        {
            // A model that is not a CloHidViewModel reaches the handler as null.
            return new CloHidFileDataHandler(viewModel as CloHidViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Write is the only supported script id; every other id returns null.
            if (scriptId == FeatureGenerics.ScriptTypes.Scripts.Write)
            {
                return new CloHidScript2(commManager);
            }
            
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored in favour of FeatureSet.CloHid
            // values.
            return new CloHidViewModel(FeatureSet.CloHid.FeatureId, FeatureSet.CloHid.ShortName, featureVersion);
        }

        /// <summary>
        /// Empty body, so device properties never change this model.
        /// </summary>
        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
