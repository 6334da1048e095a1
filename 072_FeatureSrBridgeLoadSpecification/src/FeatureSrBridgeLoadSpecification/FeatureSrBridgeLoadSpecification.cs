/*
 * Exposes the bridge load specification feature to the host. It reports the feature id, turns
 * script ids into script objects bound to the caller's communication manager, and builds a typed
 * view model. It then fills that view model from device properties and wraps it in a data handler.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using SrBridgeLoadSpecification.Interfaces;
using Utility;
using CommLayer;
using CommLayerInterface;

namespace FeatureSrBridgeLoadSpecification
{
    public class FeatureSrBridgeLoadSpecification : IFeaturePlugin
    {
        /// <summary>
        /// Gets the featureID.
        /// </summary>
        public string FeatureId
        {
            get { return FeatureSet .SrBridgeLoadSpecification.FeatureId; }
        }

        /// <summary>
        /// Creates the Feature Script after identifying the scriptID.
        /// </summary>
        /// <param name="scriptId">Id of the Script.</param>
        /// <returns></returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject=null)
        {
            // Script ids are compared with string equality, and only two ids are recognised.
            if (scriptId == SrBridgeLoadSpecificationScriptsId.SbcnmReadConfigProvisioningDetails)
            {
                return new SrBridgeLoadScript(commManager);


            }
            else if (scriptId == SrBridgeLoadSpecificationScriptsId.SprApply)
            {
                return new LoadSpecificationAltScript(commManager);

            }
            
            // Any other id, including null, produces no script, so callers must handle a null
            // result.
            return null;
        }



        /// <summary>
        /// Returns a typed View Model.
        /// </summary>
        /// <returns></returns>
        public FeatureViewModel GetViewModel(int featureVersion,string featureId=null, string readableName=null, object specialParametersObject=null)
        {
            // The id and short name always come from FeatureSet, and only the version is taken
            // from the caller.
            return new SrBridgeLoadSpecificationViewModel(FeatureSet .SrBridgeLoadSpecification.FeatureId, FeatureSet .SrBridgeLoadSpecification.ShortName
                                                          , featureVersion);
        }



        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            DevicePropertiesMapper.MapProperties(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData=null)
        {
            // The as cast turns a view model of any other type into null before it reaches the
            // handler.
            return new SrBridgeLoadSpecificationDataHandler(viewModel as SrBridgeLoadSpecificationViewModel) ;
        }
    }
}
