/*
 * Plugs the line-switch feature into the generic feature framework. It builds the view model and
 * fills it from device properties. It wraps that model in a data handler and maps script ids to
 * script objects that share the given communication manager. The view model built by GetViewModel
 * is the type that both GetDataHandler and the model binder expect.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureLineSwitch
{
    public class FeatureLineSwitch : IFeaturePlugin
    {
        public string FeatureId => Utility.FeatureSet.LineSwitch.FeatureId;
        
        /// <summary>
        /// The view model is cast with as, so anything other than a LineSwitchViewModel reaches the
        /// handler as null instead of failing here.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, Utility.IFeatures featureSet, PrivilegesData privilegesData = null) => new LineSwitchDataHandler(viewModel as LineSwitchViewModel);

        /// <summary>
        /// Compares the id against each known script name in turn, and the first match picks the
        /// script class; every script is built on the same communication manager.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == Utility.ScriptName.LineSwitchReadScript)
                return new LineSwitchFeature(commManager);
            if (scriptId == Utility.ScriptName.LineSwitchWriteScript)
                return new FadeSwitchFeature(commManager);
            if (scriptId == Utility.ScriptName.LineSwitchWriteAnduReadScript)
                return new FadeSwitchController(commManager);
            if (scriptId == Utility.ScriptName.LineSwitchWriteAnduReadLevelTwoScript)
                return new LineSwitchFeature2(commManager);
            if (scriptId == Utility.ScriptName.LineSwitchWriteAndReadFaderScript)
                return new LevelMemoryWriter(commManager);

            // An id that matches no line-switch script yields null, so callers must handle a
            // missing script.
            return null;
        }

        /// <summary>
        /// The id and short name come from the line-switch constants, so the featureId and
        /// readableName arguments do not change the result; only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null) => new LineSwitchViewModel(Utility.FeatureSet.LineSwitch.FeatureId, Utility.FeatureSet.LineSwitch.ShortName, featureVersion);

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) => LineSwitchModelBinder.ApplyProperties(properties, viewModel);
    }
}
