/*
 * Connects the DALI 207 feature to the host by handing out its script, view model, view model
 * setup and data handler, all tied to the FeatureSet.Dali207 identifiers.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali207
{
    public class FeatureDali207 : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Dali207.FeatureId;
        
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // String switches are case-sensitive, so any other ID, even one differing only in
                // case, returns null.
                case "Dali207ScriptV1":
                    return new Dali207ScriptV1(commManager);
                default:
                    return null;
            }
        }
        
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are not used; the ID and short name come
            // from FeatureSet.Dali207.
            return new Dali207ViewModel(FeatureSet.Dali207.FeatureId, FeatureSet.Dali207.ShortName, featureVersion);
        }

        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode=null)
        {
            // The readNode argument is not passed on.
            Dali207ViewModelInitializer.Init(properties, viewModel);
        }
        
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,PrivilegesData privilegesData = null)
        {
            // Only the view model is passed on; featureSet and privilegesData are not used.
            return new Dali207DataHandler(viewModel);
        }
    }
}
