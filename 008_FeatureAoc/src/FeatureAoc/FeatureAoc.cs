/*
 * Plugs the aoc feature into the feature framework by handing out scripts, each built around the
 * given communication manager, creating the aoc view model, filling it from device properties and
 * wrapping it in a data handler. InitializeViewModel and GetDataHandler both expect the kind of
 * model that GetViewModel returns.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureAoc
{
    public class FeatureAoc : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.Aoc.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Ids are checked in turn, and the first match returns a newly built script on every
            // call.
            if (scriptId == StringLookup.oi(34893))
            {
                return new OutputToggleNode(commManager);
            }

            if (scriptId == StringLookup.oi(34880))
            {
                return new DualBankSwitchNode(commManager);
            }

            if (scriptId == StringLookup.oi(34932))
            {
                return new SixteenBitChannelNode(commManager);
            }

            if (scriptId == StringLookup.oi(34918))
            {
                return new AocCommunication(commManager);
            }

            if (scriptId == StringLookup.oi(35223))
            {
                return new AocLedScript(commManager);
            }

            // An unmatched id, null included, gives null rather than an exception, so callers must
            // check the result.
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
                    object specialParametersObject = null)
        {
            // Id and short name always come from FeatureSet.Aoc, whatever is passed in, and only
            // featureVersion varies.
            return new AocViewModel(FeatureSet.Aoc.FeatureId, FeatureSet.Aoc.ShortName, featureVersion);
        }

        public void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, FeatureViewModel viewModel,
                                       NetworkNode readNode = null)
        {
            // Throws ArgumentException for a null model and InvalidCastException for a model that
            // is not AocViewModelData.
            AocViewModelInitializer.ApplyAocSettings(properties, viewModel);
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
                                       PrivilegesData privilegesData = null)
        {
            // The as cast gives null instead of throwing when the model is not an AocViewModel,
            // and that null goes to the handler.
            return new AocDataHandler(viewModel as AocViewModel);
        }
    }
}
