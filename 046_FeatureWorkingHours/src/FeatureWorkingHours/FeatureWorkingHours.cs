/*
 * Plugin entry point for the working-hours feature. It reports its id from FeatureSet and builds
 * the script, view model and data handler the feature framework requests. GetDataHandler casts to
 * the view model type that GetViewModel creates, so the two must stay in step.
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

namespace FeatureWorkingHours
{
    public class FeatureWorkingHours : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.WorkingHours.FeatureId; } }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Each of the three known script ids maps to its own script class, built on the
            // caller's communication manager.
            switch (scriptId)
            {
                case FeatureWorkingHoursConstsAndParams.FeatureScriptId:
                    return new DirectWorkingHoursSync(commManager);
                case FeatureWorkingHoursConstsAndParams.WorkingHoursEnhancedScriptId:
                    return new ScaledWorkingHoursSync(commManager);
                case FeatureWorkingHoursConstsAndParams.WorkingHoursIOP433ScriptId:
                    return new BytesWorkingHoursSync(commManager);
                // An unknown id returns null rather than throwing, so callers must check the
                // result.
                default:
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special parameters passed in are ignored; only
            // featureVersion comes from the caller.
            return new WorkingHoursViewModel(FeatureSet.WorkingHours.FeatureId, FeatureSet.WorkingHours.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // Nothing to initialize.
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast yields null when the view model is not a WorkingHoursViewModel.
            return new WorkingHoursDataHandler(viewModel as WorkingHoursViewModel);
        }
    }
}
