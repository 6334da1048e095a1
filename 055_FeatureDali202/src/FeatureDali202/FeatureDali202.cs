/*
 * Plugs the DALI 202 feature into the host by mapping its feature id to a script, a view model and
 * a data handler. Only the Dali_202_Configuration script id yields a Dali202Script, and any other
 * id returns null, so callers must check the result.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDali202
{
    public class FeatureDali202 : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.Dali202.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case ScriptTypes.Dali_202_Configuration:
                    return new Dali202Script(commManager);

                default:
                    return null;
            }
        }

        /// <summary>
        /// The featureId, readableName and specialParametersObject arguments are ignored, and the
        /// id and short name always come from FeatureSet.Dali202.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Dali202ViewModel(FeatureSet.Dali202.FeatureId, FeatureSet.Dali202.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new Dali202DataHandler(viewModel);
        }
    }
}
