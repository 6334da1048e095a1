/*
 * Hands out the OsGlb feature's script, view model and data handler through the IFeaturePlugin
 * members. GetScript builds an OsGlbScript only for one looked-up script id. GetViewModel always
 * builds an OsGlbViewModel from the feature set's own id and short name, ignoring the optional id
 * and name arguments. GetDataHandler wraps that view model in an OsGlbDataHandler.
 */
using CommLayer;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureOsGlb {
    public class FeatureOsGlb : IFeaturePlugin {
        public string FeatureId {
            get { return FeatureSet.OsGlb.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId,
                                       ICommunicationManager commManager,
                                       object specialParametersObject = null) {
            // Any other script id falls through to null, so callers must handle a missing script.
            if (scriptId == StringTable.LookupString(30550)) {
                return new OsGlbScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion,
                                             string featureId = null,
                                             string readableName = null,
                                             object specialParametersObject = null) {

            return new OsGlbViewModel(FeatureSet.OsGlb.FeatureId,
                                      FeatureSet.OsGlb.ShortName,
                                      featureVersion);
        }

        /// <summary>
        /// Left empty: nothing from the device properties or read node is applied to the view model
        /// here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel,
                                                     IFeatures featureSet = null,
                                                     PrivilegesData privilegesData = null) {
            // The as-cast gives null when a view model of another type is passed in.
            return new OsGlbDataHandler(viewModel as OsGlbViewModel);
        }
    }
}
