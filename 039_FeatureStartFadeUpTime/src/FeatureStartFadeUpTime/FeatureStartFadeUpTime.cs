/*
 * Plugin entry point for the startup fade time feature. It resolves script ids to one of three
 * script classes and creates the view model. It fills the view model from device properties
 * through StartFadeUpTimeMapper and wraps it in a StartupTimeDataHandler.
 */
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;

namespace FeatureStartFadeUpTime
{
    public class FeatureStartFadeUpTime : IFeaturePlugin
    {
        public string FeatureId 
        {
            get { return Utility.FeatureSet.StartUpFadeTime.FeatureId; }
        }

        /// <summary>
        /// Each id is compared with a string from ResourceLoader. An unknown id yields null, and
        /// specialParametersObject is not used.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == ResourceLoader.LookupString(36583))
            {
                return new SecondaryBankAccessor(commManager);
            }

            if(scriptId == ResourceLoader.LookupString(36563))
            {
                return new SecondaryBankWriter(commManager);
            }

            if (scriptId == ResourceLoader.LookupString(36575))
            {
                return new PrimaryBankAccessor(commManager);
            }
            
            return null;
        }

        /// <summary>
        /// The featureId and readableName arguments are ignored. The id and short name always come
        /// from Utility.FeatureSet.StartUpFadeTime.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new AdjustableStartupTimeViewModel(Utility.FeatureSet.StartUpFadeTime.FeatureId, Utility.FeatureSet.StartUpFadeTime.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            StartFadeUpTimeMapper.ApplyDeviceProperties(properties, viewModel);
        }

        /// <summary>
        /// If the model is not an AdjustableStartupTimeViewModel, the as-cast passes null to the
        /// handler.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new StartupTimeDataHandler(viewModel as AdjustableStartupTimeViewModel);
        }
    }
}
