/*
 * Builds the list of configurable feature entries for one connected device from the feature
 * settings the device reports. InitializeFeatures runs a fixed sequence of Add methods that all
 * append to one shared list. Each Add method looks up the plugin for a feature id, asks it for a
 * view model and a data handler, wraps the handler in a FeatureDataScriptHandler and appends a
 * FeatureInfo. Entries the privilege set does not show are then removed, and the OccupancyDaylight
 * and FieldTaskTuning entries may be merged into one. Finally each entry gets a FeatureType read
 * from the SQLite feature type table, and subclasses supply the base and profile entries and the
 * application profile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using DatabaseHandler;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeaturesHandler.DataHandler;
using FeaturesHandler.ViewModel;
using FeatureWelvilor;
using Microsoft.CSharp.RuntimeBinder;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Abstract feature factory class
    /// </summary>
    public abstract class AbstractFeatureFactory : IFeatureFactory
    {
        /// <summary>
        /// Called by InitializeFeatures after the WELVILOR entry is added, so base entries are
        /// never flagged as write-protectable or listed in its view model. It runs before the
        /// privilege filter, so base entries are hidden like any other. It receives only the list
        /// and the privileges, not the device settings.
        /// </summary>
        internal abstract void AddBaseFeatures(List<IFeatureInfo> featureListToBuild, IPrivilegeSet privileges);

        /// <summary>
        /// Called last among the device-driven steps and just before AddWelvilorFeature, so any
        /// entry it adds whose id is in the WELVILOR protected set is flagged like the built-in
        /// entries.
        /// </summary>
        internal abstract void AddProfileFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges);

        /// <summary>
        /// Called again for every script handler created in the Add methods, so one list build asks
        /// for the profile many times rather than reading it once.
        /// </summary>
        protected abstract ApplicationProfile GetApplicationProfile();

        /// <summary>
        /// Initialize the device's feature list
        /// </summary>
        /// <param name="deviceFeatures">device's feature list</param>
        /// <param name="device">device to get features for</param>
        /// <returns>feature list</returns>
        public List<IFeatureInfo> InitializeFeatures(List<IFeatureSettings> deviceFeatures, IDevice device = null)
        {
            // A new privilege set is made for each build and shared by every handler and entry
            // created below, and by the visibility filter further down.
            IPrivilegeSet privileges = new PrivilegesNative();
            List<IFeatureInfo> featureList = new List<IFeatureInfo>();

            // Without a device, which is the default argument, or when the device reports
            // SupportsWriteProtectionError, the result is an empty list and no plugin, privilege
            // or database lookup runs.
            if (device == null || device.DeviceProperties.SupportsWriteProtectionError)
            {
                return featureList;
            }

            // The last argument, fullFunctionality, is always true from this caller and reaches
            // the general, mode and scene view models built in AddDeviceFeatures. The Add calls
            // append in this fixed order, which is the order of entries in the result, apart from
            // a merged entry placed at the end.
            AddDeviceFeatures(featureList, deviceFeatures, device, privileges, true);
            AddLampFeatures(featureList, deviceFeatures, privileges);
            AddOutputFeatures(featureList, deviceFeatures, privileges);
            AddGeneralFeatures(featureList, deviceFeatures, privileges);
            AddCorridorModeFeatures(featureList, deviceFeatures, privileges);
            AddDaliFeatures(featureList, deviceFeatures, privileges);
            AddBoxFeatures(featureList, deviceFeatures, privileges);
            AddResetModulesValuesCommand(featureList, deviceFeatures, privileges);
            AddCodedLightFeatures(featureList, deviceFeatures, privileges);
            AddProfileFeatures(featureList, deviceFeatures, privileges);
            // WELVILOR must come after every feature it can protect has been added. It marks entries
            // that are already in the list and, from version 3, lists them inside its own view
            // model.
            AddWelvilorFeature(featureList, deviceFeatures, privileges);
            // Base entries come after WELVILOR, so its flagging loop has already run and never
            // sees them.
            AddBaseFeatures(featureList, privileges);

            // Hidden entries are collected first and removed in a second loop, because removing
            // from featureList while the foreach enumerates it would throw
            // InvalidOperationException.
            List<IFeatureInfo> hiddenFeatures = new List<IFeatureInfo>();
            foreach (IFeatureInfo featureInfo in featureList)
            {
                // An id that FeatureKeys cannot map to a Feature2 value is treated as hidden, the
                // same as one the privilege set does not show. The WELVILOR view model was filled
                // before this step, so from version 3 it can still list an id whose own entry is
                // removed here.
                Feature2? feature = FeatureKeys.ToFeature(featureInfo.Feature.FeatureId);
                if (feature == null || !privileges.IsFeatureShown(feature.Value))
                {
                    hiddenFeatures.Add(featureInfo);
                }
            }

            foreach (IFeatureInfo featureInfo in hiddenFeatures)
            {
                featureList.Remove(featureInfo);
            }

            // Merging runs after the filter, so it happens only when both the OccupancyDaylight
            // and FieldTaskTuning entries survived it. The merged entry itself is not checked
            // against IsFeatureShown.
            MergeFttOsdhFeatures(featureList, deviceFeatures, privileges);

            // Types are set last so that the merged entry also receives one, looked up under its
            // own FttOsdh id.
            SetFeatureTypes(featureList);
            return featureList;
        }

        /// <summary>
        /// Initialize the feature and add it to the feature info features list
        /// </summary>
        /// <param name="featuresToInitialize">available features</param>
        /// <param name="featureListToBuild">feature list to build</param>
        /// <param name="deviceFeatures">device's feature list</param>
        /// <param name="privileges">privileges</param>
        internal void BuildFeatures(List<IFeatures> featuresToInitialize, ref List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // Only candidates whose id appears somewhere in deviceFeatures are built, in the order
            // of featuresToInitialize rather than the device's order. An id the device lists twice
            // still yields one entry, while a candidate repeated in featuresToInitialize yields
            // one entry per repeat.
            foreach (IFeatures feat in featuresToInitialize.Where(f => deviceFeatures.Any(df => df.FeatureId.Equals(f.FeatureId))))
            {
                // A feature with no loaded plugin is skipped without error, so a reported feature
                // can be absent from the result.
                IFeaturePlugin plugin = PluginLoader.FindPlugin(feat.FeatureId);
                if (plugin != null)
                {
                    // FirstOrDefault cannot return null here because the Where above already
                    // proved a match; with duplicate device entries for one id, the first one's
                    // version is used.
                    int featureVersion = deviceFeatures.FirstOrDefault(f => f.FeatureId == feat.FeatureId).FeatureVersion;
                    // The view model is requested for the version the device reports, with no
                    // extra data.
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    // Unlike most hand-built entries below, which pass null, the plugin here
                    // receives per-feature read and write flags computed from the privilege set.
                    FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, feat, GetFeaturePrivileges(feat.FeatureId, privileges));
                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                    // The data handler is cast to IFileDataHandler, so a plugin whose handler does
                    // not implement that interface makes this line throw InvalidCastException. The
                    // list passed by ref is the caller's own list, and entries are appended to it
                    // in place.
                    featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, feat, viewModel, featureVersion, privileges));
                }
            }
        }

        private void AddBoxFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // The ComBox, PowerBox and read-only ComBox candidates go through the shared path in
            // BuildFeatures.
            List<IFeatures> featuresToInitialize = new List<IFeatures>{
                FeatureSet.ComBox,
                FeatureSet.PowerBox,
                FeatureSet.ComBoxReadOnly
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void AddResetModulesValuesCommand(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            FeatureDataHandlerBase scriptDataHandler = null;
            IScriptDataHandler dataHandler = null;
            IFeatureSettings featureSettings = null;

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.ResetModulesValuesCommand.FeatureId))
            {
                // Single throws InvalidOperationException if the device lists this id more than
                // once, which ends the whole build; BuildFeatures would instead take the first
                // entry.
                int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ResetModulesValuesCommand.FeatureId).FeatureVersion;

                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ResetModulesValuesCommand.FeatureId);
                if (plugin != null)
                {
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    // This entry gets no feature privileges and no file handler; the FeatureInfo
                    // overload used here takes only the script handler and explicit
                    // FeatureSettings.
                    scriptDataHandler = plugin.GetDataHandler(viewModel, null, null);
                    dataHandler = new FeatureDataScriptHandler(scriptDataHandler, privileges, GetApplicationProfile(), false);
                    featureSettings = new FeatureSettings(FeatureSet.ResetModulesValuesCommand.FeatureId, featureVersion);
                    featureListToBuild.Add(new FeatureInfo(dataHandler, FeatureSet.ResetModulesValuesCommand, viewModel, featureSettings, privileges));
                }
            }
        }

        private void AddCodedLightFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            FeatureDataHandlerBase scriptDataHandler = null;
            IScriptDataHandler dataHandler = null;
            IFeatureSettings featureSettings = null;

            // The randomize entry depends on CodedLight at exactly version 2; the CodedLight entry
            // itself is built by AddOutputFeatures, which runs earlier, and any other CodedLight
            // version adds nothing here.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.CodedLight.FeatureId)
                    && deviceFeatures.Single(f => f.FeatureId == FeatureSet.CodedLight.FeatureId).FeatureVersion == 2)
            {
                // The randomize view model and its settings are fixed at version 1; this version
                // is not taken from the device settings.
                int featureVersion = 1;

                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.CodedLightRandomize.FeatureId);
                if (plugin != null)
                {
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    // As with the other hand-built entries, the data handler receives null
                    // privileges rather than the per-feature flags.
                    scriptDataHandler = plugin.GetDataHandler(viewModel, null, null);
                    dataHandler = new FeatureDataScriptHandler(scriptDataHandler, privileges, GetApplicationProfile(), false);
                    featureSettings = new FeatureSettings(FeatureSet.CodedLightRandomize.FeatureId, featureVersion);
                    featureListToBuild.Add(new FeatureInfo(dataHandler, FeatureSet.CodedLightRandomize, viewModel, featureSettings, privileges));
                }
            }

            FeatureDataHandlerBase dtlDataHandler = null;
            IScriptDataHandler featureDataHandler = null;

            // DtlUnlock is added only when DriverTemperatureProtection is also reported and
            // DtlUnlock is at version 1, so the featureVersion read below is always 1.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.DriverTemperatureProtection.FeatureId)
                    && deviceFeatures.Any(f => f.FeatureId == FeatureSet.DtlUnlock.FeatureId)
                    && deviceFeatures.Single(f => f.FeatureId == FeatureSet.DtlUnlock.FeatureId).FeatureVersion == 1)
            {
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.DtlUnlock.FeatureId);
                if (plugin != null)
                {
                    int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.DtlUnlock.FeatureId).FeatureVersion;
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    dtlDataHandler = plugin.GetDataHandler(viewModel, null, null);
                    featureDataHandler = new FeatureDataScriptHandler(dtlDataHandler, privileges, GetApplicationProfile(), false);
                    IFeatureSettings dtlFeatureSettings = new FeatureSettings(FeatureSet.DtlUnlock.FeatureId, featureVersion);
                    // The entry records its own DtlUnlock settings built from that version,
                    // without a file handler.
                    featureListToBuild.Add(new FeatureInfo(featureDataHandler, FeatureSet.DtlUnlock, viewModel, dtlFeatureSettings, privileges));
                }
            }
        }

        private void AddDeviceFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IDevice device, IPrivilegeSet privileges, bool fullFunctionality)
        {
            // The three AddActiLume methods run before the generic candidates, so their general,
            // mode and scene entries lead the result.
            AddActiLumeFeatures(featureListToBuild, deviceFeatures, privileges, fullFunctionality);
            AddActiLumeWirelessFeatures(featureListToBuild, deviceFeatures, privileges);
            AddActiLumeWiredFeatures(featureListToBuild, deviceFeatures, device, privileges, fullFunctionality);

            // Each candidate becomes an entry only if the device reports its id, as decided in
            // BuildFeatures.
            List<IFeatures> featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.ControlsInterfaceSelection,
                FeatureSet.TouchAndDim,
                FeatureSet.DaliPowerSupply,
                FeatureSet.SrPowerSupply,
                FeatureSet.OccupancyDaylight,
                FeatureSet.FieldTaskTuning,
                FeatureSet.Lcu2070,
                FeatureSet.Lcu2071,
                FeatureSet.DloDls,
                FeatureSet.OsGlb,
                FeatureSet.StepDimming,
                FeatureSet.SrBridgeLoadSpecification,
                FeatureSet.SrBridgeZtvOutput,
                FeatureSet.SrBridgeRelaySwitchedOutput,
                FeatureSet.DwellTime,
                FeatureSet.Lpt,
                FeatureSet.Fcc,
                FeatureSet.FccRed,
                FeatureSet.AuxPowerSupply,
                FeatureSet.TxPower
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void AddActiLumeFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges, bool fullFunctionality)
        {
            // OrderBy on the nullable extension puts settings without an extension first, and the
            // loop below skips those, so instances are built by ascending extension; for example
            // extensions 3, 1, 2 become entries in the order 1, 2, 3.
            List<IFeatureSettings> modeFeatures = deviceFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeMode.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();

            // The general entry does not depend on any mode being present, is appended before all
            // modes, and receives fullFunctionality as the fourth GetViewModel argument.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId))
            {
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeGeneral.FeatureId);
                if (plugin != null)
                {
                    // Single throws InvalidOperationException if the general id is reported more
                    // than once.
                    int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId).FeatureVersion;
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, fullFunctionality);
                    FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                    featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeGeneral, viewModel, featureVersion, privileges));
                }
            }

            foreach (IFeatureSettings modeFeature in modeFeatures)
            {
                // Mode settings without an extension cannot be told apart, so they produce no
                // entry.
                if (!modeFeature.FeatureIdExtension.HasValue)
                {
                    continue;
                }

                // The plugin is looked up again on each pass with the same id, so a missing plugin
                // skips every mode.
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeMode.FeatureId);
                if (plugin == null)
                {
                    continue;
                }

                int extension = modeFeature.FeatureIdExtension.Value;
                int featureVersion = modeFeature.FeatureVersion;
                // The data for the plugin's view model factory is an ExpandoObject whose member
                // names come from resource strings, holding the extension and the
                // fullFunctionality flag. It is passed through InvokeViewModelFactory, which binds
                // the factory method and the argument name at run time.
                IDictionary<string, object> viewModelData = new ExpandoObject();
                viewModelData[ResourceStrings.LookupString(45716)] = extension;
                viewModelData[ResourceStrings.LookupString(45713)] = fullFunctionality;
                FeatureViewModel viewModel = InvokeViewModelFactory(plugin, featureVersion, viewModelData, ResourceStrings.LookupString(45759), ResourceStrings.LookupString(45744));
                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                // Mode and scene handlers pass true as the last FeatureDataScriptHandler argument,
                // while the general entries pass false.
                IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), true);
                // The settings carry the extension, so each instance stays distinct in the list
                // even though all of them share FeatureSet.ActiLumeMode.
                IFeatureSettings featureSettings = new FeatureSettings(FeatureSet.ActiLumeMode.FeatureId, featureVersion, extension);
                featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeMode, viewModel, featureSettings, privileges));
            }

            // Scenes follow the same pattern as modes, with their own extension key, the same
            // ordering and skipping, and are appended after all modes.
            List<IFeatureSettings> sceneFeatures = deviceFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeScene.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();

            foreach (IFeatureSettings sceneFeature in sceneFeatures)
            {
                if (!sceneFeature.FeatureIdExtension.HasValue)
                {
                    continue;
                }

                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeScene.FeatureId);
                if (plugin == null)
                {
                    continue;
                }

                int extension = sceneFeature.FeatureIdExtension.Value;
                int featureVersion = sceneFeature.FeatureVersion;
                IDictionary<string, object> viewModelData = new ExpandoObject();
                viewModelData[ResourceStrings.LookupString(45784)] = extension;
                viewModelData[ResourceStrings.LookupString(45713)] = fullFunctionality;
                FeatureViewModel viewModel = InvokeViewModelFactory(plugin, featureVersion, viewModelData, ResourceStrings.LookupString(45759), ResourceStrings.LookupString(45744));
                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), true);
                IFeatureSettings featureSettings = new FeatureSettings(FeatureSet.ActiLumeScene.FeatureId, featureVersion, extension);
                featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeScene, viewModel, featureSettings, privileges));
            }
        }

        private void AddActiLumeWirelessFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // Unlike AddActiLumeFeatures, settings without an extension are dropped in the query
            // itself, so the later HasValue checks always pass.
            List<IFeatureSettings> modeFeatures = deviceFeatures
                .Where(f => f.FeatureId == FeatureSet.ActiLumeWirelessMode.FeatureId && f.FeatureIdExtension.HasValue)
                .OrderBy(f => f.FeatureIdExtension)
                .ToList();

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeWirelessGeneral.FeatureId))
            {
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeWirelessGeneral.FeatureId);
                if (plugin != null)
                {
                    // The general view model receives the ordered list of all mode extensions, for
                    // example [1, 2, 5]; the list may be empty, and the general entry is still
                    // built in that case.
                    List<int> extensions = modeFeatures.Where(f => f.FeatureIdExtension.HasValue).Select(f => f.FeatureIdExtension.Value).ToList();
                    int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeWirelessGeneral.FeatureId).FeatureVersion;
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, extensions);
                    FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                    featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeWirelessGeneral, viewModel, featureVersion, privileges));
                }
            }

            foreach (IFeatureSettings modeFeature in modeFeatures)
            {
                if (!modeFeature.FeatureIdExtension.HasValue)
                {
                    continue;
                }

                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeWirelessMode.FeatureId);
                if (plugin == null)
                {
                    continue;
                }

                int extension = modeFeature.FeatureIdExtension.Value;
                int featureVersion = modeFeature.FeatureVersion;
                // Here the extension goes straight to GetViewModel as the fourth argument rather
                // than through InvokeViewModelFactory, and the script handler is created with
                // false.
                FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, extension);
                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                IFeatureSettings featureSettings = new FeatureSettings(FeatureSet.ActiLumeWirelessMode.FeatureId, featureVersion, modeFeature.FeatureIdExtension);
                featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeWirelessMode, viewModel, featureSettings, privileges));
            }
        }

        private void AddActiLumeWiredFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> configFeatures, IDevice device, IPrivilegeSet privileges, bool fullFunctionality)
        {
            // Mode instances are read from device.Features, not from the configFeatures list the
            // other groups use. When device.Features is null, no general or mode entry is built,
            // though scenes still are.
            List<IFeatureSettings> modeFeatures = device.Features != null
                ? device.Features
                    .Where(f => f.FeatureId == FeatureSet.ActiLumeWiredMode.FeatureId && f.FeatureIdExtension.HasValue)
                    .OrderBy(f => f.FeatureIdExtension)
                    .ToList()
                : null;

            // The general entry needs both a configured general id and at least one mode extension
            // from the device, unlike the wireless group, which builds it even with an empty list.
            if (configFeatures.Any(f => f.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId) && modeFeatures != null)
            {
                List<int> extensions = modeFeatures.Where(f => f.FeatureIdExtension.HasValue).Select(f => f.FeatureIdExtension.Value).ToList();
                if (extensions.Any())
                {
                    IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeWiredGeneral.FeatureId);
                    if (plugin != null)
                    {
                        // Single throws InvalidOperationException if the general id appears more
                        // than once in configFeatures.
                        int featureVersion = configFeatures.Single(f => f.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId).FeatureVersion;
                        FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, extensions);
                        FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                        IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                        featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeWiredGeneral, viewModel, featureVersion, privileges));
                    }
                }
            }

            if (modeFeatures != null)
            {
                foreach (IFeatureSettings modeFeature in modeFeatures)
                {
                    if (!modeFeature.FeatureIdExtension.HasValue)
                    {
                        continue;
                    }

                    IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeWiredMode.FeatureId);
                    if (plugin == null)
                    {
                        continue;
                    }

                    int extension = modeFeature.FeatureIdExtension.Value;
                    int featureVersion = modeFeature.FeatureVersion;
                    // modeCount counts the device's mode instances whose extension lies outside
                    // the range bounded by the two ConstantProvider values. It is recomputed on
                    // every pass with the same result and handed to the view model factory with
                    // the extension and fullFunctionality.
                    int modeCount = modeFeatures.Count(f => f.FeatureIdExtension.HasValue
                        && (f.FeatureIdExtension.Value < ConstantProvider.GetValue(20) || f.FeatureIdExtension.Value > ConstantProvider.GetValue(98)));
                    IDictionary<string, object> viewModelData = new ExpandoObject();
                    viewModelData[ResourceStrings.LookupString(45778)] = extension;
                    viewModelData[ResourceStrings.LookupString(45807)] = modeCount;
                    viewModelData[ResourceStrings.LookupString(45793)] = fullFunctionality;
                    // The wired mode and scene view models use a different factory method name and
                    // argument name from the plain mode and scene view models.
                    FeatureViewModel viewModel = InvokeViewModelFactory(plugin, featureVersion, viewModelData, ResourceStrings.LookupString(45839), ResourceStrings.LookupString(45824));
                    FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), true);
                    IFeatureSettings featureSettings = new FeatureSettings(FeatureSet.ActiLumeWiredMode.FeatureId, featureVersion, extension);
                    featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeWiredMode, viewModel, featureSettings, privileges));
                }
            }

            // Scenes come from configFeatures, so they are built even when the device reports no
            // modes.
            List<IFeatureSettings> sceneFeatures = configFeatures.Where(f => f.FeatureId == FeatureSet.ActiLumeWiredScene.FeatureId).OrderBy(f => f.FeatureIdExtension).ToList();

            foreach (IFeatureSettings sceneFeature in sceneFeatures)
            {
                if (!sceneFeature.FeatureIdExtension.HasValue)
                {
                    continue;
                }

                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.ActiLumeWiredScene.FeatureId);
                if (plugin == null)
                {
                    continue;
                }

                int featureVersion = sceneFeature.FeatureVersion;
                int extension = sceneFeature.FeatureIdExtension.Value;
                IDictionary<string, object> viewModelData = new ExpandoObject();
                viewModelData[ResourceStrings.LookupString(45864)] = extension;
                viewModelData[ResourceStrings.LookupString(45793)] = fullFunctionality;
                FeatureViewModel viewModel = InvokeViewModelFactory(plugin, featureVersion, viewModelData, ResourceStrings.LookupString(45839), ResourceStrings.LookupString(45824));
                FeatureDataHandlerBase dataHandler = plugin.GetDataHandler(viewModel, null, null);
                IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), true);
                IFeatureSettings featureSettings = new FeatureSettings(FeatureSet.ActiLumeWiredScene.FeatureId, featureVersion, extension);
                featureListToBuild.Add(new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.ActiLumeWiredScene, viewModel, featureSettings, privileges));
            }
        }

        private static FeatureViewModel InvokeViewModelFactory(IFeaturePlugin plugin, int featureVersion, object viewModelData, string methodName, string argumentName)
        {
            // Builds the same call site the C# compiler would emit for a dynamic call of the form
            // plugin.<methodName>(featureVersion, <argumentName>: viewModelData). The receiver and
            // version are bound by their static types, IFeaturePlugin and int, while the data
            // argument is bound by its runtime type and passed by name, so the target method must
            // have a parameter called exactly argumentName.
            CallSite<Func<CallSite, IFeaturePlugin, int, object, object>> invokeSite = CallSite<Func<CallSite, IFeaturePlugin, int, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, methodName, null, typeof(AbstractFeatureFactory), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.NamedArgument, argumentName)
                }));
            // The result is converted to FeatureViewModel at run time. A missing method, a wrong
            // parameter name or an incompatible return value all throw RuntimeBinderException when
            // the sites are invoked, not at compile time. Fresh call sites are created on every
            // call, so binding is redone for each invocation.
            CallSite<Func<CallSite, object, FeatureViewModel>> convertSite = CallSite<Func<CallSite, object, FeatureViewModel>>.Create(
                Binder.Convert(CSharpBinderFlags.None, typeof(FeatureViewModel), typeof(AbstractFeatureFactory)));
            // Accessibility of the target method is checked from AbstractFeatureFactory, the
            // context type given to both binders.
            return convertSite.Target(convertSite, invokeSite.Target(invokeSite, plugin, featureVersion, viewModelData));
        }

        private void AddLampFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // The lamp candidates go through BuildFeatures; several of them are in the WELVILOR
            // protected set.
            List<IFeatures> featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.LampSelection,
                FeatureSet.CloHid,
                FeatureSet.Dynadim,
                FeatureSet.LumiStep,
                FeatureSet.LineSwitch,
                FeatureSet.AmpDim,
                FeatureSet.Alo,
                FeatureSet.AloMin
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void AddOutputFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // CodedLight and DriverTemperatureProtection built here are the prerequisites that
            // AddCodedLightFeatures checks in the device settings later in the sequence.
            List<IFeatures> featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.Aoc,
                FeatureSet.AocMultiChannel,
                FeatureSet.Clo,
                FeatureSet.CloMultiChannel,
                FeatureSet.CloLite,
                FeatureSet.ActiveCooling,
                FeatureSet.MinDimLevel,
                FeatureSet.CctMultiChannel,
                FeatureSet.CodedLight,
                FeatureSet.OemTraceability,
                FeatureSet.DriverTemperatureProtection,
                FeatureSet.DtlLock,
                FeatureSet.MtpIndoor,
                FeatureSet.MtpLite,
                FeatureSet.NtcOnLedSet,
                FeatureSet.DynadimmerDualChannel,
                FeatureSet.AocDualChannel,
                FeatureSet.CloDualChannel,
                FeatureSet.Apl,
                FeatureSet.UART,
                FeatureSet.Dipswitch
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
            FeatureDataHandlerBase scriptDataHandler = null;
            IScriptDataHandler dataHandler = null;
            // Zenmetix is handled apart from the list above because its reported version may be
            // changed before the plugin is asked for a view model.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.Zenmetix.FeatureId))
            {
                // Single throws InvalidOperationException if the device lists Zenmetix more than
                // once.
                int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.Zenmetix.FeatureId).FeatureVersion;
                // Version 1 of ZENMETIX is loaded with the version 2 plugin view model, and the entry
                // records version 2.
                if (featureVersion == 1)
                {
                    featureVersion = 2;
                }
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.Zenmetix.FeatureId);
                if (plugin != null)
                {
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    scriptDataHandler = plugin.GetDataHandler(viewModel, null, null);
                    dataHandler = new FeatureDataScriptHandler(scriptDataHandler, privileges, GetApplicationProfile(), false);
                    featureListToBuild.Add(new FeatureInfo(dataHandler, (IFileDataHandler)scriptDataHandler, FeatureSet.Zenmetix, viewModel, featureVersion, privileges));
                }
            }
        }

        private void AddGeneralFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // These general candidates are plain BuildFeatures entries; MinDimLevelOneToTenVolt,
            // Eol, StartUpFadeTime and others here are in the WELVILOR protected set from some
            // version on.
            List<IFeatures> featuresToInitialize = new List<IFeatures>{
                FeatureSet.InterfaceSelection,
                FeatureSet.StartUpFadeTime,
                FeatureSet.Eol,
                FeatureSet.WorkingHours,
                FeatureSet.MinDimLevelOneToTenVolt,
                FeatureSet.MotorControl,
                FeatureSet.DriverAddressing,
                FeatureSet.DeviceInfo,
                FeatureSet.SelfContainedEmergency,
                FeatureSet.AmpDimLed,
                FeatureSet.DynadimLed,
                FeatureSet.TunableWhite,
                FeatureSet.MtpOutdoor
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void AddCorridorModeFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            FeatureDataHandlerBase scriptDataHandler = null;
            IScriptDataHandler dataHandler = null;

            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.CorridorMode.FeatureId))
            {
                int featureVersion = deviceFeatures.Single(f => f.FeatureId == FeatureSet.CorridorMode.FeatureId).FeatureVersion;
                // Version 1 of CorridorMode is loaded with the version 3 view model and the entry
                // records version 3; for example a device reporting 1 gives an entry of version 3,
                // while one reporting 2 keeps 2.
                if (featureVersion == 1)
                {
                    featureVersion = 3;
                }
                IFeaturePlugin plugin = PluginLoader.FindPlugin(FeatureSet.CorridorMode.FeatureId);
                if (plugin != null)
                {
                    FeatureViewModel viewModel = plugin.GetViewModel(featureVersion, null, null, null);
                    scriptDataHandler = plugin.GetDataHandler(viewModel, null, null);
                    dataHandler = new FeatureDataScriptHandler(scriptDataHandler, privileges, GetApplicationProfile(), false);
                    featureListToBuild.Add(new FeatureInfo(dataHandler, (IFileDataHandler)scriptDataHandler, FeatureSet.CorridorMode, viewModel, featureVersion, privileges));
                }
            }
            // BurnIn and QuickLampStart are generic candidates appended after the CorridorMode
            // entry.
            List<IFeatures> featuresToInitialize = new List<IFeatures>{
                FeatureSet.BurnIn,
                FeatureSet.QuickLampStart
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        private void AddDaliFeatures(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // The DALI-related candidates go through BuildFeatures in this order.
            List<IFeatures> featuresToInitialize = new List<IFeatures>
            {
                FeatureSet.Emergency,
                FeatureSet.Dali102,
                FeatureSet.CodedMains,
                FeatureSet.CodedMainsReceiver,
                FeatureSet.Dali202,
                FeatureSet.GenericLampSelection,
                FeatureSet.DiiADiagnosticsLuminaireMaintenance,
                FeatureSet.Dali207,
                FeatureSet.Dali209,
                FeatureSet.MultiConfigMode,
                FeatureSet.Dali102DC,
                FeatureSet.Dali207DC,
                FeatureSet.Dali207MC,
                FeatureSet.Dali102MC
            };
            BuildFeatures(featuresToInitialize, ref featureListToBuild, deviceFeatures, privileges);
        }

        /// <summary>
        /// Create the UI DTO to configure the WELVILOR object
        /// </summary>
        /// <param name="featureListToBuild">feature list to build</param>
        /// <param name="deviceFeatures">device's feature list</param>
        /// <param name="privileges">privileges</param>
        private void AddWelvilorFeature(List<IFeatureInfo> featureListToBuild, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // This method runs after every earlier Add method, so all of their entries are
            // candidates for flagging.
            if (deviceFeatures.Any(f => f.FeatureId == FeatureSet.Welvilor.FeatureId))
            {
                // Single throws InvalidOperationException if the WELVILOR id is reported more than
                // once.
                int version = deviceFeatures.Single(f => f.FeatureId == FeatureSet.Welvilor.FeatureId).FeatureVersion;
                IFeaturePlugin featurePlugin = PluginLoader.FindPlugin(FeatureSet.Welvilor.FeatureId);
                if (featurePlugin != null)
                {
                    // Assumes the WELVILOR plugin returns an WelvilorViewModel. The cast throws otherwise.
                    WelvilorViewModel viewModel = (WelvilorViewModel)featurePlugin.GetViewModel(version, null, null, null);

                    List<string> featuresWithWelvilor = GetFeaturesWithWelvilor(version);
                    // HasEnabled is true for versions up to 2 and false from 3, the same boundary
                    // at which the view model starts listing the protected features.
                    viewModel.HasEnabled = version <= 2;
                    // Every entry whose id is in the set is matched, so an id present in several
                    // entries flags all of them and, from version 3, is listed once per entry, in
                    // list order.
                    foreach (IFeatureInfo featureInfo in featureListToBuild.Where(x => featuresWithWelvilor.Contains(x.Feature.FeatureId)))
                    {
                        featureInfo.IsOemWriteProtectable = true;
                        // Before version 3, protected features are only flagged, and they are not
                        // listed in the WELVILOR view model.
                        if (version < 3) continue;
                        viewModel.Features.Add(new WelvilorFeature(featureInfo.Feature.FeatureId, false));
                    }

                    if (version >= 3)
                    {
                        // From version 3, WELVILOR lists itself last, after the protected features.
                        viewModel.Features.Add(new WelvilorFeature(FeatureSet.Welvilor.FeatureId, false));
                    }

                    // The handler is created after the view model's feature list is complete, and
                    // receives the read and write flags for the WELVILOR id itself.
                    FeatureDataHandlerBase dataHandler = featurePlugin.GetDataHandler(viewModel, null, GetFeaturePrivileges(FeatureSet.Welvilor.FeatureId, privileges));
                    IScriptDataHandler scriptDataHandler = new FeatureDataScriptHandler(dataHandler, privileges, GetApplicationProfile(), false);
                    // The WELVILOR entry flags itself as write-protectable at every version, not
                    // only from version 3.
                    FeatureInfo welvilorFeatureInfo = new FeatureInfo(scriptDataHandler, (IFileDataHandler)dataHandler, FeatureSet.Welvilor, viewModel, version, privileges)
                    {
                        IsOemWriteProtectable = true
                    };
                    featureListToBuild.Add(welvilorFeatureInfo);
                }
            }
        }

        /// <summary>
        /// Returns the feature ids that WELVILOR can protect at the given version. The list grows with
        /// each version, and every version includes all earlier ones. For example, version 1 gives
        /// 8 ids, version 2 gives 9, and version 3 gives 28.
        /// </summary>
        private List<string> GetFeaturesWithWelvilor(int featureVersion)
        {
            // These eight ids are the whole result for version 1 and for any version below it,
            // including 0.
            List<string> featuresWithWelvilor = new List<string>
            {
                FeatureSet.AloMin.FeatureId,
                FeatureSet.Aoc.FeatureId,
                FeatureSet.MtpIndoor.FeatureId,
                FeatureSet.MtpOutdoor.FeatureId,
                FeatureSet.Clo.FeatureId,
                FeatureSet.CloLite.FeatureId,
                FeatureSet.AocMultiChannel.FeatureId,
                FeatureSet.CloMultiChannel.FeatureId
            };

            if (featureVersion < 2)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);

            if (featureVersion < 3)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.Dynadim.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.DynadimLed.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.LineSwitch.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.CorridorMode.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.AmpDim.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.TouchAndDim.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.Eol.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.StartUpFadeTime.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.MinDimLevel.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.CodedLight.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.LumiStep.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.SrPowerSupply.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.OemTraceability.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.WorkingHours.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.Alo.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.Emergency.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.MtpLite.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.ActiveCooling.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.Zenmetix.FeatureId);

            // Versions 4 to 7 each add one id: 4 gives 29, 5 gives 30, 6 gives 31 and 7 gives 32.
            if (featureVersion < 4)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.CodedMains.FeatureId);

            if (featureVersion < 5)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.StepDimming.FeatureId);

            if (featureVersion < 6)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.DriverTemperatureProtection.FeatureId);

            if (featureVersion < 7)
            {
                return featuresWithWelvilor;
            }
            featuresWithWelvilor.Add(FeatureSet.AuxPowerSupply.FeatureId);

            if (featureVersion < 8)
            {
                return featuresWithWelvilor;
            }
            // Version 8 adds six ids for 38 in all; no branch checks above 8, so every later
            // version returns the same 38.
            featuresWithWelvilor.Add(FeatureSet.TunableWhite.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.AocDualChannel.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.CloDualChannel.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.CctMultiChannel.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.DynadimmerDualChannel.FeatureId);
            featuresWithWelvilor.Add(FeatureSet.Dipswitch.FeatureId);

            return featuresWithWelvilor;
        }

        private void MergeFttOsdhFeatures(List<IFeatureInfo> featureList, List<IFeatureSettings> deviceFeatures, IPrivilegeSet privileges)
        {
            // Both device settings must qualify: OccupancyDaylight at version 2 or higher and
            // FieldTaskTuning at version 1 or higher. With an older OccupancyDaylight the two
            // entries stay separate.
            IFeatureSettings osdhSetting = deviceFeatures.FirstOrDefault(t => t.FeatureId == FeatureSet.OccupancyDaylight.FeatureId && t.FeatureVersion >= 2);
            IFeatureSettings fttSetting = deviceFeatures.FirstOrDefault(t => t.FeatureId == FeatureSet.FieldTaskTuning.FeatureId && t.FeatureVersion >= 1);
            if (osdhSetting == null || fttSetting == null) return;

            // Entries are matched by their view model's FeatureId, and either may already have
            // been removed by the privilege filter, which also leaves the other one separate.
            IFeatureInfo osdh = featureList.FirstOrDefault(t => t.ViewModel.FeatureId == osdhSetting.FeatureId);
            IFeatureInfo ftt = featureList.FirstOrDefault(t => t.ViewModel.FeatureId == fttSetting.FeatureId);
            if (osdh == null || ftt == null) return;

            // The merged view model wraps the two existing view models in the order
            // OccupancyDaylight then FieldTaskTuning, and the facade takes their script and file
            // handlers in the same order. Both are fixed at version 1.
            FttOsDhViewModel viewModel = new FttOsDhViewModel(new List<FeatureViewModel> { osdh.ViewModel, ftt.ViewModel }, FeatureSet.FttOsdh.FeatureId, FeatureSet.FttOsdh.ShortName, 1, null);
            FeatureDataHandlerFacade dataHandlerFacade = new FeatureDataHandlerFacade(FeatureSet.FttOsdh.FeatureId, new List<IScriptDataHandler> { osdh.ScriptHandler, ftt.ScriptHandler }, new List<IFileDataHandler> { osdh.FileHandler, ftt.FileHandler }, privileges);

            // The two originals are removed and the merged entry is appended at the end of the
            // list, so it does not take their positions; it is built without the privilege set.
            featureList.Remove(osdh);
            featureList.Remove(ftt);
            featureList.Add(new FeatureInfo(dataHandlerFacade, FeatureSet.FttOsdh, viewModel, 1));
        }

        private PrivilegesData GetFeaturePrivileges(string featureId, IPrivilegeSet privileges)
        {
            // The four flags pair PrivateRead and PrivateWrite with the enabled state, and
            // PublicRead and PublicWrite with the configuration. An id that FeatureKeys cannot map
            // leaves all four at whatever new PrivilegesData() sets.
            PrivilegesData privilegesData = new PrivilegesData();

            Feature2? feature = FeatureKeys.ToFeature(featureId);
            if (feature != null)
            {
                privilegesData.AllowEnabledRead = privileges.IsFeatureOperationAllowed(feature.Value, PrivilegeKind.PrivateRead);
                privilegesData.AllowEnabledWrite = privileges.IsFeatureOperationAllowed(feature.Value, PrivilegeKind.PrivateWrite);
                privilegesData.AllowConfigurationRead = privileges.IsFeatureOperationAllowed(feature.Value, PrivilegeKind.PublicRead);
                privilegesData.AllowConfigurationWrite = privileges.IsFeatureOperationAllowed(feature.Value, PrivilegeKind.PublicWrite);
            }

            return privilegesData;
        }

        private void SetFeatureTypes(List<IFeatureInfo> featureList)
        {
            // The table is read once for each list build. An entry that has no row for its id
            // gets default(FeatureType).
            Dictionary<IFeatureSettings, FeatureType> featureTypes = GetFeaturesTypeFromDatabase();

            foreach (IFeatureInfo featureInfo in featureList)
            {
                // Matches on the id only. The extension is ignored, so all mode and scene
                // instances share one type.
                featureInfo.FeatureType = featureTypes.Where(x => x.Key.FeatureId == featureInfo.FeatureSettings.FeatureId).Select(x => x.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Get feature type from sqlite database
        /// </summary>
        /// <returns>feature setting and feature type</returns>
        public Dictionary<IFeatureSettings, FeatureType> GetFeaturesTypeFromDatabase()
        {
            string featureId;
            int featureVersion;
            string featureType;
            FeatureType featureTypeResult;

            // Reads the whole feature type table; connection and query failures arrive here as
            // DatabaseException from GetFeatureTypeTable.
            DataTable featureTable = GetFeatureTypeTable();

            Dictionary<IFeatureSettings, FeatureType> featureTypeList = new Dictionary<IFeatureSettings, FeatureType>();
            foreach (DataRow row in featureTable.Rows)
            {
                // The table gives the type number of each feature, for all its versions.
                featureTypeResult = (FeatureType)row.Field<int>(ColumnName.FeatureType);
                // The type cell is read with Field<int> above, which throws InvalidCastException
                // on a database null; the cast accepts any integer, even one that names no
                // FeatureType member.
                featureId = row.Field<string>(ColumnName.FeatureId);

                // Each key is a new FeatureSettings at VERSION_ZERO, so only the id carries
                // information. Dictionary.Add throws ArgumentException if the key equals one
                // already present, which depends on how FeatureSettings compares keys.
                featureTypeList.Add(new FeatureSettings(featureId, FeatureData.VERSION_ZERO), featureTypeResult);
            }

            return featureTypeList;
        }

        private DataTable GetFeatureTypeTable()
        {
            ISqliteDatabaseHandler databaseHandler;
            try
            {
                // Getting the SQLite handler instance can throw FileNotFoundException; it is
                // rethrown as DatabaseException whose message is the DatabaseConnectionError name
                // and whose inner exception is the caught exception's own inner exception.
                databaseHandler = SqliteDatabaseHandler.Instance;
            }
            catch (global::System.IO.FileNotFoundException ex)
            {
                throw new DatabaseException(FeatureGenerics.Success.DatabaseConnectionError.ToString(), ex.InnerException);
            }

            try
            {
                // The connection is validated before the query runs. An SQLiteException from
                // either step is wrapped the same way, and any other exception type passes through
                // unchanged.
                databaseHandler.ValidateDatabaseConnection();
                return databaseHandler.GetFeatureTypeByFeatures();
            }
            catch (global::System.Data.SQLite.SQLiteException ex)
            {
                throw new DatabaseException(FeatureGenerics.Success.DatabaseConnectionError.ToString(), ex.InnerException);
            }
        }

        private FeatureType ParseFeatureType(string featureType)
        {
            FeatureType featureTypeResult = FeatureType.None;
            // Maps a type name to its FeatureType. Two names map to members with a different name,
            // Beta to Beta1 and HenSpecia to HenSpeciaChild, and any unknown or null name gives
            // FeatureType.None.
            switch (featureType)
            {
                case FeatureTypeName.Beta:
                    featureTypeResult = FeatureType.Beta1;
                    break;
                case FeatureTypeName.Canary:
                    featureTypeResult = FeatureType.Canary;
                    break;
                case FeatureTypeName.ChildChicken:
                    featureTypeResult = FeatureType.ChildChicken;
                    break;
                case FeatureTypeName.General:
                    featureTypeResult = FeatureType.General;
                    break;
                case FeatureTypeName.HenSpecia:
                    featureTypeResult = FeatureType.HenSpeciaChild;
                    break;
                case FeatureTypeName.OtherChicken:
                    featureTypeResult = FeatureType.OtherChicken;
                    break;
                case FeatureTypeName.ParentChicken:
                    featureTypeResult = FeatureType.ParentChicken;
                    break;
                default:
                    break;
            }
            return featureTypeResult;
        }
    }
}
