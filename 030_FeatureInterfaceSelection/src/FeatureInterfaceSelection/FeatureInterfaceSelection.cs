/*
 * Plugs the interface selection feature into the host by acting as its factory: it supplies a view
 * model, a data handler bound to that view model, a device script for one known script id, and
 * fills a view model from device properties. The data handler needs the view model from
 * GetViewModel, because any other type reaches its constructor as null through the as cast.
 */
using System.Windows;

using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

using Utility;

using DeviceLayerInterface;

using CommLayer;

namespace FeatureInterfaceSelection
{
    public class FeatureInterfaceSelection : IFeaturePlugin
    {
        #region IFeaturePlugin Members

        #region Properties

        public string FeatureId
        {
            get { return Utility.FeatureSet.InterfaceSelection.FeatureId; }
        }

        #endregion Properties

        #region Methods

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new InterfaceSelectionDataHandler(viewModel as InterfaceSelectionViewModel);
        }

        /// <summary>
        /// Any id other than the interface selection plugin id yields null rather than an
        /// exception, so callers must check the result.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case ClassStructure.scriptIdInterfaceSelFeaturePlugin:
                    return new InterfaceSelectionScript(commManager);

                default:
                    return null;
            }
        }

        /// <summary>
        /// The id and short name always come from the fixed feature set entry, so featureId,
        /// readableName and specialParametersObject do not change the result; only featureVersion
        /// is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new InterfaceSelectionViewModel(Utility.FeatureSet.InterfaceSelection.FeatureId, Utility.FeatureSet.InterfaceSelection.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkLayout.NetworkNode readNode = null)
        {
            InterfaceSelectionApplier.ApplyViewModel(properties, viewModel);
        }

        #endregion Methods

        #endregion IFeaturePlugin Members
    }
}
