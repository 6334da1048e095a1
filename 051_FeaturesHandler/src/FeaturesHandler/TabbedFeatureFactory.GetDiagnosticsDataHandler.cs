/*
 * Builds master feature handlers for the selected device's diagnostics and energy meter tabs. It
 * checks which feature ids the device reports, finds the matching plugin through PluginLoader, and
 * wires a view model, data handler, script and device node into FeatureInfo entries. The public
 * entry points read deviceLayer.SelectedDevice and return null or an empty list when no device is
 * selected. Most handler chains run in the same order: get a view model, initialise it from the
 * device properties, get a data handler and wrap it in a FeatureDataScriptHandler. They then load
 * the script by the device's script id and attach script and node only once a script was found.
 * The legacy path instead builds its view model, data handler and script directly, without a
 * plugin.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureActiLume;
using FeatureAlo;
using FeatureAloMin;
using FeatureAmpDim;
using FeatureAoc;
using FeatureClo;
using FeatureCodedMains;
using FeatureCorridor;
using FeatureDiagnostics;
using FeatureDynadimmer;
using FeatureDynadimmerDualChannel;
using FeatureEcoFactoryLink;
using FeatureEmergency;
using FeatureEol;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using FeatureLampSelection;
using FeatureLineSwitch;
using FeatureMinDimLevel1To10V;
using FeatureMtpIndoor;
using FeatureOccupancyDaylight;
using FeatureStartFadeUpTime;
using FeatureTouchAndDim;
using FeatureWorkingHours;
using FeaturesHandler.DataHandler;
using FeaturesHandler.DataHandler.Diagnostics;
using FeaturesHandler.MasterFeatureHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// TabbedFeatureFactory
    /// </summary>
    public static class TabbedFeatureFactory
    {
        /// <summary>
        /// Gets the diagnostics data handler.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="communicationLayer">The communication layer.</param>
        /// <param name="profile">The application profile.</param>
        /// <returns>
        /// IDiagnosticsDataHandler.
        /// </returns>
        public static IDiagnosticsDataHandler GetDiagnosticsDataHandler(IDeviceLayer deviceLayer,
            ICommunicationLayer communicationLayer, ApplicationProfile profile)
        {
            // Everything below depends on the selected device; with none selected the method falls
            // through to return null.
            IDevice device = deviceLayer.SelectedDevice;

            if(device != null)
            {
                // A fresh native privilege set is created per call and shared by every feature
                // info built during this call.
                IPrivilegeSet privileges = new PrivilegesNative();

                // Selection order: a device with legacy diagnostics file content gets the legacy
                // handler even if it also reports LED diagnostics features; otherwise the general
                // LED feature wins over the LED subsets.
                if(HasLegacyDiagnostics(device))
                {
                    // use the legacy diagnostics
                    MasterFeatureHandlerBase legacyDiagnosticsHandler = ConstuctLegacyDiagnostic(deviceLayer,
                        communicationLayer, profile, privileges, device);
                    
                    // The wrapper is returned as the IDiagnosticsDataHandler, so callers see one
                    // handler whichever diagnostics source was picked.
                    return new DiagnosticsMasterFeatureHandlerWrapper(legacyDiagnosticsHandler);
                }
                else if(HasLedDiagnostics(device))
                {
                    // Here the general LED handler is labelled with FeatureSet.DiagnosticsLed,
                    // whereas GetDiagnosticsMasterFeatureHandlers labels the same handler with
                    // FeatureSet.Diagnostics.
                    return new DiagnosticsMasterFeatureHandlerWrapper(ConstructLedDiagnostics(profile, device, privileges,
                        FeatureSet.DiagnosticsLed));
                }

                // Reached only when the device has neither legacy content nor the general LED
                // feature; the subset handler is null when the device reports none of the four LED
                // subset features or none of them yields a script data handler.
                IMasterFeatureHandler ledDiagnosticsSubsetsHandler = ConstructLedDiagnostics(profile, device, privileges);
                if (ledDiagnosticsSubsetsHandler != null)
                {
                    return new DiagnosticsMasterFeatureHandlerWrapper(ledDiagnosticsSubsetsHandler);
                }
            }
            // Null means no device was selected or no diagnostics source could be built.
            return null;
        }

        /// <summary>
        /// Gets all diagnostics master feature handlers of the selected device.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="communicationLayer">The communication layer.</param>
        /// <param name="profile">The application profile.</param>
        public static List<IMasterFeatureHandler> GetDiagnosticsMasterFeatureHandlers(
            IDeviceLayer deviceLayer, ICommunicationLayer communicationLayer, ApplicationProfile profile)
        {
            // Unlike GetDiagnosticsDataHandler, this method collects the diagnostics sources
            // instead of picking one, so a device can contribute legacy, LED, LED subset and DIIA
            // handlers at once; the list stays empty without a selected device.
            List<IMasterFeatureHandler> featureHandlers = new List<IMasterFeatureHandler>();

            IDevice device = deviceLayer.SelectedDevice;

            if(device != null)
            {
                IPrivilegeSet privileges = new PrivilegesNative();

                if(HasLegacyDiagnostics(device))
                {
                    // The legacy handler needs no plugin or script lookup, so it is added as soon
                    // as legacy content exists.
                    featureHandlers.Add(ConstuctLegacyDiagnostic(deviceLayer, communicationLayer, profile, privileges,
                        device));
                }

                // The general LED handler is labelled FeatureSet.Diagnostics here; its view model,
                // version and script still come from the device's DiagnosticsLed feature.
                if(HasLedDiagnostics(device))
                {
                    // add general led diagnostics
                    featureHandlers.Add(ConstructLedDiagnostics(
                        profile, device, privileges, FeatureSet.Diagnostics));
                }

                // add led diagnostics subsets
                IMasterFeatureHandler ledDiagnosticsSubsetsHandler = ConstructLedDiagnostics(profile, device,
                    privileges);
                // The null checks leave out sources for which the device reports no matching
                // feature or no feature info could be built.
                if (ledDiagnosticsSubsetsHandler != null)
                {
                    featureHandlers.Add(ledDiagnosticsSubsetsHandler);
                }

                // construct the DIIA diagnostics handler.
                IMasterFeatureHandler diiaDiagnosticsFeatureHandler = ConstructDiiaDiagnostics(profile, device, privileges);
                if (diiaDiagnosticsFeatureHandler != null)
                {
                    featureHandlers.Add(diiaDiagnosticsFeatureHandler);
                }

                // construct the DIIA diagnostics subsets handler.
                List<IMasterFeatureHandler> diiaDiagnosticsSubsetsHandler = ConstructDiiaDiagnosticsSubsets(profile,
                    device, privileges);
                // The motor controller and emergency features each contribute their own handler,
                // so a device reporting both adds two entries here.
                if (diiaDiagnosticsSubsetsHandler.Any())
                {
                    featureHandlers.AddRange(diiaDiagnosticsSubsetsHandler);
                }
            }

            return featureHandlers;
        }

        /// <summary>
        /// Gets the energy meter data handlers of the selected device.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="profile">The application profile.</param>
        public static List<IMasterFeatureHandler> GetEnergyMeterDataHandlers(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            // Each energy meter source is optional; the list holds zero, one or two handlers, the
            // classic energy meter first, then DIIA.
            List<IMasterFeatureHandler> handlers = new List<IMasterFeatureHandler>();

            IDevice device = deviceLayer.SelectedDevice;

            if (device != null)
            {
                IMasterFeatureHandler energyMeterDataHandler = ConstructEnergyMeterDataHandler(deviceLayer, profile);
                if (energyMeterDataHandler != null)
                {
                    handlers.Add(energyMeterDataHandler);
                }

                IMasterFeatureHandler diiaEnergyMeterDataHandler = ConstructDiiaEnergyMeterDataHandler(deviceLayer, profile);
                if (diiaEnergyMeterDataHandler != null)
                {
                    handlers.Add(diiaEnergyMeterDataHandler);
                }
            }

            return handlers;
        }

        /// <summary>
        /// Determines whether the device has led diagnostics.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        /// bool.
        /// </returns>
        public static bool HasLedDiagnostics(IDevice device)
        {
            // Checks only the DiagnosticsLed feature id; the subset features are found separately
            // by GetLedDiagnosticsSubsets.
            return device.HasFeature(FeatureSet.DiagnosticsLed.FeatureId);
        }

        /// <summary>
        /// Gets the general led diagnostics features
        /// </summary>
        /// <param name="device">The device.</param>
        public static List<IFeatureSettings> GetLedDiagnosticsSubsets(IDevice device)
        {
            // Only these four LED subset ids are matched. The result keeps the device's feature
            // order, so a device listing Subset3 then Subset1 returns those two settings in that
            // order, and the list is empty when none match.
            List<string> allSubsetFeatures = new List<string>()
            {
                FeatureSet.DiagnosticsLedSubset1.FeatureId,
                FeatureSet.DiagnosticsLedSubset2.FeatureId,
                FeatureSet.DiagnosticsLedSubset3.FeatureId,
                FeatureSet.DiagnosticsLedSubset4.FeatureId
            };

            return device.Features.Where(f => (allSubsetFeatures.Contains(f.FeatureId))).ToList();
        }

        /// <summary>
        /// Determines whether the device holds legacy diagnostics file content.
        /// </summary>
        /// <param name="device">The device.</param>
        public static bool HasLegacyDiagnostics(IDevice device)
        {
            // Both null and empty content count as no legacy diagnostics.
            return !string.IsNullOrEmpty(device.DiagnosticsFileContent);
        }

        /// <summary>
        /// Returns the device's settings for the DIIA control gear and light source diagnostics, in
        /// device order; ConstructDiiaDiagnostics groups them into a single handler.
        /// </summary>
        static private List<IFeatureSettings> GetDiiADiagnosticsSubsets(IDevice device)
        {
            List<string> diiADiagnosticsFeatures = new List<string>()
            {
                FeatureSet.DiiADiagnosticsControlGear.FeatureId,
                FeatureSet.DiiADiagnosticsLightSource.FeatureId
            };

            return device.Features.Where(f => (diiADiagnosticsFeatures.Contains(f.FeatureId))).ToList();
        }

        /// <summary>
        /// Pairs each matching device setting with its FeatureSet descriptor so the handler can be
        /// labelled with that descriptor. A device reporting only DiagnosticsEmergency yields one
        /// tuple of its settings and FeatureSet.DiagnosticsEmergency, and a device listing an id
        /// twice yields two tuples.
        /// </summary>
        static private List<Tuple<IFeatureSettings, IFeatures>> GetDiagnosticSubsetFeatures(IDevice device)
        {
            List<IFeatures> allAvailableFeatures = new List<IFeatures>()
            {
                FeatureSet.DiagnosticsMotorController,
                FeatureSet.DiagnosticsEmergency
            };

            return device.Features.Where(f => allAvailableFeatures.Any(af => af.FeatureId.Equals(f.FeatureId)))
                .Select(df => new Tuple<IFeatureSettings, IFeatures>(df,
                    allAvailableFeatures.Find(af => af.FeatureId.Equals(df.FeatureId)))).ToList();
        }

        /// <summary>
        /// Builds one master handler for up to three DIIA energy features, each read through the
        /// shared DiiAEnergyMeter plugin.
        /// </summary>
        static private MasterFeatureHandlerBase ConstructDiiaEnergyMeterDataHandler(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            IDevice device = deviceLayer.SelectedDevice;

            if (device != null)
            {
                // if the device has the DIIA feature dependent of the EnergyMeter ones,
                // construct the features.
                if (device.Features.Any(x => x.FeatureId == FeatureSet.DiiAActiveEnergy.FeatureId) ||
                      device.Features.Any(x => x.FeatureId == FeatureSet.DiiAApparentEnergy.FeatureId) ||
                      device.Features.Any(x => x.FeatureId == FeatureSet.DiiALoadSideEnergy.FeatureId))
                {
                    // Entered when at least one of the three DIIA energy features is present; if
                    // no info can be built, the handler is still returned with no feature info.
                    MasterFeatureHandlerBase masterFeatureHandler = new MasterFeatureHandlerBase();

                    // ConstructFeatureInfo repeats the presence check per feature, so absent
                    // features return null and are skipped; infos are added in the order active,
                    // apparent, load side energy.
                    FeatureInfo featureInfo = ConstructFeatureInfo(deviceLayer, profile, FeatureSet.DiiAActiveEnergy);
                    if (featureInfo != null)
                    {
                        masterFeatureHandler.AddFeatureInfo(featureInfo);
                    }

                    featureInfo = ConstructFeatureInfo(deviceLayer, profile, FeatureSet.DiiAApparentEnergy);
                    if (featureInfo != null)
                    {
                        masterFeatureHandler.AddFeatureInfo(featureInfo);
                    }

                    featureInfo = ConstructFeatureInfo(deviceLayer, profile, FeatureSet.DiiALoadSideEnergy);
                    if (featureInfo != null)
                    {
                        masterFeatureHandler.AddFeatureInfo(featureInfo);
                    }

                    return masterFeatureHandler;
                }
            }
            // No device, or none of the three DIIA energy features present.
            return null;
        }

        static private IMasterFeatureHandler ConstructEnergyMeterDataHandler(IDeviceLayer deviceLayer, ApplicationProfile profile)
        {
            IDevice device = deviceLayer.SelectedDevice;

            // All is true for an empty feature list, so a device without any features also yields
            // null here.
            if (device == null || device.Features.All(x => x.FeatureId != FeatureSet.EnergyMeter.FeatureId))
            {
                return null;
            }

            string featureId = FeatureSet.EnergyMeter.FeatureId;

            // Without a plugin registered for the energy meter id nothing can be built.
            IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);

            if (plugin == null)
            {
                return null;
            }
            
            // First cannot throw here because the guard above ensures a setting with this id
            // exists; its version selects the view model.
            int featureVersion =
                device.Features.First(x => x.FeatureId == featureId).FeatureVersion;

            IPrivilegeSet privileges = new PrivilegesNative();

            //get the view model
            FeatureViewModel viewmodel = plugin.GetViewModel(featureVersion, null, null);

            // The view model is initialised from the device properties before the data handler is
            // created from it.
            plugin.InitializeViewModel(device.DeviceProperties, viewmodel, null);

            ICommunicationManager comManager = CommunicationManager.Instance;

            // The data handler created from the initialised view model is the object that later
            // receives the script and device node.
            FeatureDataHandlerBase energyMeterDataHandler = plugin.GetDataHandler(viewmodel, null);

            // The script handler wraps the data handler now; script and nodes are attached to the
            // data handler further down, only once a script was found.
            IScriptDataHandler featureHandler = new FeatureDataScriptHandler(
                energyMeterDataHandler, privileges, profile, false);

            // The script name is taken from the device for the energy meter feature id and
            // resolved by the plugin against CommunicationManager.Instance.
            string energyMeterCanNavigationFileName = device.GetFeatureScriptId(FeatureSet.EnergyMeter.FeatureId);

            FeatureScript energyMeterScript = plugin.GetScript(energyMeterCanNavigationFileName, comManager, null);

            // A missing script abandons the whole handler, so no energy meter handler without a
            // script is returned.
            if (energyMeterScript == null)
            {
                return null;
            }

            energyMeterDataHandler.Script = energyMeterScript;
            // Reads and writes both target the device's own node.
            energyMeterDataHandler.ReadNode = device.Node;
            energyMeterDataHandler.WriteNode = device.Node;

            MasterFeatureHandlerBase masterFeatureHandler = new MasterFeatureHandlerBase();
            // The single info is labelled FeatureSet.EnergyMeter and carries the device's feature
            // version and the privileges created above.
            masterFeatureHandler.AddFeatureInfo(new FeatureInfo(featureHandler, null, FeatureSet.EnergyMeter, viewmodel,
                featureVersion, privileges, null));

            return masterFeatureHandler;
        }

        /// <summary>
        /// Constructs the DIIA feature information.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="feature">The DIIA energy feature.</param>
        /// <returns>
        /// FeatureInfo.
        /// </returns>
        static private FeatureInfo ConstructFeatureInfo(IDeviceLayer deviceLayer, 
            ApplicationProfile profile, IFeatures feature)
        {
            // No null check on the device here; the only caller,
            // ConstructDiiaEnergyMeterDataHandler, checks it before calling.
            IDevice device = deviceLayer.SelectedDevice;

            if (device.Features.Any(f => f.FeatureId == feature.FeatureId))
            {
                // All three DIIA energy features share the DiiAEnergyMeter plugin; the concrete
                // feature is told apart only by the id and short name passed to GetViewModel.
                string featureId = FeatureSet.DiiAEnergyMeter.FeatureId;

                IFeaturePlugin plugin = PluginLoader.FindPlugin(featureId);

                if (plugin != null)
                {
                    // The version comes from the concrete energy feature's setting, not from a
                    // DiiAEnergyMeter entry.
                    int featureVersion = device.Features.First(f => f.FeatureId == feature.FeatureId).FeatureVersion;

                    IPrivilegeSet privileges = new PrivilegesNative();

                    // The view model gets the concrete feature's id and short name, e.g. those of
                    // DiiAApparentEnergy.
                    FeatureViewModel viewmodel = plugin.GetViewModel(featureVersion, feature.FeatureId, feature.ShortName);

                    plugin.InitializeViewModel(device.DeviceProperties, viewmodel, null);

                    FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewmodel, null);

                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(
                        dataHandler, privileges, profile, false);

                    // The script id is resolved for the concrete feature, so each energy feature
                    // loads the script the device names for it.
                    string scriptId = device.GetFeatureScriptId(feature.FeatureId);

                    FeatureScript script = plugin.GetScript(scriptId, CommunicationManager.Instance);

                    // Without a script the feature is dropped and null is returned.
                    if (script != null)
                    {
                        dataHandler.Script = script;
                        // For these features only the read node is assigned.
                        dataHandler.ReadNode = device.Node;

                        // Each DIIA energy info is labelled FeatureSet.DiiAEnergyMeter, whichever
                        // concrete feature it reads.
                        return new FeatureInfo(scriptDataHandler, null, FeatureSet.DiiAEnergyMeter, viewmodel, 
                            featureVersion, privileges, null);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the feature infos of the given diagnostics features.
        /// </summary>
        /// <param name="diagnosticsFeatures">The diagnostics features of the device.</param>
        /// <param name="feature">The feature the infos belong to.</param>
        /// <param name="device">The device.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="privileges">The privileges.</param>
        static private IEnumerable<IFeatureInfo> ProcessDiagnosticsFeatures(IEnumerable<IFeatureSettings> diagnosticsFeatures,
            IFeatures feature, IDevice device, ApplicationProfile profile, IPrivilegeSet privileges)
        {
            // Builds at most one info per setting; settings whose script data handler cannot be
            // built are left out, so the list may be shorter than the input or empty.
            List<IFeatureInfo> featureInfos = new List<IFeatureInfo>();

            //process the features
            foreach (IFeatureSettings diagnosticFeature in diagnosticsFeatures)
            {
                string subsetFeatureId = diagnosticFeature.FeatureId;

                int featureVersion = diagnosticFeature.FeatureVersion;

                IFeaturePlugin plugin;

                //get the view model
                if (feature.FeatureId.Equals(FeatureSet.DiiADiagnostics.FeatureId))
                {
                    // The DIIA diagnostics group uses its own plugin; every other group, including
                    // the LED, motor controller and emergency groups, goes through the general
                    // diagnostics plugin.
                    plugin = PluginLoader.FindPlugin(FeatureSet.DiiADiagnostics.FeatureId);
                }
                else
                {
                    plugin = PluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);
                }

                DiagnosticsViewModel viewmodel;

                // The as cast leaves the view model null if the plugin returns a view model of
                // another type.
                if (plugin != null)
                {
                    viewmodel = plugin.GetViewModel(featureVersion, subsetFeatureId,
                        FeatureSet.GetShortNameByFeatureId(subsetFeatureId)) as DiagnosticsViewModel;
                }
                else
                {
                    // Without a plugin a plain view model is built from the subset id, its short
                    // name and the subset version.
                    viewmodel =
                        new DiagnosticsViewModel(subsetFeatureId, FeatureSet.GetShortNameByFeatureId(subsetFeatureId),
                            featureVersion);
                }

                // Script id of the individual subset feature, e.g. LED subset 2, not of the group
                // feature.
                string subsetScriptId = device.GetFeatureScriptId(subsetFeatureId);

                if (feature.FeatureId.Equals(FeatureSet.DiiADiagnostics.FeatureId))
                {
                    IScriptDataHandler dataHandler= GetDiiaScriptDataHandler(device, profile, privileges, viewmodel, subsetScriptId);
                
                    if (dataHandler != null)
                    {
                        // Each info carries the group feature as its label while view model and
                        // version come from the individual subset setting.
                        featureInfos.Add(new FeatureInfo(dataHandler, null, feature, viewmodel, featureVersion, privileges, null));
                    }
                }
                else
                {
                    IScriptDataHandler dataHandler = GetDiagnosticsScriptDataHandler(device, profile, privileges, viewmodel, subsetScriptId);

                    if (dataHandler != null)
                    {
                        featureInfos.Add(new FeatureInfo(dataHandler, null, feature, viewmodel, featureVersion, privileges, null));
                    }
                }
                
            }

            return featureInfos;
        }

        /// <summary>
        /// Gets the script data handler of a DIIA diagnostics feature.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="viewModel">The diagnostics view model.</param>
        /// <param name="scriptId">The script id.</param>
        static private IScriptDataHandler GetDiiaScriptDataHandler(IDevice device, ApplicationProfile profile,
            IPrivilegeSet privileges, DiagnosticsViewModel viewModel, string scriptId)
        {
            // Returns null when the DIIA diagnostics plugin or the script is missing; otherwise
            // the returned wrapper belongs to a data handler whose script, read node and write
            // node are set to the device's.
            IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.DiiADiagnostics.FeatureId);

            if (plugin != null)
            {
                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);

                IScriptDataHandler result = new FeatureDataScriptHandler(dataHandler, privileges, profile,
                    false);

                FeatureScript script = plugin.GetScript(scriptId, CommunicationManager.Instance);

                if (script != null)
                {
                    dataHandler.Script = script;
                    dataHandler.ReadNode = device.Node;
                    dataHandler.WriteNode = device.Node;
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the script data handler of a diagnostics feature.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="viewModel">The diagnostics view model.</param>
        /// <param name="scriptId">The script id.</param>
        static private IScriptDataHandler GetDiagnosticsScriptDataHandler(IDevice device,
            ApplicationProfile profile, IPrivilegeSet privileges, DiagnosticsViewModel viewModel, string scriptId)
        {
            IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);

            // Only a plugin of the FeatureDiagnostics type is accepted; any other or a missing
            // plugin yields null.
            if(plugin is FeatureDiagnostics.FeatureDiagnostics diagnosticsPlugin)
            {
                // The view model is initialised from the device properties before the data handler
                // is built from it.
                plugin.InitializeViewModel(device.DeviceProperties, viewModel, null);

                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);

                IScriptDataHandler result = new FeatureDataScriptHandler(dataHandler, privileges, profile,
                    false);

                FeatureScript script = plugin.GetScript(scriptId, CommunicationManager.Instance);

                if (script != null)
                {
                    // Script and both nodes are attached only after a script was found, so null is
                    // returned rather than a handler without one.
                    dataHandler.Script = script;
                    dataHandler.ReadNode = device.Node;
                    dataHandler.WriteNode = device.Node;
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Constructs the handler of the legacy diagnostics.
        /// </summary>
        /// <param name="deviceLayer">The device layer.</param>
        /// <param name="communicationLayer">The communication layer.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="selectedDevice">The selected device.</param>
        static private MasterFeatureHandlerBase ConstuctLegacyDiagnostic(IDeviceLayer deviceLayer,
            ICommunicationLayer communicationLayer, ApplicationProfile profile, IPrivilegeSet privileges,
            IDevice selectedDevice)
        {
            // The legacy path uses no plugin: view model id and short name come from
            // FeatureSet.Diagnostics and the version is the fixed FeatureOnlyFeatureVersion1, not
            // a device setting.
            DiagnosticsViewModel viewmodel = new DiagnosticsViewModel(FeatureSet.Diagnostics.FeatureId,
                FeatureSet.Diagnostics.ShortName, FeatureSet.FeatureOnlyFeatureVersion1);

            // The legacy data handler receives the device and communication layers directly.
            DiagnosticsLegacyDataHandler dataHandler = new DiagnosticsLegacyDataHandler(viewmodel,
                deviceLayer, communicationLayer);

            IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, profile,
                false);

            // The legacy script is created directly on CommunicationManager.Instance, so this path
            // has no missing-script case and the method does not return null.
            FeatureScript script = new DiagnosticsLegacyScript(CommunicationManager.Instance);

            dataHandler.Script = script;

            // Only the read node is set for the legacy handler.
            dataHandler.ReadNode = selectedDevice.Node;

            MasterFeatureHandlerBase masterFeatureHandler = new MasterFeatureHandlerBase();

            masterFeatureHandler.AddFeatureInfo(new FeatureInfo(scriptDataHandler, null, 
                FeatureSet.Diagnostics, viewmodel, FeatureSet.FeatureOnlyFeatureVersion1, privileges, null));

            return masterFeatureHandler;
        }

        /// <summary>
        /// Constructs the handler of the general led diagnostics.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        /// <param name="feature">The feature the handler is shown as.</param>
        static private IMasterFeatureHandler ConstructLedDiagnostics(ApplicationProfile profile,
            IDevice selectedDevice, IPrivilegeSet privileges, IFeatures feature)
        {
            // Stays null unless the general diagnostics plugin is found and is a
            // FeatureDiagnostics instance.
            MasterFeatureHandlerBase masterFeatureHandler = null;

            IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.Diagnostics.FeatureId);

            if (plugin is FeatureDiagnostics.FeatureDiagnostics diagnosticsPlugin)
            {
                // First throws InvalidOperationException if the device lacks DiagnosticsLed; both
                // callers check HasLedDiagnostics before calling.
                int featureVersion = selectedDevice.Features
                    .First(f => f.FeatureId == FeatureSet.DiagnosticsLed.FeatureId).FeatureVersion;

                //get the view model
                FeatureViewModel viewmodel = diagnosticsPlugin.GetViewModel(featureVersion,
                    FeatureSet.DiagnosticsLed.FeatureId, FeatureSet.DiagnosticsLed.ShortName);

                plugin.InitializeViewModel(selectedDevice.DeviceProperties, viewmodel, null);

                FeatureDataHandlerBase dataHandler = diagnosticsPlugin.GetDataHandler(viewmodel, null, null);

                IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, profile,
                    false);

                // The script id comes from the DiagnosticsLed feature even when the info is
                // labelled FeatureSet.Diagnostics.
                string scriptId = selectedDevice.GetFeatureScriptId(FeatureSet.DiagnosticsLed.FeatureId);

                FeatureScript script = diagnosticsPlugin.GetScript(scriptId, CommunicationManager.Instance);

                // The handler is created before the script check, so a missing script gives an
                // empty handler rather than null.
                masterFeatureHandler = new MasterFeatureHandlerBase();

                if (script != null)
                {
                    dataHandler.Script = script;
                    dataHandler.ReadNode = selectedDevice.Node;

                    // The info is labelled with the feature passed in, which lets the two callers
                    // show the same LED data under different feature entries.
                    masterFeatureHandler.AddFeatureInfo(new FeatureInfo(scriptDataHandler, null, feature, viewmodel,
                        featureVersion, privileges, null));
                }
            }

            return masterFeatureHandler;
        }

        /// <summary>
        /// Constructs the handler of the led diagnostics subsets.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        static private IMasterFeatureHandler ConstructLedDiagnostics(ApplicationProfile profile,
            IDevice selectedDevice, IPrivilegeSet privileges)
        {
            // All LED subset features go into one handler labelled FeatureSet.DiagnosticsLed; e.g.
            // a device with Subset1 and Subset4 yields one handler with up to two infos.
            IEnumerable<IFeatureSettings> ledDiagnosticsSubsets = GetLedDiagnosticsSubsets(selectedDevice);

            //if the device does not have the diagnostics feature, do not continue
            if (ledDiagnosticsSubsets.Any())
            {
                return ConstructDiagnosticsSubsets(FeatureSet.DiagnosticsLed, ledDiagnosticsSubsets, selectedDevice,
                    profile, privileges);
            }
            // Null when the device reports none of the LED subsets.
            return null;
        }

        /// <summary>
        /// Constructs the handler of the DIIA diagnostics.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        static private IMasterFeatureHandler ConstructDiiaDiagnostics(ApplicationProfile profile,
            IDevice selectedDevice, IPrivilegeSet privileges)
        {
            // Control gear and light source settings are grouped into one handler labelled
            // FeatureSet.DiiADiagnostics, the id ProcessDiagnosticsFeatures tests to choose the
            // DIIA plugin.
            IEnumerable<IFeatureSettings> diagnosticsSubsets = GetDiiADiagnosticsSubsets(selectedDevice);

            if (diagnosticsSubsets.Any())
            {
                return ConstructDiagnosticsSubsets(FeatureSet.DiiADiagnostics, diagnosticsSubsets, selectedDevice, profile,
                    privileges);
            }
            return null;
        }

        /// <summary>
        /// Constructs one handler per diagnostics subset feature of the device.
        /// </summary>
        /// <param name="profile">The application profile.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="privileges">The privileges.</param>
        static private List<IMasterFeatureHandler> ConstructDiiaDiagnosticsSubsets(ApplicationProfile profile,
            IDevice selectedDevice, IPrivilegeSet privileges)
        {
            // Each motor controller or emergency setting gets its own handler, labelled with its
            // own descriptor.
            List<Tuple<IFeatureSettings, IFeatures>> diagnosticsSubsets = GetDiagnosticSubsetFeatures(selectedDevice);

            //if the device does not have the diagnostics feature, do not continue
            if (diagnosticsSubsets.Any())
            {
                List<IMasterFeatureHandler> result = new List<IMasterFeatureHandler>();
                foreach (Tuple<IFeatureSettings, IFeatures> featureTuple in diagnosticsSubsets)
                {
                    // A one-element list lets ConstructDiagnosticsSubsets build a separate handler
                    // for each feature.
                    result.Add(ConstructDiagnosticsSubsets(featureTuple.Item2,
                        new List<IFeatureSettings> { featureTuple.Item1 }, selectedDevice, profile, privileges));
                }

                return result;
            }
            // An empty list rather than null, so the caller can call Any on the result directly.
            return new List<IMasterFeatureHandler>();
        }

        /// <summary>
        /// Constructs a master feature handler holding the infos of the given diagnostics features.
        /// </summary>
        /// <param name="feature">The feature the infos belong to.</param>
        /// <param name="diagnosticsFeatures">The diagnostics features of the device.</param>
        /// <param name="selectedDevice">The selected device.</param>
        /// <param name="profile">The application profile.</param>
        /// <param name="privileges">The privileges.</param>
        static private IMasterFeatureHandler ConstructDiagnosticsSubsets(IFeatures feature,
            IEnumerable<IFeatureSettings> diagnosticsFeatures, IDevice selectedDevice, ApplicationProfile profile,
            IPrivilegeSet privileges)
        {
            IEnumerable<IFeatureInfo> featureInfos = ProcessDiagnosticsFeatures(diagnosticsFeatures, feature, selectedDevice, profile,
                privileges);

            // The infos are materialised once and then both tested and iterated.
            List<IFeatureInfo> diagnosticsInfos = featureInfos.ToList();

            //if the device does not have the diagnostics feature, do not continue
            if (diagnosticsInfos.Any())
            {
                // A handler is created only when at least one info exists, so null tells callers
                // that no setting produced a usable script data handler.
                IMasterFeatureHandler result = new MasterFeatureHandlerBase();
                foreach (IFeatureInfo info in diagnosticsInfos)
                {
                    result.AddFeatureInfo(info);
                }

                return result;
            }

            return null;
        }
    }
}
