using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// Plugin entry point for the controls interface selection; hands out its scripts, view model and data handler.
    /// </summary>
    public class FeatureControlsInterfaceSelection : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.ControlsInterfaceSelection.FeatureId;

        /// <summary>
        /// The script ids name the versions the data handler tells apart ("V1" to "V3"); any other id gives null.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case "V1":
                    return new ControlsInterfaceSelectionFeature2(commManager);
                case "V2":
                    return new ControlsInterfaceSelectionFeature(commManager);
                case "V3":
                    return new InterfaceSelectionFeature(commManager);
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ControlsInterfaceSelectionViewModel(FeatureSet.ControlsInterfaceSelection.FeatureId, FeatureSet.ControlsInterfaceSelection.ShortName, featureVersion);
        }

        /// <summary>
        /// The interfaces the device offers (feature ids) become the selectable interfaces.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            if (!(properties is IPropertiesInterfaceSelection selection) || selection.AvailableInterfaces == null
                || !(viewModel is ControlsInterfaceSelectionViewModelData model))
            {
                return;
            }

            var available = new ContainerParameter<Parameter<string>>(ControlsInterfaceSelectionParameters.AvailableInterfaces, Strings.AVAILABLE_INTERFACES);
            foreach (string featureId in selection.AvailableInterfaces)
            {
                available.Parameters.Add(new Parameter<string>(featureId, featureId) { Value = featureId });
            }

            model.AvailableInterfaces = available;
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ControlsInterfaceSelectionDataHandler(viewModel as ControlsInterfaceSelectionViewModel);
        }
    }
}
