/*
 * Plugs the quick lamp start feature into the generic feature framework. It reports the feature id
 * from FeatureSet, returns the command script for one known script id, and builds a
 * QuickLampStartViewModel that carries the FeatureSet id and short name. It also creates a
 * QuickLampStartDataHandler around that view model. The two view model classes keep only the base
 * FeatureViewModel state, and their Copy overrides raise a change notification after copying.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics;

namespace FeatureQuickLampStart
{
    public class FeatureQuickLampStart : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.QuickLampStart.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Compares the id against one fixed string; any other id gets null instead of a
            // script.
            switch (scriptId)
            {
                case "e1f6b30315f97b22d6ba701784340734":
                    return new QuickLampStartCommandScript(commManager);
            }
            return null;
        }


        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            return new
                QuickLampStartViewModel(FeatureSet.QuickLampStart.FeatureId,
                    FeatureSet.QuickLampStart.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
            // Not required in this feature
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel,
            IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new QuickLampStartDataHandler(viewModel as QuickLampStartViewModel);
        }
    }


    /// <summary>
    /// Holds only inherited state; the feature's single setting is the base FeatureEnabled flag.
    /// </summary>
    public class QuickLampStartViewModelData : FeatureViewModel
    {
        public QuickLampStartViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion,
            featureIdExtension)
        {
            // A new model starts with the enabled state false.
            _enabled = false;
        }

        private QuickLampStartViewModelData(QuickLampStartViewModelData model) : base(model.FeatureId,
            model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Calls base.Copy rather than the override, so cloning fills the new object without
            // raising a view model changed notification.
            base.Copy(model);
        }

        public override object Clone()
        {
            return new QuickLampStartViewModelData(this);
        }

        /// <summary>
        /// Comparing only the parameters that are controlled by the device, without UI only parameters
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            var model = other as QuickLampStartViewModelData;
            // A null model, or one of another type, never counts as equal.
            if (model == null)
                return false;

            // The base decides from the two flags whether the enabled state, the configuration or
            // both are compared.
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false); // will update the UI without performing save or clean this Dirty flag
        }

        /// <summary>
        /// Left empty because this model defines no parameters of its own to register.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
        }
    }

    /// <summary>
    /// The view model type that the plugin creates and the data handler receives; it adds no state
    /// to the data class.
    /// </summary>
    public class QuickLampStartViewModel : QuickLampStartViewModelData
    {
        public QuickLampStartViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion,
            featureIdExtension)
        {
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false); // will update the UI without performing save or clean this Dirty flag
        }
    }
}
