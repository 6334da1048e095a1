/*
 * Wires each of a device's features to a script and to the network nodes it reads from and writes
 * to, after setting capability flags on the device's properties. Master view models fan out over
 * their facade's script handlers, while other features use their single script handler. Each pair
 * goes through one shared routine that picks a path by whether the device has the feature and
 * whether it is an ActiLume feature. Scripts come from the plugin PluginLoader finds for the
 * feature id, with CommunicationManager.Instance passed in. A correction pass then runs, and
 * features left without a script are dropped from the caller's list, except EcoFactoryLink.
 */
using CommLayer;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureActiLume.ViewModel;
using FeatureEcoFactoryLink;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeaturesHandler
{

    public class FeaturesHandlerInitializers : IFeaturesHandlerInitializers
    {
        /// <summary>
        /// Feature ids routed to InitializeActiLume, whose script request also passes the view
        /// model's FullFunctionality flag, instead of the generic plugin path.
        /// </summary>
        private static readonly List<string> _actiLumeScripts = new List<string>()
        {
            FeatureSet.ActiLumeGeneral.FeatureId,
            FeatureSet.ActiLumeMode.FeatureId,
            FeatureSet.ActiLumeScene.FeatureId,
            FeatureSet.ActiLumeWiredMode.FeatureId,
            FeatureSet.ActiLumeWiredScene.FeatureId
        };
        private static readonly IPrivilegeSet _privileges = new PrivilegesNative();

        /// <summary>
        /// Uses an explicit script id instead of asking the device for one, and points both read
        /// and write at the device's own node. If no plugin exists for the feature id, Script is
        /// set to null.
        /// </summary>
        public void InitDataHandlerScript(IDevice deviceToInit, IFeatureInfo featureInfo, string script)
        {
            FeatureScript featureScript = GetScriptFromId(featureInfo.Feature.FeatureId, script, CommunicationManager.Instance);

            featureInfo.ScriptHandler.Script = featureScript;

            featureInfo.ScriptHandler.ReadNode = deviceToInit.Node;
            featureInfo.ScriptHandler.WriteNode = deviceToInit.Node;
        }

        public void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, ICloudDatabaseHandler cloudDbHandler = null)
        {
            // Reading and writing both target the device's node in this overload.
            InitViewModelsAndDataHandlers(deviceToInit, featuresInfos, deviceToInit.Node, deviceToInit.Node, cloudDbHandler);
        }

        public void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, NetworkNode readNode, NetworkNode writeNode, ICloudDatabaseHandler cloudDbHandler = null)
        {
            // Runs before any plugin receives DeviceProperties, so the capability flags are
            // already set when view models are initialized.
            SetupFeatureAvailability(deviceToInit);

            foreach (IFeatureInfo featureInfo in featuresInfos)
            {
                // Each script handler of a master view model carries its own model, feature id and
                // extension, and each is initialized on its own with the same nodes and cloud
                // handler.
                if (featureInfo.ViewModel is MasterViewModel)
                {
                    foreach (IScriptDataHandler dataHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                    {
                        FeatureViewModel viewModel = dataHandler.Model;
                        string featureId = viewModel.FeatureId;
                        int? featureIdExtension = viewModel.FeatureIdExtension;

                        InitializeViewModelAndDataHandlers(deviceToInit, readNode, writeNode, cloudDbHandler, featureId, featureIdExtension, viewModel, dataHandler);
                    }
                }
                else
                {
                    string initializeFeatureId = featureInfo.FeatureSettings.FeatureId;
                    int? initializeFeatureIdExtension = featureInfo.FeatureSettings.FeatureIdExtension;

                    FeatureViewModel initializeViewModel = featureInfo.ViewModel;
                    IScriptDataHandler initializeScriptHandler = featureInfo.ScriptHandler;
                    InitializeViewModelAndDataHandlers(deviceToInit, readNode, writeNode, cloudDbHandler, initializeFeatureId, initializeFeatureIdExtension, initializeViewModel, initializeScriptHandler);
                }
            }


            // Runs on the whole list after every handler has been initialized and before the
            // filtering below.
            FeatureViewModelCorrection.ApplyCorrection(featuresInfos);

            // Mutates the caller's list. An item stays when its single handler has a script or its
            // facade has any script handlers. Otherwise it is removed, unless its feature is
            // EcoFactoryLink, which stays even without a script.
            featuresInfos.RemoveAll(item =>
            {
                if (item.ScriptHandler?.Script != null || item.DataHandlerFacade.ScriptHandlers.Any())
                {
                    return false;
                }

                return item.Feature.FeatureId != FeatureSet.EcoFactoryLink.FeatureId;
            });
        }

        private static void SetupFeatureAvailability(IDevice device)
        {
            // Flags are set only for properties implementing IPropertiesInterfaceSelection and are
            // only ever set to true here, so a flag that is already true stays true even when the
            // device lacks the feature.
            if (device.DeviceProperties is IPropertiesInterfaceSelection properties)
            {
                if (device.Features.Any(f => f.FeatureId == FeatureSet.AmpDimLed.FeatureId))
                {
                    properties.SupportsAmpDim = true;
                }            

                if (device.Features.Any(f => f.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                {
                    properties.SupportsMinDimLevel = true;
                }
                
                if (device.Features.Any(f => f.FeatureId == FeatureSet.LineSwitch.FeatureId))
                {
                    properties.SupportsLineSwitch = true;
                }
            }
        }

        private void InitializeViewModelAndDataHandlers(IDevice deviceToInit, NetworkNode readNode, NetworkNode writeNode, ICloudDatabaseHandler cloudDbHandler, string featureId, int? featureIdExtension, FeatureViewModel viewModel, IScriptDataHandler scriptHandler)
        {
            // For a feature the device lacks, only EcoFactoryLink and CodedLightRandomize get any
            // setup, and the early return skips the node assignment at the end.
            // CodedLightRandomize gets only a WriteNode, never a ReadNode.
            if (!deviceToInit.HasFeature(featureId, featureIdExtension))
            {
                if (featureId == FeatureSet.EcoFactoryLink.FeatureId)
                {
                    FactoryLinkViewModel factoryViewModel = viewModel as FactoryLinkViewModel;

                    if (factoryViewModel != null)
                    {
                        // This is null when the caller used the default, and the plugin is
                        // initialized with a null read node.
                        factoryViewModel.CloudDbHandler = cloudDbHandler;

                        IFeaturePlugin featurePlugin = PluginLoader.FindPlugin(featureId);

                        featurePlugin?.InitializeViewModel(deviceToInit.DeviceProperties, viewModel, null);
                    }
                }
                else if (featureId == FeatureSet.CodedLightRandomize.FeatureId)
                {
                    IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);

                    // The script id comes from the view model's feature version, not from
                    // GetFeatureScriptId on the device.
                    string scriptId = GetScriptId(viewModel.FeatureVersion);
                    scriptHandler.Script = plugin?.GetScript(scriptId, CommunicationManager.Instance);

                    scriptHandler.WriteNode = writeNode;
                }

                return;
            }
            else if (_actiLumeScripts.Contains(featureId))
            {
                // The cast throws InvalidCastException if an ActiLume view model is not a
                // FeatureViewModelWithFullFunctionality.
                InitializeActiLume(deviceToInit, featureId, featureIdExtension, scriptHandler, (FeatureViewModelWithFullFunctionality)viewModel, readNode);
            }
            else
            {
                IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);
                if (plugin != null)
                {
                    plugin.InitializeViewModel(deviceToInit.DeviceProperties, viewModel, readNode);
                }
                InitializeDataHandler(deviceToInit, featureId, featureIdExtension, scriptHandler);
            }

            // Reached only for features the device has, after the script has been set on the
            // handler.
            scriptHandler.ReadNode = readNode;
            scriptHandler.WriteNode = writeNode;
            
        }

        private void InitializeDataHandler(IDevice device, string featureId, int? featureIdExtension, IScriptDataHandler dataHandler)
        {
            // The device supplies the script id for this feature id and extension, so the same
            // feature can get different scripts on different devices.
            string scriptId = device.GetFeatureScriptId(featureId, featureIdExtension);
            dataHandler.Script = GetScriptFromId(featureId, scriptId, CommunicationManager.Instance);
        }

        private void InitializeActiLume(IDevice device, string featureId, int? featureIdExtension, IScriptDataHandler dataHandler, FeatureViewModelWithFullFunctionality viewModel, NetworkNode readNode)
        {
            string scriptId = device.GetFeatureScriptId(featureId, featureIdExtension);
            IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);

            if (plugin != null)
            {
                plugin.InitializeViewModel(device.DeviceProperties, viewModel, readNode);
            }
            
            // Without a plugin the script is null, and the removal step can then drop a non-master
            // feature whose facade has no script handlers.
            FeatureScript script = plugin != null ? plugin.GetScript(scriptId, CommunicationManager.Instance, viewModel.FullFunctionality) : null;
            dataHandler.Script = script;
        }

        /// <summary>
        /// Returns null when PluginLoader finds no plugin for the feature id, and callers assign
        /// that null directly to the handler.
        /// </summary>
        private FeatureScript GetScriptFromId(string featureId, string scriptId, ICommunicationManager commManager)
        {
            IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);

            if (plugin == null)
            {
                return null;
            }
            else
            {
                return plugin.GetScript(scriptId, commManager);
            }
        }

        /// <summary>
        /// Yields the looked-up resource string only when featureVersion equals
        /// ConstantProvider.awe(4). Any other version gives an empty string, which is passed
        /// unchanged to the plugin's GetScript.
        /// </summary>
        private string GetScriptId(int featureVersion)
        {
            if (featureVersion == ConstantProvider.awe(4))
            {
                return ResourceStrings.LookupString(39702);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
