/*
 * Serves as the plugin entry point for the EOL feature. It maps a script id, matched against
 * looked-up resource strings, to one of three bank controller scripts. It also builds an
 * EOLViewModel under the fixed EOL feature id and short name, and wraps that view model in an
 * EolDataHandler.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureEol
{
    public class FeatureEol : IFeaturePlugin
    {
        public string FeatureId => Utility.FeatureSet.Eol.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Ids are checked in this order, and the first match wins; an id that matches none of
            // the three returns null.
            if (scriptId == StringResources.LookupString(19274))
            {
                return new SecondaryBankController(commManager);
            }

            if (scriptId == StringResources.LookupString(19382))
            {
                return new ExtendedBankController(commManager);
            }

            if (scriptId == StringResources.LookupString(19362))
            {
                return new PrimaryBankController(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special parameters arguments are ignored; only
            // featureVersion reaches the view model.
            return new EOLViewModel(Utility.FeatureSet.Eol.FeatureId, Utility.FeatureSet.Eol.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        /// <summary>
        /// The as cast yields null when the view model is not an EOLViewModel, and that null is
        /// passed on to the handler.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Initialize and return data handler
            return new EolDataHandler(viewModel as EOLViewModel);
        }
    }
}
