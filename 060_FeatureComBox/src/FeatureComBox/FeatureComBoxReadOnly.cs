using System;
using System.Linq;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureComBox
{
    /// <summary>
    /// FeatureComBox representing IFeaturePlugin of feature.
    /// IFeaturePlugin is responsible for creating instances for the feature (scripts, viewModels and dataHandler)
    /// Main task for featurePlugin is to assing variables from featureSet to the feature.
    /// />.
    /// </summary>
    public class FeatureComBoxReadOnly : FeatureGenerics.Interfaces.IFeaturePlugin
    {
        /// <summary>
        /// String representation of featureId of the current feature.
        /// </summary>
        public string FeatureId => FeatureSet.ComBoxReadOnly.FeatureId;

        /// <summary>
        /// This is called when we need to create a new dataHandler for the specific feature.
        /// </summary>
        /// <param name="viewModel">The viewModel, which is to be handled by the dataHandler.</param>
        /// <param name="featureSet">The featureSet, which is planned for data generation and validation.</param>
        /// <param name="privilegesData">Privileges data regarding parameter readablity/writeability.</param>
        /// <returns>New <see cref="FeatureDataHandlerBase" />, for the given featureSet and viewModel.</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // Because of the as cast, a view model that is not a ComBoxReadOnlyViewModel,
            // including a full ComBoxViewModel, reaches the handler as null.
            return new ComBoxReadOnlyDataHandler(viewModel as ComBoxReadOnlyViewModel);
        }

        /// <summary>
        /// Gets a specific <see cref="FeatureScript" />. This is done based on the given parameters.
        /// </summary>
        /// <param name="scriptId">The String script identifier.</param>
        /// <param name="commManager">An instance of a CommunicationManager, used for communication with a node.</param>
        /// <param name="specialParametersObject">For some scripts we need specific parameters.
        /// This is an object, that can contain any type of parameter data, that those scripts needs.</param>
        /// <returns>Requested script.</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The read-only variant offers only the device info reader script. Every other id,
            // including the accessor id used by the full variant, returns null.
            switch (scriptId)
            {
                case ComBoxDeviceInfoReader.FeatureScriptId:
                    return new ComBoxDeviceInfoReader(commManager);
                default:
                    return null;
            }
        }

        /// <summary>
        /// This function is called when feature version is detected for the specified node.
        /// In this function we need to take specific ViewModelData type and initialize it.
        /// This can be shared between multiple features with the same featureId, but different type of
        /// FeatureImplementations are instanced from. In this case ViewModelData and ViewModel.
        /// </summary>
        /// <param name="featureVersion">FeatureVersion of the given node, which we want to initialize.</param>
        /// <param name="featureId">FeatureId. This is needed for FeatureSets, which have multiple features on the same address.</param>
        /// <param name="readableName">Readable name with shortName for the feature. This should be used when version xml is not configured.</param>
        /// <param name="specialParametersObject">Special parameters object. Those are specific parameters for the feature, on the current node. They are read from the network.</param>
        /// <returns>ViewModel for the feature.</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored here. The view model always
            // gets the ComBoxReadOnly feature id and short name, whatever the caller passes in.
            return new ComBoxReadOnlyViewModel(FeatureSet.ComBoxReadOnly.FeatureId, FeatureSet.ComBoxReadOnly.ShortName, featureVersion);
        }

        /// <summary>
        /// This function is called after getter commands are finished.
        /// In this function we can set default values, if no values are comming from the nodes.
        /// </summary>
        /// <param name="properties">Properties of the specific node for which we want to initialize viewModel. Those are read from the network.</param>
        /// <param name="viewModel">This is the viewModel, which represent the given feature for the specific, node.</param>
        /// <param name="readNode">Node where readings were made in case we are reading multiple nodes.</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }
    }
}
