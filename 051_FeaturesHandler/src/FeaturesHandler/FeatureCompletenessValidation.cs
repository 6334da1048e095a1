/*
 * Checks whether a file's features include every related feature that other features in it, or in
 * the device, depend on, and returns pass/fail plus the IDs of the missing features. The two
 * public overloads feed one private routine, and the version overload turns on the
 * override-conflict check only for files saved before version 11. That routine runs the
 * related-feature check, the Controls Interface Selection check, the optional override-conflict
 * check and the Interface Selection group, ANDs their results and merges their lists. Every check
 * matches features by FeatureId string and reads the selection features' view models by casting.
 * Apart from two static readonly ID lists, no state is shared.
 */
using FeatureInterfaceSelection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeaturesHandler
{
    public static class FeatureCompletenessValidation
    {
        /// <summary>
        /// Save version at which override-conflict checking stops. Files saved with a lower version
        /// get it and others do not: version 10 gives 10 &lt; 11, so the check runs, while 11 or 12
        /// skips it.
        /// </summary>
        private const int SAVE_DATA_VERSION_WITH_IMPROVED_INTERFACE_SELECTION_OVERRIDE_CHANGES = 11;

        /// <summary>
        /// Verifies that all 'mandatory' related features are present in all cases.
        /// Best for features that are currently loaded, such that their 'featureFileVersion' variable is defined to be the current version.
        /// <para>All other cases, the per-version verifyFeatureCompleteness(..., int featureFileVersion) method should be used instead.</para>
        /// </summary>
        /// <param name="featuresInfos">A list of the file's currently existing featuresInfos</param>
        /// <param name="deviceFeaturesInfos">A list of the device's currently existing featuresInfos</param>
        /// <param name="missingRelatedFeatures">A list of the features that should be here but are not</param>
        /// <returns>True if all 'mandatory'  related features are present, false if else.</returns>
        public static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Passing false skips the check of Dynadim, Dynadimmer Dual Channel and Coded Mains
            // against the overridden interfaces, because a loaded feature counts as current.
            return VerifyFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out missingRelatedFeatures, false);
        }

        /// <summary>
        /// Verifies that all 'mandatory' related features are present in all cases, for a file saved with the given version.
        /// </summary>
        /// <param name="featuresInfos">A list of the file's currently existing featuresInfos</param>
        /// <param name="deviceFeaturesInfos">A list of the device's currently existing featuresInfos</param>
        /// <param name="missingRelatedFeatures">A list of the features that should be here but are not</param>
        /// <param name="featureFileVersion">The version with which the features were saved</param>
        /// <returns>True if all 'mandatory'  related features are present, false if else.</returns>
        public static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures, int featureFileVersion)
        {
            // The version becomes a flag here. For example, featureFileVersion 9 gives true and
            // adds the override-conflict check, and 11 gives false, which behaves like the
            // parameterless overload.
            return VerifyFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out missingRelatedFeatures, featureFileVersion < SAVE_DATA_VERSION_WITH_IMPROVED_INTERFACE_SELECTION_OVERRIDE_CHANGES);
        }

        /// <summary>
        /// Verifies the related features of 'Controls Interface Selection' and 'Interface Selection'
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="validateOverrideConflicts">For files saved before the introduction of improved Interface Selection functionality, the overridden interfaces are validated against the Dynadimmer and Coded Mains features as well</param>
        /// <returns></returns>
        private static bool VerifyFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures, bool validateOverrideConflicts)
        {
            // The out list is created before any check runs, so callers get a non-null (possibly
            // empty) list even when every check passes or the inputs are null.
            missingRelatedFeatures = new List<string>();
            // Each step uses &=, which on bool evaluates its right side every time, so every check
            // still runs after an earlier one fails. The missing list therefore collects findings
            // from all checks, not just the first failure.
            bool featuresAreComplete = true;

            // This runs first and needs only the file's features. It requires the interface chosen
            // in Controls Interface Selection, and any enabled overrides, to exist as features in
            // the file.
            featuresAreComplete &= VerifyRelatedFeatureCompleteness(featuresInfos, out List<string> relatedFeaturesMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(relatedFeaturesMissingRelatedFeatures);

            // Reports Controls Interface Selection as missing when the device offers it and the
            // file uses one of the features that depend on it.
            featuresAreComplete &= VerifyControlsInterfaceSelectionFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out List<string> controlsInterfaceSelectionMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(controlsInterfaceSelectionMissingRelatedFeatures);

            // Applies only to files saved with an older version, as decided by the int overload.
            if (validateOverrideConflicts)
            {
                featuresAreComplete &= VerifyControlsOverridenFeatureCompleteness(featuresInfos, out List<string> overridenInterfaceEnabledMissingRelatedFeatures);

                missingRelatedFeatures.AddRange(overridenInterfaceEnabledMissingRelatedFeatures);
            }

            // Groups the three Interface Selection checks, which run whatever the outcome of the
            // Controls checks above.
            featuresAreComplete &= VerifyInterfaceSelectionCompleteness(featuresInfos, deviceFeaturesInfos, out List<string> interfaceSelectionMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(interfaceSelectionMissingRelatedFeatures);

            // Sub-checks can report the same ID more than once. For example, each failing Dynadim,
            // Dynadimmer Dual Channel or Coded Mains check in the override-conflict check adds
            // Controls Interface Selection again, so duplicates are removed before returning.
            missingRelatedFeatures = missingRelatedFeatures.Distinct().ToList();

            return featuresAreComplete;
        }

        /// <summary>
        /// Combines the Interface Selection presence check, the Dynadimmer LED companion check and
        /// the selected-interface check with the same &amp;= and AddRange pattern, so all three run
        /// and all their findings are kept.
        /// </summary>
        private static bool VerifyInterfaceSelectionCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            missingRelatedFeatures = new List<string>();
            bool featuresAreComplete = true;

            featuresAreComplete &= VerifyInterfaceSelectionFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out List<string> interfaceSelectionMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(interfaceSelectionMissingRelatedFeatures);

            featuresAreComplete &= VerifyDynadimLedRelatedFeatureCompleteness(featuresInfos, deviceFeaturesInfos, out List<string> dynadimLedMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(dynadimLedMissingRelatedFeatures);

            featuresAreComplete &= VerifyOverridenFeatureCompleteness(featuresInfos, out List<string> overridenMissingRelatedFeatures);

            missingRelatedFeatures.AddRange(overridenMissingRelatedFeatures);

            return featuresAreComplete;
        }

        /// <summary>
        /// Features whose presence in a file requires the Interface Selection feature, but only
        /// when the device itself supports Interface Selection.
        /// </summary>
        private static readonly List<string> _interfaceSelectionSupportedFeatures = new List<string>() { Utility.FeatureSet.AmpDimLed.FeatureId, Utility.FeatureSet.DynadimLed.FeatureId, Utility.FeatureSet.LineSwitch.FeatureId, Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId };


        /// <summary>
        /// This function ensures that all featuresInfos pertaining to 'Interface Selection'-supporting features
        /// have an interface selected, and if the interface is different from their default modality
        /// that feature is not enabled (does not make sense)
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="deviceFeaturesInfos"></param>
        /// <param name="missingRelatedFeatures"></param>
        /// <returns></returns>
        private static bool VerifyInterfaceSelectionFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Returns true with an empty list when either list is null.
            missingRelatedFeatures = new List<string>();

            // Three conditions must all hold before the file is scanned. The device offers
            // Interface Selection, the file lacks it, and (inside the loop) the file holds at
            // least one supported feature.
            if (featuresInfos != null && deviceFeaturesInfos != null)
                if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId))
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.InterfaceSelection.FeatureId))
                    {
                        foreach (var featureInfo in featuresInfos)
                            if (_interfaceSelectionSupportedFeatures.Contains(featureInfo.Feature.FeatureId))
                            {
                                // The first supported feature found decides the result. Interface
                                // Selection is added once and the scan stops, however many
                                // supported features follow.
                                missingRelatedFeatures.Add(Utility.FeatureSet.InterfaceSelection.FeatureId);

                                return false;
                            }
                    }

            return true;
        }

        /// <summary>
        /// This function ensures that when a Dynadimmer LED feature is present without Line Switch or minimum dim level,
        /// the one of these supported by the device is reported as missing
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="deviceFeaturesInfos"></param>
        /// <param name="missingRelatedFeatures"></param>
        /// <returns></returns>
        private static bool VerifyDynadimLedRelatedFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Null inputs pass with an empty list, as in the other checks.
            missingRelatedFeatures = new List<string>();

            // Triggers only if Dynadimmer LED is in the file and neither Line Switch nor the 1-10
            // V minimum dim level is. Having either one of those satisfies the rule.
            if (featuresInfos != null && deviceFeaturesInfos != null)
                if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.DynadimLed.FeatureId))
                    if (!featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.LineSwitch.FeatureId || x.Feature.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                    {
                        // Line Switch takes priority. If the device offers both, only Line Switch
                        // is reported and the method returns before the minimum dim level is
                        // looked at, so at most one ID is ever added.
                        if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.LineSwitch.FeatureId))
                        {
                            missingRelatedFeatures.Add(Utility.FeatureSet.LineSwitch.FeatureId);
                            return false;
                        }

                        // Reached only when the device lacks Line Switch. If the device offers
                        // neither feature, nothing is reported and the check passes.
                        if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                        {
                            missingRelatedFeatures.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                            return false;
                        }
                    }

            return true;
        }

        /// <summary>
        /// This function ensures that all featuresInfos pertaining to 'Interface Selection'-supporting features
        /// have an interface selected, and if the interface is different from their default modality
        /// that feature is not enabled (does not make sense)
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="missingRelatedFeatures"></param>
        /// <returns></returns>
        private static bool VerifyOverridenFeatureCompleteness(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            // Without Interface Selection in the file there is nothing to cross-check, so the
            // method falls through to true.
            missingRelatedFeatures = new List<string>();

            if (featuresInfos != null)
            {
                // The Any guard ensures First below finds a match and does not throw. If several
                // entries share the ID, only the first is used.
                if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId))
                {
                    // Validate requirements of having mindimlevel vs interfaceselection vs linesw linked together via control-menu
                    FeatureInterfaceSelection.InterfaceSelectionViewModel interfaceSelectionSupportedFeature = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.InterfaceSelection.FeatureId).ViewModel as FeatureInterfaceSelection.InterfaceSelectionViewModel;

                    // The cast uses 'as', so a view model of another type gives null and the check
                    // passes without looking at the selection.
                    if (interfaceSelectionSupportedFeature != null)
                        return VerifyOverridenFeatureIsConsistent(interfaceSelectionSupportedFeature, featuresInfos, ref missingRelatedFeatures);
                }
            }

            return true;
        }


        /// <summary>
        /// Maps the selected interface value to the feature that must be in the file: 1 needs the
        /// 1-10 V minimum dim level, 2 needs Dynadimmer LED, 4 needs AmpDim LED and 5 needs Line
        /// Switch. Any other value, such as 0 or 3, requires nothing and returns true. The list is
        /// passed by ref, so entries go straight into the caller's out list. For example, with
        /// value 2 and no Dynadimmer LED in the file, Dynadimmer LED is added and false is
        /// returned.
        /// </summary>
        private static bool VerifyOverridenFeatureIsConsistent(InterfaceSelectionViewModel viewModel, List<IFeatureInfo> featuresInfos, ref List<string> missingRelatedFeatures)
        {
            switch (viewModel.SelectedInterface.Value)
            {
                case 1:
                {
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                        return false;
                    }
                    break;
                }

                case 2:
                {
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.DynadimLed.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.DynadimLed.FeatureId);
                        return false;
                    }
                    break;
                }

                case 4:
                {
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.AmpDimLed.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.AmpDimLed.FeatureId);
                        return false;
                    }
                    break;
                }

                case 5:
                {
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.LineSwitch.FeatureId))
                    {
                        missingRelatedFeatures.Add(Utility.FeatureSet.LineSwitch.FeatureId);
                        return false;
                    }
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Features whose presence in a file requires Controls Interface Selection when the device
        /// offers it. Line Switch and the 1-10 V minimum dim level appear in both this list and the
        /// Interface Selection list.
        /// </summary>
        private static readonly List<string> _controlsInterfaceSelectionSupportedFeatures = new List<string>() { Utility.FeatureSet.AmpDim.FeatureId, Utility.FeatureSet.CodedMains.FeatureId, Utility.FeatureSet.Dynadim.FeatureId, Utility.FeatureSet.DynadimmerDualChannel.FeatureId, Utility.FeatureSet.LineSwitch.FeatureId, Utility.FeatureSet.MinDimLevelOneToTenVolt.FeatureId };

        /// <summary>
        /// This function ensures that all featuresInfos pertaining to 'Interface Selection'-interface control-supporting features
        /// have an interface selected, and if the interface is different from their default modality
        /// that feature is not enabled (does not make sense)
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="deviceFeaturesInfos"></param>
        /// <param name="missingRelatedFeatures"></param>
        /// <returns></returns>
        private static bool VerifyControlsInterfaceSelectionFeatureCompleteness(List<IFeatureInfo> featuresInfos, List<IFeatureInfo> deviceFeaturesInfos, out List<string> missingRelatedFeatures)
        {
            // Same shape as the Interface Selection presence check. Null inputs pass, and a device
            // without Controls Interface Selection imposes no requirement.
            missingRelatedFeatures = new List<string>();

            if (featuresInfos != null && deviceFeaturesInfos != null)
                if (deviceFeaturesInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
                    if (featuresInfos.All(x => x.Feature.FeatureId != Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
                    {
                        // Stops at the first dependent feature found, so Controls Interface
                        // Selection is added exactly once when the check fails.
                        foreach (var featureInfo in featuresInfos)
                            if (_controlsInterfaceSelectionSupportedFeatures.Contains(featureInfo.Feature.FeatureId))
                            {
                                missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);

                                return false;
                            }
                    }

            return true;
        }

        /// <summary>
        /// This function ensures that the Dynadimmer, Dynadimmer Dual Channel and Coded Mains features
        /// are consistent with the selected and overridden interfaces of 'Controls Interface Selection'
        /// </summary>
        /// <param name="featuresInfos"></param>
        /// <param name="missingRelatedFeatures"></param>
        /// <returns></returns>
        private static bool VerifyControlsOverridenFeatureCompleteness(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            // Checks whether each of Dynadim, Dynadimmer Dual Channel and Coded Mains that the
            // file holds agrees with the Controls Interface Selection settings. Each feature is
            // checked on its own, and all failures are gathered before the method returns.
            missingRelatedFeatures = new List<string>();

            if (featuresInfos != null)
            {
                // With no Controls Interface Selection in the file, or a view model of another
                // type, the list stays empty and the final Count test returns true.
                if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
                {
                    // Validate requirements of having mindimlevel vs interfaceselection vs linesw linked together via control-menu
                    FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel interfaceSelectionSupportedFeature = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId).ViewModel as FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel;

                    if (interfaceSelectionSupportedFeature != null)
                    {
                        // The selected interface is stored as an index into
                        // AvailableInterfaces.Parameters, and that parameter's Name is then used
                        // as a feature ID. For example, index 1 gives the Name of the second
                        // parameter, which the helpers compare with Dynadim, Dynadimmer Dual
                        // Channel or Coded Mains.
                        var selectedInterfaceFeatureId = interfaceSelectionSupportedFeature.AvailableInterfaces.Parameters[interfaceSelectionSupportedFeature.SelectedInterface.Value].Name;

                        // Collects the keys of overridden interfaces whose flag is true. The
                        // helpers check only whether this list has any entries, not which ones it
                        // holds.
                        var enabledOverridenInterfaces = interfaceSelectionSupportedFeature.OverrideInterfacesFeaturesWithValues.Where(x => x.Value).Select(x => x.Key).ToList();

                        if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.Dynadim.FeatureId))
                        {
                            var dynadimFeature = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.Dynadim.FeatureId);

                            if (!VerifyDynadimIsEnabled(dynadimFeature, selectedInterfaceFeatureId, enabledOverridenInterfaces))
                            {
                                // A failure reports both the feature and Controls Interface
                                // Selection, because either setting can be changed to fix the
                                // mismatch.
                                missingRelatedFeatures.Add(Utility.FeatureSet.Dynadim.FeatureId);
                                missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                            }
                        }

                        if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
                        {
                            var dynadimMCFeature = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.DynadimmerDualChannel.FeatureId);

                            if (!VerifyDynadimMCIsEnabled(dynadimMCFeature, selectedInterfaceFeatureId, enabledOverridenInterfaces))
                            {
                                missingRelatedFeatures.Add(Utility.FeatureSet.DynadimmerDualChannel.FeatureId);
                                missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                            }
                        }

                        if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.CodedMains.FeatureId))
                        {
                            var codedMainsFeature = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.CodedMains.FeatureId);

                            if (!VerifyCodedMainsIsEnabled(codedMainsFeature, selectedInterfaceFeatureId, enabledOverridenInterfaces))
                            {
                                missingRelatedFeatures.Add(Utility.FeatureSet.CodedMains.FeatureId);
                                missingRelatedFeatures.Add(Utility.FeatureSet.ControlsInterfaceSelection.FeatureId);
                            }
                        }
                    }
                }
            }

            // The result comes from the list, not from early returns, so a failure in any of the
            // three features makes this false while the others are still reported.
            return missingRelatedFeatures.Count == 0;
        }

        /// <summary>
        /// Override switched on means Dynadim must be the selected interface and at least one
        /// overridden interface must be enabled. Override switched off means Dynadim may not be
        /// selected while any overridden interface is enabled. For example, override on with Coded
        /// Mains selected returns false. Override off with Dynadim selected and no enabled
        /// overrides returns true. A view model of another type always passes.
        /// </summary>
        private static bool VerifyDynadimIsEnabled(IFeatureInfo dynadimFeature, string selectedInterfaceFeatureId, IEnumerable<string> enabledOverridenInterfaces)
        {
            if (dynadimFeature.ViewModel is FeatureDynadimmer.DynadimmerViewModel dynadimViewModel)
            {
                if (dynadimViewModel.OverrideEnabled.Value)
                {
                    // object.Equals tolerates a null selected ID. A null counts as not Dynadim, so
                    // with override on it fails.
                    if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.Dynadim.FeatureId))
                        return false;

                    if (!enabledOverridenInterfaces.Any())
                        return false;
                }
                else
                {
                    if (object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.Dynadim.FeatureId))
                        if (enabledOverridenInterfaces.Any())
                            return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Applies the same two-way rule as the Dynadim check, using the Dynadimmer Dual Channel
        /// view model's OverrideEnabled flag and its own feature ID as the required selection.
        /// </summary>
        private static bool VerifyDynadimMCIsEnabled(IFeatureInfo dynadimMCFeature, string selectedInterfaceFeatureId, IEnumerable<string> enabledOverridenInterfaces)
        {
            if (dynadimMCFeature.ViewModel is FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModel dynadimMCViewModel)
            {
                if (dynadimMCViewModel.OverrideEnabled.Value)
                {
                    if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
                        return false;

                    if (!enabledOverridenInterfaces.Any())
                        return false;
                }
                else
                {
                    if (object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.DynadimmerDualChannel.FeatureId))
                        if (enabledOverridenInterfaces.Any())
                            return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies the same rule for Coded Mains, except that its view model exposes the flag as
        /// Override, not OverrideEnabled. For example, Override on with one enabled overridden
        /// interface and Coded Mains selected passes.
        /// </summary>
        private static bool VerifyCodedMainsIsEnabled(IFeatureInfo codedMainsFeature, string selectedInterfaceFeatureId, IEnumerable<string> enabledOverridenInterfaces)
        {
            if (codedMainsFeature.ViewModel is FeatureCodedMains.CodedMainsViewModel codedMainsViewModel)
            {
                if (codedMainsViewModel.Override.Value)
                {
                    if (!object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.CodedMains.FeatureId))
                        return false;

                    if (!enabledOverridenInterfaces.Any())
                        return false;
                }
                else
                {
                    if (object.Equals(selectedInterfaceFeatureId, Utility.FeatureSet.CodedMains.FeatureId))
                        if (enabledOverridenInterfaces.Any())
                            return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requires the feature chosen as the Controls Interface Selection interface, and every
        /// enabled override when override is supported, to be present in the file. Each missing one
        /// is added and the checks carry on, so several IDs can be reported together.
        /// </summary>
        private static bool VerifyRelatedFeatureCompleteness(List<IFeatureInfo> featuresInfos, out List<string> missingRelatedFeatures)
        {
            missingRelatedFeatures = new List<string>();

            if (featuresInfos != null)
            {
                if (featuresInfos.Any(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId))
                {
                    // As elsewhere, the Any guard makes First safe and a view model of another
                    // type leaves the check passing.
                    var controlsInterfaceSelectionViewModel = featuresInfos.First(x => x.Feature.FeatureId == Utility.FeatureSet.ControlsInterfaceSelection.FeatureId).ViewModel as FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel;

                    if (controlsInterfaceSelectionViewModel != null)
                    {
                        bool featuresAreComplete = true;

                        var selectedInterfaceFeatureId = controlsInterfaceSelectionViewModel.AvailableInterfaces.Parameters[controlsInterfaceSelectionViewModel.SelectedInterface.Value].Name;

                        // An interface name is only required as a feature when the feature-set
                        // lookup returns a long name for it. Names the lookup does not know are
                        // never reported as missing.
                        if (Utility.FeatureSet.GetLongNameByFeatureId(selectedInterfaceFeatureId) != null)
                            if (featuresInfos.All(x => x.Feature.FeatureId != selectedInterfaceFeatureId))
                            {
                                featuresAreComplete = false;
                                missingRelatedFeatures.Add(selectedInterfaceFeatureId);
                            }

                        if (controlsInterfaceSelectionViewModel.HasOverrideFunctionality)
                        {
                            // Override interfaces count only when HasOverrideFunctionality is
                            // true, and only the keys whose flag is set are checked. The query is
                            // lazy and is read once by the loop.
                            var enabledOverridenInterfaces = controlsInterfaceSelectionViewModel.OverrideInterfacesFeaturesWithValues.Where(x => x.Value).Select(x => x.Key);

                            foreach (var enabledOverridenInterface in enabledOverridenInterfaces)
                            {
                                // The same known-name filter applies to each override. For
                                // example, two enabled overrides that are both known and both
                                // absent from the file add two IDs and give false.
                                if (Utility.FeatureSet.GetLongNameByFeatureId(enabledOverridenInterface) != null)
                                    if (featuresInfos.All(x => x.Feature.FeatureId != enabledOverridenInterface))
                                    {
                                        featuresAreComplete = false;
                                        missingRelatedFeatures.Add(enabledOverridenInterface);
                                    }
                            }
                        }

                        return featuresAreComplete;
                    }
                }
            }

            return true;
        }
    }

}
