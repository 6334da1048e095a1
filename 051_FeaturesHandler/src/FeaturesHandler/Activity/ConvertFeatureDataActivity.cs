/*
 * Turns feature configuration read from a file into feature handlers for each physical device and
 * loads the file's values into them. RunActivity checks the file data, migrates it through
 * SaveDataMigrator, and rejects features that the read device's factory does not recognise. It
 * then builds master feature handlers for every physical device, initialises their view models and
 * data handlers, and checks the selected features against the write device. Finally it writes each
 * file entry into the matching feature info, either directly or through a master view model's
 * child. State is shared through _activityContent, which receives ConvertedFeatureConfigFileData,
 * UnknownFeatures, DeviceFeatures and UnmappedFeatures, and every error exit goes through
 * SetStepsTerminateAndExitBecauseOfError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using Languages;
using DeviceLayer;
using DeviceLayerInterface;
using Utility;
using System.Globalization;
using FeatureGenerics.ViewModel;
using FeatureGenerics.DataHandler;
using System.Collections;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Every path through RunActivity that does not throw ends with exactly one InvokeDone call:
    /// SuccessPurpose at the end, or a terminated, failure, cancel or retry purpose from
    /// SetStepsTerminateAndExitBecauseOfError.
    /// </summary>
    public class ConvertFeatureDataActivity : ActivitiesInterface.Activity
    {
        #region Member Variables

        /// <summary>
        /// Supplies the inputs (file data, read and write devices, device layer, user action) and
        /// receives every result this activity produces.
        /// </summary>
        private readonly IConvertFeatureDataActivityContent _activityContent;

        #endregion

        #region Construktor

        /// <summary>
        /// The base keeps waitForUserInput. On an error, SetStepsTerminateAndExitBecauseOfError
        /// uses it to decide whether to end at once or wait for the user to choose retry or cancel.
        /// </summary>
        public ConvertFeatureDataActivity(IConvertFeatureDataActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {                        
            _activityContent = activityContent;
        }

        #endregion

        #region Interface Members

        #region Properties

        public override string Name { get { return Strings.LocalizedText02; } }

        #endregion

        #region Methods

        /// <summary>
        /// ConvertFeatureDataActivityStep1 is the only step this class reports, both here and in
        /// every error exit.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(ConvertFeatureDataActivityStep), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1));
        }

        /// <summary>
        /// The order of the steps matters. The file data is migrated before it is converted, and
        /// unknown features are rejected before any handlers are built. DeviceFeatures is assigned
        /// before onCheckForUnmappedFeatures reads it, and file values are written only after the
        /// view models are initialised.
        /// </summary>
        protected override void RunActivity()
        {
            // ---------- Read Feature data from file ----------
            if (_activityContent.FeatureConfigFileData == null)
            {
                // Missing file data throws instead of reporting an exit code, so no InvokeDone is
                // raised on this path.
                throw new NullReferenceException();
            }

            if (_activityContent.FeatureConfigFileData.Features == null)
            {
                throw new NullReferenceException();
            }

            // Every later step reads the file entries through saveData, which is also the object
            // handed to the migrator below.
            var saveData = new FeatureGenerics.FileHandler.SaveData(_activityContent.FeatureConfigFileData);

            // Any feature data?
            if (!saveData.Features.Any())
            {
                // An empty feature list is logged and ends with the validation-NOK exit code. The
                // later check for software-only features uses the same message and code.
                base.InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(48117)), LoggableEventArgs.Levels.Info);
                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_onFeatureValidationNok, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                return;
            }

            // Convert data to features
            if (!SaveDataMigrator.IsSaveDataVersionSupported(saveData))
            {
                // Unsupported versions stop here, before UpgradeSaveData is called.
                var attention = Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47156));
                base.InvokeLoggableEvent(attention, LoggableEventArgs.Levels.Info);
                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataFailed, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_ConversionFailure), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                return;
            }

            // True only when the read device reports the InterfaceSelection feature id; this flag
            // is passed on to the migrator.
            var hasInterfaceSelection = _activityContent.ReadDevice.Features.Any(x => x.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId);

            // The migrator adds its messages to this list. They are logged as one entry separated
            // by blank lines; for example, messages A and B become A, two newlines, then B.
            var upgradeMessages = new List<string>();
            SaveDataMigrator.UpgradeSaveData(saveData, hasInterfaceSelection, _activityContent.ReadDevice, upgradeMessages);
            if (upgradeMessages.Any())
            {
                base.InvokeLoggableEvent(string.Join(Environment.NewLine + Environment.NewLine, upgradeMessages.ToArray()), LoggableEventArgs.Levels.Info);
            }

            // Each entry keeps only its id, version and extension. This list is stored on the
            // content and is the source for every later settings copy.
            var convertedFeatures = new List<Utility.IFeatureSettings>();
            foreach (var featureData in saveData.Features)
            {
                convertedFeatures.Add(new Utility.FeatureSettings(featureData.FeatureId, featureData.FeatureVersion, featureData.FeatureIdExtension));
            }
            _activityContent.ConvertedFeatureConfigFileData = convertedFeatures;

            // New FeatureSettings objects are created from the converted entries, so the defaults
            // applied below act on these objects and not on the ones stored in
            // ConvertedFeatureConfigFileData.
            var featureSettings = convertedFeatures.Select(feature => new Utility.FeatureSettings(feature)).Cast<Utility.IFeatureSettings>().ToList();

            var featureFactory = FeaturesHandler.FeatureFactories.FeatureFactoryFactory.GetWorkflowFeatureFactory();
            // listFileFull holds the features the workflow factory could initialise for the read
            // device. Anything missing from it is treated as unknown below.
            var listFileFull = featureFactory.InitializeFeatures(featureSettings, _activityContent.ReadDevice);
            FeatureListBuilder.ApplyFeatureDefaults(featureSettings);

            // A setting is unknown when no initialised feature matches both its id and its
            // extension. For example, if the file has A and A with extension 1 and the factory
            // returns only plain A, the entry A with extension 1 is unknown.
            _activityContent.UnknownFeatures = featureSettings.Where(x => !listFileFull.Any(fi => fi.FeatureSettings.FeatureId == x.FeatureId
                                                                                            && fi.FeatureSettings.FeatureIdExtension == x.FeatureIdExtension)).ToList();

            // Only for read devices with ControlsInterfaceSelection version 4. A file entry of any
            // listed feature that carries the looked-up item key aborts with the
            // interfaces-failure exit, before unknown features are reported.
            if (_activityContent.ReadDevice.Features.Any(x => x.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId && x.FeatureVersion == 4))
            {
                foreach (var fd in saveData.Features)
                {
                    if (fd.ItemKeys.Contains(ResourceStrings.LookupString(47246))
                        && (fd.FeatureId == Utility.FeatureSet.Dynadim.FeatureId
                            || fd.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId
                            || fd.FeatureId == Utility.FeatureSet.LumiStep.FeatureId
                            || fd.FeatureId == Utility.FeatureSet.AmpDim.FeatureId
                            || fd.FeatureId == Utility.FeatureSet.LineSwitch.FeatureId
                            || fd.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                    {
                        base.InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47238)), LoggableEventArgs.Levels.Info);
                        this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataActivity_Configuration_Fail, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_InterfacesFailure), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                        return;
                    }
                }
            }

            if (_activityContent.UnknownFeatures.Any())
            {
                // The log text and the GUI message both list unknown features by short name,
                // joined with the same separator. The extension is appended in a separate format
                // when present, using the invariant culture so the number does not depend on the
                // machine's culture.
                string messageBox = string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47296)), string.Join(ResourceStrings.LookupString(47382), _activityContent.UnknownFeatures.Select(x => Utility.FeatureSet.GetShortNameByFeatureId(x.FeatureId)
                                + (x.FeatureIdExtension.HasValue ? string.Format(ResourceStrings.LookupString(47586), x.FeatureIdExtension.Value.ToString(CultureInfo.InvariantCulture)) : string.Empty)).ToArray()));
                base.InvokeLoggableEvent(messageBox, LoggableEventArgs.Levels.Info);
                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataFailed, string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_UnknownFeaturesInFile), string.Join(ResourceStrings.LookupString(47382), _activityContent.UnknownFeatures.Select(x => Utility.FeatureSet.GetShortNameByFeatureId(x.FeatureId)
                                + (x.FeatureIdExtension.HasValue ? string.Format(ResourceStrings.LookupString(47615), x.FeatureIdExtension.Value.ToString(CultureInfo.InvariantCulture)) : string.Empty)).ToArray())), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                return;
            }

            var phyiscalDevices = new Dictionary<DeviceLayerInterface.IDevice, LinkedList<FeaturesHandler.MasterFeatureHandler.IMasterFeatureHandler>>();

            foreach (var physicalDevicde in _activityContent.DevLayer.GetPhysicalDevices())
            {
                var data = convertedFeatures.Select(feature => new Utility.FeatureSettings(feature)).Cast<Utility.IFeatureSettings>().ToList();

                var featureHandlers = FeatureListBuilder.BuildMasterFeatureHandlers(data, _activityContent.ReadDevice);

                // Dictionary.Add throws ArgumentException if the device layer returns the same
                // device twice.
                phyiscalDevices.Add(physicalDevicde, featureHandlers);
            }

            if (_activityContent.ReadDevice.Features.Any())
            {
                // Where is evaluated lazily during the foreach, so after the first Add the
                // ContainsKey filter skips later matches, and the key is added at most once.
                // ExchangeTags is static; if a previous run already added the key, nothing is
                // added here.
                foreach (var feature in _activityContent.ReadDevice.Features.Where(x => x.FeatureId.Equals(ResourceStrings.LookupString(47608), StringComparison.Ordinal)).Where(x => !FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(Utility.FeatureSet.DtlLock.FeatureId)))
                {
                    FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Add(Utility.FeatureSet.DtlLock.FeatureId, true);
                }
            }

            // This check looks only at the first physical device, so it relies on at least one
            // being present. All is true on an empty sequence, so a device with no selected
            // features also fails here.
            if (!_activityContent.EcoFactoryLinkEnabled)
            {
                // the first physical device must hold at least one selected feature that is not software only
                if (phyiscalDevices.Values.First().SelectMany(df => df.FeatureInfos).Where(fi => fi.Selected).All(x => x.IsSoftwareOnlyFeature))
                {
                    base.InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(48117)), LoggableEventArgs.Levels.Info);
                    this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_onFeatureValidationNok, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivity_NoFeatures), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                    return;
                }
            }

            foreach (var keyValuePair in phyiscalDevices)
            {
                // Each device gets its flattened feature infos together with its own node and the
                // write device's node. This runs before any file value is written into those
                // feature infos below.
                _activityContent.FeaturesHandlerInitializers.InitViewModelsAndDataHandlers(keyValuePair.Key, keyValuePair.Value.SelectMany(x => x.FeatureInfos).ToList(), keyValuePair.Key.Node, _activityContent.WriteDevice.Node, null);
            }

            // Must be set before onCheckForUnmappedFeatures, which reads DeviceFeatures.
            _activityContent.DeviceFeatures = phyiscalDevices;

            // ---------- Check if the features from file are appliable at the connected device ----------
            if (!onCheckForUnmappedFeatures())
            {
                // The GUI message is empty here; the offending features are left in
                // _activityContent.UnmappedFeatures.
                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_convertFeatureDataFileToFeatureInfoFeatureTaskTuningFailed, string.Empty, ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                return;
            }

            #region Write features from file into read device

            // The log list gets one mapping line per file entry that matched on any device.
            // deviceCounters counts, per device and per master feature id, how many file entries
            // reached that master through a child match.
            var listToWriteToLogWindow = new List<string>();
            var deviceCounters = phyiscalDevices.Keys.ToDictionary(d => d, d => new Dictionary<string, int>());
            var specialFeatures = saveData.Features.Where(x => x.FeatureId == ResourceStrings.LookupString(47600) || x.FeatureId == ResourceStrings.LookupString(48652)).ToList();

            foreach (var featureFromFile in saveData.Features)
            {
                var fileFeatureSettings = new Utility.FeatureSettings(featureFromFile.FeatureId, featureFromFile.FeatureVersion, featureFromFile.FeatureIdExtension);
                // Makes sure the mapping line is logged once per file entry, even when it matches
                // on several devices; the line uses the first matching device's settings.
                bool writeCurrentFeatures = false;

                foreach (var keyValuePair in phyiscalDevices)
                {
                    var dict = deviceCounters[keyValuePair.Key];

                    // A direct match needs equal id and extension; version is not compared, and
                    // two null extensions count as equal. SingleOrDefault throws
                    // InvalidOperationException if one device holds two feature infos with the
                    // same id and extension.
                    var filteredFeatures = keyValuePair.Value.SelectMany(x => x.FeatureInfos).SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(fileFeatureSettings.FeatureId) && x.FeatureSettings.FeatureIdExtension.Equals(fileFeatureSettings.FeatureIdExtension));

                    if (filteredFeatures == null)
                    {
                        // Falls back to a master whose child view model matches the entry. Only
                        // this path increments the counter, for example 1 after the first child
                        // entry and 2 after the second.
                        filteredFeatures = onCheckForWildcardFeatures(keyValuePair.Value, featureFromFile);

                        if (filteredFeatures != null)
                        {
                            // update counter
                            if (dict.ContainsKey(filteredFeatures.Feature.FeatureId))
                                dict[filteredFeatures.Feature.FeatureId] = ++dict[filteredFeatures.Feature.FeatureId];
                            else
                                dict.Add(filteredFeatures.Feature.FeatureId, 1);
                        }
                    }

                    if (filteredFeatures != null)
                    {
                        // The cast to AloViewModel assumes that a feature with this looked-up id
                        // uses that view model.
                        if (specialFeatures.Count == 0 && filteredFeatures.Feature.FeatureId == ResourceStrings.LookupString(47381))
                        {
                            ((FeatureAlo.AloViewModel)filteredFeatures.ViewModel).IsAloWrite = true;
                        }

                        if (!writeCurrentFeatures)
                        {
                            listToWriteToLogWindow.Add(string.Format(ResourceStrings.LookupString(47377), featureFromFile.FeatureId, featureFromFile.FeatureIdExtension, featureFromFile.FeatureVersion) + string.Format(ResourceStrings.LookupString(47393), filteredFeatures.FeatureSettings.FeatureId, filteredFeatures.FeatureSettings.FeatureIdExtension, filteredFeatures.FeatureSettings.FeatureVersion));
                            writeCurrentFeatures = true;
                        }

                        // A false result aborts the whole run with the Configuration_Fail exit
                        // code. One looked-up feature id gets the configuration-fail message,
                        // every other feature gets the invalid-data message, and entries written
                        // earlier stay in their handlers.
                        if (!filteredFeatures.DataHandlerFacade.SetFeatureData(featureFromFile, true))
                        {
                            if (filteredFeatures.ViewModel.FeatureId == ResourceStrings.LookupString(47413))
                            {
                                this.InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47427)), filteredFeatures.Feature.ShortName), LoggableEventArgs.Levels.Info);
                                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataActivity_Configuration_Fail, string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.Workflow_Configuration_Fail), filteredFeatures.Feature.ShortName), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                                return;
                            }
                            else
                            {
                                this.InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47463)), filteredFeatures.Feature.ShortName), LoggableEventArgs.Levels.Info);
                                this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataActivity_Configuration_Fail, string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData), filteredFeatures.Feature.ShortName), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                                return;
                            }
                        }

                        // A key exists in this device's counter only for master ids reached
                        // through onCheckForWildcardFeatures, so masters matched only directly are
                        // not validated here.
                        if (dict.ContainsKey(filteredFeatures.Feature.FeatureId))
                        {
                            // The master is validated only once the number of file entries matched
                            // to it equals its count of child view models. For example, a master
                            // with 3 children is checked after the third matching entry, not
                            // before. The count is kept separately for each physical device.
                            if (dict[filteredFeatures.Feature.FeatureId] == ((FeaturesHandler.ViewModel.MasterViewModel)filteredFeatures.ViewModel).ViewModels.Count)
                            {
                                // Validate runs first so that IsValid reflects the values written
                                // from the file.
                                filteredFeatures.ViewModel.Validate();

                                if (!filteredFeatures.ViewModel.IsValid)
                                {
                                    this.InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(47463)), filteredFeatures.Feature.ShortName), LoggableEventArgs.Levels.Info);
                                    this.SetStepsTerminateAndExitBecauseOfError(ExitCode.FeaturesHandler_Activity_ConvertFeatureDataActivity_Configuration_Fail, string.Format(Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.FeaturesHandler_Activity_ConvertFeatureDataActivityContainsInvalidData), filteredFeatures.Feature.ShortName), ConvertFeatureDataActivityStep.ConvertFeatureDataActivityStep1);
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // A single report-type entry lists the read device, the write device (both through
            // string.Format, so their ToString text), and then every mapping line collected above.
            this.InvokeLoggableEvent(
                string.Format(ResourceStrings.LookupString(47550), _activityContent.ReadDevice) +
                string.Format(ResourceStrings.LookupString(47565), _activityContent.WriteDevice) +
                ResourceStrings.LookupString(47577) + string.Join(ResourceStrings.LookupString(47382), listToWriteToLogWindow.ToArray()), LoggableEventArgs.Levels.Info, LoggableEventArgs.Type.Report);
            #endregion

            // Reached only after every file entry was written and every completed master passed
            // validation.
            this.InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Handlers are searched in order, and the first feature info whose MasterViewModel has a
        /// child with the same id and extension is returned. The master's feature info is returned,
        /// not the child; child versions are not compared, and the result is null when nothing
        /// matches.
        /// </summary>
        private IFeatureInfo onCheckForWildcardFeatures(LinkedList<FeaturesHandler.MasterFeatureHandler.IMasterFeatureHandler> df, FeatureGenerics.DataHandler.FeatureData featureFromFile)
        {
            foreach (var deviceFeatures in df)
            {
                foreach (var feature in deviceFeatures.FeatureInfos)
                {
                    if (feature.ViewModel is FeaturesHandler.ViewModel.MasterViewModel f)
                    {
                        foreach (var model in f.ViewModels)
                        {
                            if (model.FeatureId == featureFromFile.FeatureId && model.FeatureIdExtension == featureFromFile.FeatureIdExtension)
                            {
                                return feature;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first device in DeviceFeatures is inspected. Returns true when no unmapped
        /// feature remains; if DeviceFeatures is empty, UnmappedFeatures keeps whatever value the
        /// content already held.
        /// </summary>
        private bool onCheckForUnmappedFeatures()
        {
            if (_activityContent.DeviceFeatures.Any())
            {
                _activityContent.UnmappedFeatures = _activityContent.DeviceFeatures.First().Value.SelectMany(onGetFeatures).Where(IsFeatureUnmapped).ToList();
            }

            return _activityContent.UnmappedFeatures.Any() == false;
        }

        /// <summary>
        /// A feature is unmapped only when it is selected, not software-only, and not supported by
        /// the write device. The software-only test comes first, so such features are never
        /// unmapped.
        /// </summary>
        private bool IsFeatureUnmapped(IFeatureInfo featureFromFile)
        {
            if (featureFromFile.IsSoftwareOnlyFeature)
            {
                return false;
            }
            if (featureFromFile.Selected)
            {
                // only selected features are written to device, 
                // hence the other features are not checked here...
                return IsFeatureSupportedByWriteDevice(featureFromFile) == false;
            }
            return false;
        }

        /// <summary>
        /// Serves as the method group for SelectMany in onCheckForUnmappedFeatures.
        /// </summary>
        private IEnumerable<IFeatureInfo> onGetFeatures(FeaturesHandler.MasterFeatureHandler.IMasterFeatureHandler df)
        {
            return df.FeatureInfos;
        }

        /// <summary>
        /// A direct match on id and extension is enough, and version is ignored. Otherwise a master
        /// passes only if every child matches on id, version and extension. For example, children X
        /// v2 and Y v1 against a write device with X v2 and Y v3 give false. A master with no
        /// children gives true, and a non-master without a direct match gives false.
        /// </summary>
        private bool IsFeatureSupportedByWriteDevice(IFeatureInfo featureFromFile)
        {
            if (_activityContent.WriteDevice.Features.Any(f => f.FeatureId == featureFromFile.FeatureSettings.FeatureId && f.FeatureIdExtension == featureFromFile.FeatureSettings.FeatureIdExtension))
            {
                return true;
            }

            var masterViewModel = featureFromFile.ViewModel as FeaturesHandler.ViewModel.MasterViewModel;
            if (masterViewModel != null)
            {
                foreach (var viewModel in masterViewModel.ViewModels)
                {
                    if (!_activityContent.WriteDevice.Features.Any(f => f.FeatureId == viewModel.FeatureId && f.FeatureVersion == viewModel.FeatureVersion && f.FeatureIdExtension == viewModel.FeatureIdExtension))
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records the exit code and the step message on the content, then raises exactly one
        /// InvokeDone. Every caller returns right after this call, so no later step runs.
        /// </summary>
        private void SetStepsTerminateAndExitBecauseOfError(ActivitiesInterface.ExitCode exitCode, string message, ConvertFeatureDataActivityStep step)
        {
            _activityContent.LastExitCode = exitCode;
            // The step is stored by its enum name, for example "ConvertFeatureDataActivityStep1",
            // paired with the GUI message.
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(ConvertFeatureDataActivityStep), step), message);

            // ---------- Terminate, finish or repeat this activity? ---------- 

            if (this.WaitForUserInput == false)
            {
                // Without user input, termination takes precedence over a plain failure.
                if (this.Terminating)
                    this.InvokeDone(new TerminatedPurpose());                        // activity terminated
                else
                    this.InvokeDone(new FailurePurpose());
            }
            else
            {
                // wait for user input
                base.WaitForUserToCompleteInteraction();

                // Termination is checked again after waiting, since it may have been requested
                // during the interaction; it takes precedence over the user's choice.
                if (base.Terminating)
                {
                    this.InvokeDone(new TerminatedPurpose());
                    return;            // activity terminated
                }

                // ---------- Retry or cancel this activity step? ---------- 
                if (_activityContent.UserAction == UserAction.CancelCurrentStep)
                {
                    // Only CancelCurrentStep cancels; any other user action leads to a retry.
                    this.InvokeDone(new CancelPurpose());                            // cancels the entire job   
                }
                else
                {
                    this.InvokeDone(new RetryPurpose());                             // retry activity step
                }
            }
        }

        #endregion

        #endregion
    }
}
