/*
 * Plugs the 1–10 V minimum dim level feature into the generic feature framework. It reports the
 * feature's id, builds its view model and binds device properties into it, wraps that view model
 * in a data handler, and turns a script id into the script object that performs one write or
 * configuration step over the given communication manager.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using FeatureGenerics.ViewModel;

namespace FeatureMinDimLevel1To10V {
    public class FeatureMinDimLevel1To10V : IFeaturePlugin {

        public string FeatureId {
					 get {
							
							return FeatureSet.MinDimLevelOneToTenVolt.FeatureId;
					 }
				}

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet, PrivilegesData privilegesData = null) {
            // The `as` cast gives null when the view model is another type, so the handler gets
            // null instead of an exception.
            return new MinDimLevelOneToTenVoltDataHandler(viewModel as MinDimLevel1To10VViewModel);
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null) {
					 // Ids are tested in turn, first in the if chain and then in the switch; any
					 // id that matches nothing falls through to null.
					 if(scriptId ==MinDimLevel1To10VScriptIds.WRITEFADETIME) 
					 {
							return new FastFadeDevice(commManager);
					 }
					 
                else if (scriptId == MinDimLevel1To10VScriptIds.DISABLECUSTOMLEVELS)
					 {
							return new EnabledFeatureHandler(commManager);
					 }
					 
                else if (scriptId == MinDimLevel1To10VScriptIds.WRITEMINIMUMLEVELS)
					 {
							return new MinDimLevelApplier(commManager);
					 }
					 
                else if (scriptId == MinDimLevel1To10VScriptIds.WRITEUSERCONFIGURATION)
					 {
							return new CurveSelectionFeature(commManager);
					 }
					 switch (scriptId) {
							
									// Switch case labels require these script ids to be
									// compile-time constants.
									case MinDimLevel1To10VScriptIds.WRITEMINLEVEL:
                        return new MinDimLevelDevice(commManager);
									 
										case MinDimLevel1To10VScriptIds.WRITESETTINGS:
											return new MinDimLevelBankHandler(commManager);
									 
									 case MinDimLevel1To10VScriptIds.CONFIGURATIONSCRIPT:
											return new DimToOffFeature(commManager);
								}
								return null;

        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId, string readableName, object specialParametersObject = null) {
            // The featureId and readableName arguments are not used here; the id and short name
            // always come from FeatureSet.
            return new MinDimLevel1To10VViewModel(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, FeatureSet.MinDimLevelOneToTenVolt.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null) {
            MinDimFeatureBinder.BindProperties(properties, viewModel);
        }

    }
}
