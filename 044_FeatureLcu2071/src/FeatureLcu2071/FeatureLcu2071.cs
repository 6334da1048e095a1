/*
 * Connects the Lcu2071 feature to the host's plugin interface by reporting its feature id and
 * handing out the script, view model and data handler. Every id and name it uses comes from the
 * shared FeatureSet.Lcu2071 constants.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;
using Utility;
using DeviceLayerInterface;
using CommLayer;

namespace FeatureLcu2071
{
    public class FeatureLcu2071 : IFeaturePlugin
    {
        public String FeatureId { get { return FeatureSet.Lcu2071.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                // Only this one script id is recognised; any other id, including null, makes the
                // method return null.
                case string id when id == FeatureSet.Lcu2071.Lcu2071Script:
                    return new PbuSettingsScript(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored: the id and short name always
            // come from FeatureSet.Lcu2071, and only featureVersion is passed through.
            return new Lcu2071ViewModel(FeatureSet.Lcu2071.FeatureId, FeatureSet.Lcu2071.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            return;
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The 'as' cast yields null when viewModel is not an Lcu2071ViewModel, and that null
            // is what the handler receives.
            return new Lcu2071DataHandler(viewModel as Lcu2071ViewModel);
        }
    }
}
