/*
 * Plugin entry point for the coded-light PWM feature. It reports the feature id and hands out a
 * configurator script only when the requested script id matches one looked-up resource string. It
 * also builds the feature's view model and a data handler wrapping whichever view model it is
 * given.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureCodedLightPwm
{
    public class FeatureCodedLightPwm : IFeaturePlugin
    {
        #region Properties

        public string FeatureId => FeatureSet.CodedLightPwm.FeatureId;

        #endregion


        #region Methods

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            if (scriptId == ResourceStringStore.LookupString(15343))
            {
                return new CodedLightPwmConfigurator(commManager);
            }

            // Any other script id yields null, so callers must handle a missing script.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name always
            // come from the feature set.
            return new CodedLightPwmViewModel(FeatureSet.CodedLightPwm.FeatureId, FeatureSet.CodedLightPwm.ShortName,
                featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
        }


        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new CodedLightPwmDataHandler(viewModel);
        }

        #endregion
    }
}
