/*
 * Builds feature view models that carry configuration values for a device, with one public method
 * per feature, each returning a ViewableConfigConverterResult that holds either a success flag
 * with the prepared view model or a failure flag with a localized message. Every builder follows
 * the same order: pick a view-model version from ConstantProvider constants, find the feature
 * plugin by id, ask it for a view model of that version, detach the view model's events, fill it
 * from the device's properties, and then overwrite only the fields whose nullable argument is
 * non-null. The two Dynadimmer builders and GetDimTimeDifference share private helpers. These turn
 * degree/minute/second coordinates, a time zone and hemisphere flags into a midnight offset in
 * minutes, and map scene time strings onto fixed reference dates. The class itself holds no
 * fields; every member is static.
 */
namespace FeaturesHandler
{
    using FeatureAloMin;
    using FeatureAlo;
    using FeatureAmpDim;
    using FeatureAoc;
    using FeatureClo;
    using FeatureControlsInterfaceSelection;
    using FeatureCorridor;
    using FeatureDiagnostics;
    using FeatureDynadimmer;
    using FeatureDynadimmerDualChannel;
    using FeatureEmergency;
    using FeatureEol;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.ViewModel;
    using FeatureLampSelection;
    using FeatureLineSwitch;
    using FeatureMinDimLevel1To10V;
    using FeatureMtpIndoor;
    using FeatureStartFadeUpTime;
    using FeatureTouchAndDim;
    using FeatureWorkingHours;
    using global::NetworkLayout;
    using Languages;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utility;
    using Utility.Types;
    using IDevice = DeviceLayerInterface.IDevice;

    /// <summary>
    /// Converts various configuration values to features that can be written to the device.
    /// </summary>
    public static class ViewableConfigConverter
    {
        /// <summary>
        /// Converts the specified properties to the AOC view model.
        /// </summary>
        /// <param name="device">The DT8/DT6 ED converter.</param>
        /// <param name="enabled">Is the AOC feature allowed to be written? Used by migration.</param>
        /// <param name="externalRSet">if set to <c>true</c> external selector switch set.

        /// Used by migration and is a Selector Switch option. No effect if a DT8/DT6 converter is used for migration.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetAocViewModel(IDevice device, bool? enabled, bool? externalRSet, int? current)
        {
            // The version passed to GetViewModel is a fixed ConstantProvider value here and does
            // not depend on which arguments are supplied.
            int version = ConstantProvider.awe(4);

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.Aoc.FeatureId);
            // When no plugin is registered for the feature id, the call stops before touching the
            // device; the failure payload is a string looked up by numeric resource id rather than
            // a view model.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Aoc.FeatureId, false, ResourceStrings.LookupString(37173));
            }

            // The plugin hands back its view model through the general type; the concrete type is
            // checked further down before any feature-specific field is written.
            var viewModel = plugin.GetViewModel(version);

            // Events are detached before any value is written, so both the initialization from the
            // device properties and the argument overrides below run with them detached.
            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // If the plugin produced some other view-model type, nothing is overridden and a
            // failure result is returned instead.
            if (viewModel is AocViewModelData aocViewModel)
            {
                // Each nullable argument follows the same rule: null keeps the value just read
                // from the device, and a value replaces it.
                if (enabled != null)
                {
                    aocViewModel.FeatureEnabled = enabled.Value;
                }

                // Only a true value changes the enabling mode; false and null both leave the mode
                // read from the device, so this argument can switch to ExternalRSet but never away
                // from it.
                if (externalRSet != null && externalRSet.Value)
                {
                    aocViewModel.EnablingMode = AocViewModelData.AocEnablingMode.ExternalRSet;
                }

                if (current != null)
                {
                    // The current value goes into the AocValue parameter's Value, which replaces
                    // what InitializeViewModel loaded.
                    aocViewModel.AocValue.Value = current.Value;
                }

                // The success result carries the filled view model itself, so the caller receives
                // the same instance that was initialized and overridden above.
                return new ViewableConfigConverterResult(FeatureSet.Aoc.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Aoc.FeatureId, false, ResourceStrings.LookupString(37208));
            }
        }

        /// <summary>
        /// Gets the clo view model.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="enable">Is the feature enabled?.</param>
        /// <param name="maximumWorkingHours">The maximum working hours.</param>
        /// <param name="initialPowerLevel">The initial power level.</param>
        /// <param name="numberOfScenes">The number of scenes you want to display.</param>
        /// <param name="finalPowerLevel">The final power level.</param>
        /// <param name="schedulerScenes">The scheduler scenes.</param>
        /// <returns></returns>
        public static ViewableConfigConverterResult GetCloViewModel(
            IDevice device,
            bool? enable,
            int? maximumWorkingHours,
            int? initialPowerLevel,
            int? numberOfScenes,
            int? finalPowerLevel,
            List<Tuple<int?, int?>> schedulerScenes)
        {
            // Chooses between the CLO-lite and the full CLO feature. The lite path is taken only
            // when both lite values are present and no scheduler scenes are given. For example,
            // (hours 1000, level 80, scenes null or empty) goes to CLO-lite, while (1000, 80, one
            // scene) or (null, 80, null) goes to full CLO.
            bool cloLiteEnabled = maximumWorkingHours != null && initialPowerLevel != null && (schedulerScenes == null || !schedulerScenes.Any());

            if (cloLiteEnabled)
            {
                // The lite branch requests its own plugin and view model and returns from inside
                // this block in every case, so the full CLO code below never runs for it.
                int cloLiteVersion = ConstantProvider.awe(4);
                var cloLiteFeaturePlugin = PluginLoader.FindPlugin(FeatureSet.CloLite.FeatureId);
                if (cloLiteFeaturePlugin == null)
                {
                    return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, LanguageResources.ViewableConfigConverter_MissingCloLitePlugin);
                }

                var cloLiteViewModel = cloLiteFeaturePlugin.GetViewModel(cloLiteVersion);
                // As in every builder, events are detached before the device values and overrides
                // are applied.
                cloLiteViewModel.UnsubscribeEvents();
                cloLiteFeaturePlugin.InitializeViewModel(device.DeviceProperties, cloLiteViewModel);
                // A lite plugin that returns some other view-model type ends the call with a
                // failure result rather than falling through to the full CLO branch.
                if (cloLiteViewModel is CloLiteViewModelData cloLiteViewModelData)
                {
                    // Null leaves the enabled state read from the device.
                    if (enable != null)
                    {
                        cloLiteViewModelData.FeatureEnabled = enable.Value;
                    }

                    // These casts cannot throw, because cloLiteEnabled already required both
                    // values to be non-null.
                    cloLiteViewModelData.MaximumWorkingHours.Value = (int)maximumWorkingHours;
                    cloLiteViewModelData.InitialPowerLevel.Value = (int)initialPowerLevel;

                    return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, true, cloLiteViewModel);
                }
                else
                {
                    return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, LanguageResources.ViewableConfigConverter_CorruptCloLiteViewModel);
                }
            }

            // The full CLO branch is reached when either lite value is null or scenes are present;
            // maximumWorkingHours and initialPowerLevel are not used anywhere on this branch.
            int cloVersion = ConstantProvider.awe(4);
            var cloFeaturePlugin = PluginLoader.FindPlugin(FeatureSet.Clo.FeatureId);
            if (cloFeaturePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, LanguageResources.ViewableConfigConverter_MissingCloLitePlugin);
            }

            // Same sequence as the lite branch: get the view model for the version, detach events,
            // then load the device properties.
            var cloViewModel = cloFeaturePlugin.GetViewModel(cloVersion);
            cloViewModel.UnsubscribeEvents();
            cloFeaturePlugin.InitializeViewModel(device.DeviceProperties, cloViewModel);

            // Only a CLOViewModelData instance has the Schedule that is rebuilt below; any other
            // type returns a failure result.
            if (cloViewModel is CLOViewModelData cloViewModelData)
            {
                if (enable != null)
                {
                    cloViewModelData.FeatureEnabled = enable.Value;
                }

                // The schedule read from the device is always emptied, so a returned view model
                // holds only the scenes given here. When no scenes are given and the call still
                // succeeds, its schedule is empty.
                cloViewModelData.Schedule.Parameters.Clear();

                // A non-null, non-empty list always ends in success after the loop, whatever its
                // entries contain.
                if (schedulerScenes != null && schedulerScenes.Any())
                {
                    foreach (Tuple<int?, int?> schedulePair in schedulerScenes)
                    {
                        // A pair with a null item is skipped silently rather than rejected. A list
                        // whose pairs are all incomplete therefore still succeeds, with an empty
                        // schedule.
                        if (schedulePair.Item1 != null && schedulePair.Item2 != null)
                        {
                            // Each scene takes the view model's step value, maximum burning hours
                            // and maximum dim level at construction, so it carries the same limits
                            // as the feature it is added to.
                            CLOScene scene = new CLOScene(cloViewModelData.StepValue, cloViewModelData.MaxBurningHours, cloViewModelData.MaxDimLevel);

                            // Item1 of each pair is the working-hours point and Item2 the dim
                            // level at that point.
                            scene.WorkingHours.Value = (int)schedulePair.Item1;
                            scene.DimLevel.Value = (int)schedulePair.Item2;

                            cloViewModelData.Schedule.Parameters.Add(scene);
                        }
                    }

                    return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, true, cloViewModel);
                }

                // With no scenes, the result is a success only when enable is null or false. For
                // example, enable null or false returns the view model with an empty schedule,
                // while enable true falls through to the failure return at the end.
                bool isBadMigrationCloEnableData = enable == null || enable.Value == false;
                if (isBadMigrationCloEnableData)
                {
                    return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, true, cloViewModel);
                }
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, LanguageResources.ViewableConfigConverter_CorruptCloLiteViewModel);
            }

            // Reached only when the view model has the right type, no scenes were given and enable
            // is true.
            return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, LanguageResources.ViewableConfigConverter_CorruptCloLiteViewModel);
        }

        /// <summary>
        /// Converts a <see cref="FeatureClo.CLOViewModelData"/> to a <see cref="FeatureClo.CloLiteViewModelData"/>
        /// </summary>
        /// <param name="device">The targeted device.</param>
        /// <param name="cloViewModel">The <see cref="FeatureClo.CLOViewModelData"/> you want to convert from.</param>
        /// <returns>The new <see cref="FeatureClo.CloLiteViewModelData"/> if the conversion was successful else the reason why it failed.</returns>
        public static ViewableConfigConverterResult ConvertCloToCloLiteViewModel(IDevice device, FeatureViewModel cloViewModel)
        {
            // The CLO plugin is looked up only to confirm that it is registered; its view model is
            // not requested, because the source model arrives as an argument.
            var cloFeaturePlugin = PluginLoader.FindPlugin(FeatureSet.Clo.FeatureId);
            if (cloFeaturePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, LanguageResources.ViewableConfigConverter_MissingCloPlugin);
            }

            // The source must be a CLOViewModel. Anything else, including null, gives a failure
            // reported under the CLO-lite feature id.
            if (!(cloViewModel is CLOViewModel cloViewModelMaster))
            {
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, LanguageResources.ViewableConfigConverter_CorruptCloToCloLiteViewModel);
            }

            // The target CLO-lite view model is built from the device in the same order as the
            // other builders, before any value is copied across.
            int version = ConstantProvider.awe(4);
            var cloLiteFeaturePlugin = PluginLoader.FindPlugin(FeatureSet.CloLite.FeatureId);
            if (cloLiteFeaturePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, LanguageResources.ViewableConfigConverter_MissingCloPlugin);
            }

            var cloLiteViewModel = cloLiteFeaturePlugin.GetViewModel(version);

            cloLiteViewModel.UnsubscribeEvents();

            cloLiteFeaturePlugin.InitializeViewModel(device.DeviceProperties, cloLiteViewModel);

            if (cloLiteViewModel is CloLiteViewModelData cloLiteViewModelData)
            {
                // FeatureEnabled is copied only when the source model has an enabled option;
                // otherwise the lite model keeps the enabled state read from the device.
                if (cloViewModelMaster.HasEnabled)
                {
                    cloLiteViewModelData.FeatureEnabled = cloViewModelMaster.FeatureEnabled;
                }

                // The whole source schedule is handed to SetSchedule, and how it is carried into
                // the lite model is decided there.
                cloLiteViewModelData.SetSchedule(cloViewModelMaster.Schedule);

                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, true, cloLiteViewModel);
            }
            else
            {
                // A lite plugin returning some other view-model type gives a failure with the same
                // message as an invalid source.
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, LanguageResources.ViewableConfigConverter_CorruptCloToCloLiteViewModel);
            }
        }

        /// <summary>
        /// Converts the specified properties to the DvDynadimmer view model.
        /// </summary>
        /// <param name="device">The DT8/DT6 ED converter or a occupancy sensor.</param>
        /// <param name="enable">Is the dynadimmer feature enabled? Used by migration.</param>
        /// <param name="overRide">True if you want to override the current dimming level.</param>
        /// <param name="timeBased">True if the dynadimmer values should be time based.</param>
        /// <param name="midnightShift">If dimming levels are time based, this is the time-shift applied.</param>
        /// <param name="schedulerScenes">If dimming levels are time based, these are the custom time schedule scenes.</param>
        /// <param name="latitudeDeg">The latitude degree.</param>
        /// <param name="latitudeMin">The latitude minimum.</param>
        /// <param name="latitudeS">The latitude s.</param>
        /// <param name="longitudeDeg">The longitude degree.</param>
        /// <param name="longitudeMin">The longitude minimum.</param>
        /// <param name="longitudeS">The longitude s.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="daylightSaving">if set to <c>true</c> daylight saving is activated.</param>
        /// <param name="northSelected">if set to <c>true</c> [north selected].</param>
        /// <param name="southSelected">if set to <c>true</c> [south selected].</param>
        /// <param name="eastSelected">if set to <c>true</c> [east selected].</param>
        /// <param name="westSelected">if set to <c>true</c> [west selected].</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetDynadimmerViewModel(
            IDevice device,
            bool? enable,
            bool? overRide,
            bool? timeBased,
            int? midnightShift,
            List<Tuple<string, int?, int?, int?>> schedulerScenes,
            int? latitudeDeg,
            int? latitudeMin,
            int? latitudeS,
            int? longitudeDeg,
            int? longitudeMin,
            int? longitudeS,
            int? timeZone,
            bool? daylightSaving,
            bool? northSelected,
            bool? southSelected,
            bool? eastSelected,
            bool? westSelected)
        {
            // Setup Feature
            int version = ConstantProvider.awe(24);
            // A missing Dynadimmer plugin returns a failure before the device is touched.
            var plugin = PluginLoader.FindPlugin(FeatureSet.Dynadim.FeatureId);
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, LanguageResources.ViewableConfigConverter_DynamSettingsNotCalculated);
            }

            // The version for this feature is a different ConstantProvider value from the one most
            // other builders use.
            var dynamViewModel = plugin.GetViewModel(version);

            dynamViewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, dynamViewModel);

            // Every override below is applied to this concrete view model, and the generic
            // reference dynamViewModel is what the success results return.
            if (dynamViewModel is DynadimmerViewModelData concreteModel)
            {
                // When the device lists the ControlsInterfaceSelection feature, the enabled option
                // is hidden by clearing HasEnabled, and the enable argument is ignored for
                // FeatureEnabled. It still affects the schedule check further down.
                if (device.Features.Any(x => x.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
                {
                    concreteModel.HasEnabled = false;
                }
                else
                {
                    if (enable != null)
                    {
                        concreteModel.FeatureEnabled = (bool)enable;
                    }
                }

                // A non-null override sets the value and HasOverride together; null leaves both as
                // read from the device.
                if (overRide != null)
                {
                    concreteModel.OverrideEnabled.Value = (bool)overRide;
                    concreteModel.HasOverride = true;
                }

                // TimeBased is set before the scenes are parsed, and GetTimeAsDateTime reads it.
                // The value given here therefore decides how each scene time string is mapped.
                if (timeBased != null)
                {
                    concreteModel.TimeBased.Value = (bool)timeBased;
                }

                // An explicit midnight shift wins; the coordinate arguments are used only when it
                // is null.
                if (midnightShift != null)
                {
                    concreteModel.MidnightOffset.Value = (int)midnightShift;
                }
                else
                {
                    // Each coordinate becomes null if any of its degree, minute or second parts is
                    // null, which makes GetMidnightShift return null.
                    PolarCoordinate latitudeCoordindate = CreatePolarCoordinate(latitudeDeg, latitudeMin, latitudeS);
                    PolarCoordinate longitudeCoordindate = CreatePolarCoordinate(longitudeDeg, longitudeMin, longitudeS);

                    int? timeDifference = GetMidnightShift(
                    latitudeCoordindate,
                    longitudeCoordindate,
                    timeZone,
                    daylightSaving,
                    northSelected,
                    southSelected,
                    eastSelected,
                    westSelected);

                    // A null result, from incomplete or out-of-range location data or a failed
                    // calculation, leaves the midnight offset read from the device unchanged.
                    if (timeDifference != null)
                    {
                        concreteModel.MidnightOffset.Value = (int)timeDifference;
                    }
                }

                // By this point the enabled state, override, TimeBased and midnight offset have
                // already been written to the view model, whichever result follows.
                if (schedulerScenes == null || !schedulerScenes.Any())
                {
                    // Without a scheduler the view model is only accepted when the feature is not explicitly enabled
                    bool isDisabledWithoutSchedule = enable == null || enable.Value == false;
                    if (isDisabledWithoutSchedule)
                    {
                        return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, true, dynamViewModel);
                    }

                    // Enable true without any scenes is rejected, and the result carries only the
                    // message.
                    return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDynadimmerViewModel_CorruptDynadimmerViewModel);
                }

                // The device's schedule is cleared only after a non-empty scene list is confirmed;
                // an empty or null list keeps the schedule read from the device.
                concreteModel.Schedule.Parameters.Clear();

                // Append Scenes
                foreach (Tuple<string, int?, int?, int?> schedulePair in schedulerScenes)
                {
                    // All four items are required for every scene, including Item4 when the CCT
                    // power is not used. A blank time string or any null item rejects the whole
                    // list at once, unlike the CLO builder, which skips such pairs.
                    if (!string.IsNullOrWhiteSpace(schedulePair.Item1) && schedulePair.Item2 != null && schedulePair.Item3 != null && schedulePair.Item4 != null)
                    {
                        // The time string is parsed and, when not time based, moved onto the
                        // reference dates; null means it could not be parsed.
                        DateTime? time = GetTimeAsDateTime(concreteModel, schedulePair.Item1);
                        if (time == null)
                        {
                            // The error message is formatted with the raw time string so the
                            // caller can see which scene failed. Scenes added before it stay in
                            // the view model, but the result returns only the message.
                            return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, string.Format(LanguageResources.ViewableConfigConverter_TimeFormatError, schedulePair.Item1));
                        }

                        // Each scene is created with the model's tunable-white type and
                        // extended-fade-time flag, so its parameters match the feature it is added
                        // to.
                        DynadimScene scene = new DynadimScene(concreteModel.TwBasedType, concreteModel.HasExtendedFadeTime);

                        scene.Time.Value = (DateTime)time;
                        // Item2 is the dim level and Item3 the fade time of the scene.
                        scene.DimLevel.Value = (int)schedulePair.Item2;
                        scene.FadeTime.Value = (int)schedulePair.Item3;

                        // Item4 is applied as CCT power only when the model's tunable-white type
                        // is Cct; for any other type it is checked for null but otherwise ignored.
                        if (concreteModel.TwBasedType == DeviceLayerInterface.DynadimTwBased.Cct)
                        {
                            scene.CctPower.Value = (int)schedulePair.Item4;
                        }

                        concreteModel.Schedule.Parameters.Add(scene);
                    }
                    else
                    {
                        // Invalid data.
                        return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, LanguageResources.ViewableConfigConverter_MigrationDynadimSceneValueError);
                    }
                }

                // Reached only when every scene in the list was valid and added.
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, true, dynamViewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDynadimmerViewModel_CorruptDynadimmerViewModel);
            }
        }

        /// <summary>
        /// Converts the specified properties to the DynadimmerDualChannel view model.
        /// </summary>
        /// <param name="device">The coded mains switch.</param>
        /// <param name="enable">Is the DynadimmerDualChannel feature enabled? Used by migration.</param>
        /// <param name="overRide">True if you want to override the current dimming level.</param>
        /// <param name="timeBased">True if the DynadimmerDualChannel values should be time based.</param>
        /// <param name="midnightShift">If dimming levels are time based, this is the time-shift applied.</param>
        /// <param name="schedulerScenes">If dimming levels are time based, these are the custom time schedule scenes.</param>
        /// <param name="latitudeDeg">The latitude degree.</param>
        /// <param name="latitudeMin">The latitude minimum.</param>
        /// <param name="latitudeS">The latitude s.</param>
        /// <param name="longitudeDeg">The longitude degree.</param>
        /// <param name="longitudeMin">The longitude minimum.</param>
        /// <param name="longitudeS">The longitude s.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="daylightSaving">if set to <c>true</c> [daylight saving].</param>
        /// <param name="northSelected">if set to <c>true</c> [north selected].</param>
        /// <param name="southSelected">if set to <c>true</c> [south selected].</param>
        /// <param name="eastSelected">if set to <c>true</c> [east selected].</param>
        /// <param name="westSelected">if set to <c>true</c> [west selected].</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetDynadimmerDualChannelViewModel(
            IDevice device,
            bool? enable,
            bool? overRide,
            bool? timeBased,
            int? midnightShift,
            List<Tuple<string, int?, int?>> schedulerScenes,
            int? latitudeDeg,
            int? latitudeMin,
            int? latitudeS,
            int? longitudeDeg,
            int? longitudeMin,
            int? longitudeS,
            int? timeZone,
            bool? daylightSaving,
            bool? northSelected,
            bool? southSelected,
            bool? eastSelected,
            bool? westSelected)
        {
            // Setup Feature
            int version = ConstantProvider.awe(4);
            // A missing dual-channel plugin returns a failure before the device is touched.
            var plugin = PluginLoader.FindPlugin(FeatureSet.DynadimmerDualChannel.FeatureId);
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, LanguageResources.ViewableConfigConverter_DynadimmerDualChannelSettingsNotCalculated);
            }

            // The version, plugin lookup, event detaching and initialization follow the same order
            // as the single-channel builder.
            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            if (viewModel is DynadimmerDualChannelViewModelData concreteModel)
            {
                // As in the single-channel builder, a device with ControlsInterfaceSelection has
                // its enabled option hidden and ignores enable for FeatureEnabled.
                if (device.Features.Any(x => x.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
                {
                    concreteModel.HasEnabled = false;
                }
                else
                {
                    if (enable != null)
                    {
                        concreteModel.FeatureEnabled = (bool)enable;
                    }
                }

                // Override value and HasOverride are set together only when an override is given.
                if (overRide != null)
                {
                    concreteModel.OverrideEnabled.Value = (bool)overRide;
                    concreteModel.HasOverride = true;
                }

                // Set before the scenes are parsed, because the dual-channel GetTimeAsDateTime
                // reads TimeBased.
                if (timeBased != null)
                {
                    concreteModel.TimeBased.Value = (bool)timeBased;
                }

                // An explicit shift wins over the location-based calculation; a failed or
                // incomplete calculation leaves the device value in place.
                if (midnightShift != null)
                {
                    concreteModel.MidnightOffset.Value = (int)midnightShift;
                }
                else
                {
                    PolarCoordinate latitudeCoordindate = CreatePolarCoordinate(latitudeDeg, latitudeMin, latitudeS);
                    PolarCoordinate longitudeCoordindate = CreatePolarCoordinate(longitudeDeg, longitudeMin, longitudeS);

                    int? timeDifference = GetMidnightShift(
                        latitudeCoordindate,
                        longitudeCoordindate,
                        timeZone,
                        daylightSaving,
                        northSelected,
                        southSelected,
                        eastSelected,
                        westSelected);

                    if (timeDifference != null)
                    {
                        concreteModel.MidnightOffset.Value = (int)timeDifference;
                    }
                }

                // Without scenes, success requires enable to be null or false; enable true returns
                // the corrupt-model message.
                if (schedulerScenes == null || !schedulerScenes.Any())
                {
                    // Without a scheduler the view model is only accepted when the feature is not explicitly enabled
                    bool isDisabledWithoutSchedule = enable == null || enable.Value == false;
                    if (isDisabledWithoutSchedule)
                    {
                        return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, true, viewModel);
                    }

                    return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDynadimmerDualChannelViewModel_CorruptDynadimmerViewModel);
                }

                // Channel one's device schedule is cleared only once a non-empty list is
                // confirmed.
                concreteModel.Schedule.Parameters.Clear();

                // Append Scenes (CH1)
                foreach (Tuple<string, int?, int?> schedulePair in schedulerScenes)
                {
                    // Scene tuples here have three items: time string, dim level and fade time. A
                    // missing item or blank time fails the whole call.
                    if (!string.IsNullOrWhiteSpace(schedulePair.Item1) && schedulePair.Item2 != null && schedulePair.Item3 != null)
                    {
                        DateTime? time = GetTimeAsDateTime(concreteModel, schedulePair.Item1);
                        if (time == null)
                        {
                            return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, string.Format(LanguageResources.ViewableConfigConverter_TimeFormatError, schedulePair.Item1));
                        }

                        // Dual-channel scenes take only the extended-fade-time flag; there is no
                        // tunable-white type or CCT power.
                        DynadimmerDualChannelScene scene = new DynadimmerDualChannelScene(concreteModel.HasExtendedFadeTime);

                        scene.Time.Value = (DateTime)time;
                        scene.DimLevel.Value = (int)schedulePair.Item2;
                        scene.FadeTime.Value = (int)schedulePair.Item3;

                        concreteModel.Schedule.Parameters.Add(scene);
                    }
                    else
                    {
                        // Invalid data.
                        return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, LanguageResources.ViewableConfigConverter_MigrationDynadimSceneValueError);
                    }
                }

                // Channel two is filled from the same list, so both channels end up with identical
                // scenes. Because the first loop already returned on any bad entry, the checks in
                // this loop see data that has passed once already.
                concreteModel.ScheduleTwo.Parameters.Clear();

                // Append Scenes (CH2)
                foreach (Tuple<string, int?, int?> schedulePair in schedulerScenes)
                {
                    if (!string.IsNullOrWhiteSpace(schedulePair.Item1) && schedulePair.Item2 != null && schedulePair.Item3 != null)
                    {
                        DateTime? time = GetTimeAsDateTime(concreteModel, schedulePair.Item1);
                        if (time == null)
                        {
                            return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, string.Format(LanguageResources.ViewableConfigConverter_TimeFormatError, schedulePair.Item1));
                        }

                        DynadimmerDualChannelScene scene = new DynadimmerDualChannelScene(concreteModel.HasExtendedFadeTime);

                        scene.Time.Value = (DateTime)time;
                        scene.DimLevel.Value = (int)schedulePair.Item2;
                        scene.FadeTime.Value = (int)schedulePair.Item3;

                        concreteModel.ScheduleTwo.Parameters.Add(scene);
                    }
                    else
                    {
                        // Invalid data.
                        return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, LanguageResources.ViewableConfigConverter_MigrationDynadimSceneValueError);
                    }
                }

                // Success returns the generic view model with both schedules rebuilt.
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDynadimmerDualChannelViewModel_CorruptDynadimmerViewModel);
            }
        }

        /// <summary>
        /// Line Switch specific
        /// </summary>
        /// <param name="device">The IDevice.</param>
        /// <param name="enable">Is the LineSwitch feature enabled? Used by migration.</param>
        /// <param name="highVLevel">HighVLevel is high voltage level.</param>
        /// <param name="lowVLevel">LowVLevel is low voltage level.</param>
        /// <param name="fadeOnTime">FadeOnTime is fade on time.</param>
        /// <param name="switchOffDelayTime">SwitchOffDelayTime is switch off delay time.</param>
        /// <param name="fadeOffTime">FadeOffTime is fade off time.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetLineSwitchViewModel(
            IDevice device,
            bool? enable,
            int? highVLevel,
            int? lowVLevel,
            int? fadeOnTime,
            int? switchOffDelayTime,
            int? fadeOffTime)
        {
            // Version precedence: start from one constant, switch to another when a voltage level
            // is given, and switch again when any timing value is given. Later checks override
            // earlier ones, so passing both a voltage level and a fade time selects the timing
            // version.
            int version = ConstantProvider.awe(79);

            if (highVLevel != null || lowVLevel != null)
            {
                version = ConstantProvider.awe(4);
            }

            if (fadeOnTime != null || switchOffDelayTime != null || fadeOffTime != null)
            {
                version = ConstantProvider.awe(3);
            }

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.LineSwitch.FeatureId);
            // A missing LineSwitch plugin returns a failure result.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundLineSwitchPlugin);
            }

            // The view model is requested with the version chosen above, then detached from its
            // events and loaded from the device.
            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            if (viewModel is LineSwitchViewModelData lineSwitchViewModelData)
            {
                // A device carrying ControlsInterfaceSelection has the enabled option hidden, and
                // enable is ignored.
                if (device.Features.Any(x => x.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
                {
                    lineSwitchViewModelData.HasEnabled = false;
                }
                else
                {
                    if (enable != null)
                    {
                        lineSwitchViewModelData.FeatureEnabled = (bool)enable;
                    }
                }

                // Each remaining argument overrides one parameter only when non-null; the others
                // keep the device values.
                if (highVLevel != null)
                {
                    lineSwitchViewModelData.HighVoltageLevel.Value = (int)highVLevel;
                }

                if (lowVLevel != null)
                {
                    lineSwitchViewModelData.LowVoltageLevel.Value = (int)lowVLevel;
                }

                if (fadeOnTime != null)
                {
                    lineSwitchViewModelData.FadeOnTime.Value = (int)fadeOnTime;
                }

                if (switchOffDelayTime != null)
                {
                    lineSwitchViewModelData.SwitchOffDelayTime.Value = (int)switchOffDelayTime;
                }

                if (fadeOffTime != null)
                {
                    lineSwitchViewModelData.FadeOffTime.Value = (int)fadeOffTime;
                }

                return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, false, LanguageResources.ViewableConfigConverter_GetLineSwitchViewModel_CorruptLineSwitchViewModel);
            }
        }

        /// <summary>
        /// Gets the ZeroToTen volt plugin view model.
        /// </summary>
        /// <param name="device">The <see cref="IDevice"/> you want to use.</param>
        /// <param name="enable">Whether or not this plugin is enabled.</param>
        /// <param name="percentage">The dimming percentage.</param>
        /// <param name="curve">The dimming curve.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetZeroToTenVViewModel(IDevice device, bool? enable, int? percentage, string curve)
        {
            // A null device gives a failure whose first argument is a localized message rather
            // than a feature id, and whose payload is the unable-to-configure message.
            if (device != null)
            {
                // The version is a fixed ConstantProvider value for this feature.
                int version = ConstantProvider.awe(79);

                // Setup Feature
                var plugin = PluginLoader.FindPlugin(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
                // A missing plugin returns a failure before the device values are loaded.
                if (plugin == null)
                {
                    return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundMinDimLevelOneToTenVoltPlugin);
                }

                // Get values from device
                device.LoadDeviceValues(false);

                // LoadDeviceValues is called before the view model is requested, so
                // InitializeViewModel reads the device properties after that call.
                var viewModel = plugin.GetViewModel(version);
                viewModel.UnsubscribeEvents();
                plugin.InitializeViewModel(device.DeviceProperties, viewModel);

                // Any view-model type other than MinDimLevel1To10VViewModel gives a failure
                // result.
                if (viewModel is MinDimLevel1To10VViewModel minDimLevel1To10VViewModelData)
                {
                    if (enable != null)
                    {
                        minDimLevel1To10VViewModelData.FeatureEnabled = (bool)enable;
                    }

                    if (percentage != null)
                    {
                        // The percentage overrides LightLevel only when given.
                        minDimLevel1To10VViewModelData.LightLevel.Value = (int)percentage;
                    }

                    // An empty string leaves the curve read from the device; any other string must
                    // match one of the available curves.
                    if (curve != string.Empty)
                    {
                        // AvailableCurves is searched by value, and the key of the first entry
                        // with that value becomes CurveSelection. For example, if the entry with
                        // key 2 has the value passed in, CurveSelection is set to 2.
                        if (minDimLevel1To10VViewModelData.AvailableCurves.ContainsValue(curve))
                        {
                            minDimLevel1To10VViewModelData.CurveSelection.Value = minDimLevel1To10VViewModelData.AvailableCurves.FirstOrDefault(x => x.Value == curve).Key;
                        }
                        else
                        {
                            // An unknown curve name fails the call even though enable and
                            // percentage were already applied, and the result carries only the
                            // message.
                            return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, LanguageResources.ViewableConfigConverter_GetZerToTenVViewModel_ErrorNotFoundMinDimLevelOneToTenVoltPlugin);
                        }
                    }
                }
                else
                {
                    return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, LanguageResources.ViewableConfigConverter_GetZeroToTenVViewModel_CouldNotFoundFeaturePlugin);
                }

                // Success is returned once the type check and, when a curve was given, the curve
                // lookup have passed.
                return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, true, viewModel);
            }

            // Same failure shape as a null device in the other null-checking builders.
            return new ViewableConfigConverterResult(LanguageResources.ViewableConfigConverter_GetDynadimmerViewModel_DtDeviceIsNull, false, LanguageResources.ViewableConfigConverter_GetZeroToTenVViewModel_UnableToConfigure);
        }

        /// <summary>
        /// Gets the dimming interface view model.
        /// </summary>
        /// <param name="device">The you <see cref="IDevice"/> you want to use.</param>
        /// <param name="selectedInterface">The desired dimming interface.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetDimmingInterfaceViewModel(IDevice device, string selectedInterface)
        {
            if (device != null)
            {
                // When the device has the ControlsInterfaceSelection feature and its display name
                // equals the localized ballast model name, the device's own feature version is
                // used. In every other case a fixed ConstantProvider version is used.
                int version = device.Features.Any(x => x.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)
                              && device.DisplayName.Equals(LanguageResources.ViewableConfigConverter_GetDimmingInterfaceViewModel_BallastModelName))
                                  ? device.Features.First(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)).FeatureVersion
                                  : ConstantProvider.awe(79);

                // A missing plugin returns a failure before the device values are loaded.
                var plugin = PluginLoader.FindPlugin(FeatureSet.ControlsInterfaceSelection.FeatureId);
                if (plugin == null)
                {
                    return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDimmingInterfaceViewModel_NotFound);
                }

                // Get values from device
                device.LoadDeviceValues(false);

                // The view model is built after LoadDeviceValues, with events detached before
                // initialization.
                var viewModel = plugin.GetViewModel(version);
                viewModel.UnsubscribeEvents();
                plugin.InitializeViewModel(device.DeviceProperties, viewModel);

                if (viewModel is ControlsInterfaceSelectionViewModel controlsInterfaceSelectionViewModelData)
                {
                    // Interfaces are matched by Name with string.Equals, which is ordinal and case
                    // sensitive, and the first matching entry is taken.
                    var entry = controlsInterfaceSelectionViewModelData.AvailableInterfaces.Parameters.FirstOrDefault(f => f.Name.Equals(selectedInterface));
                    // When no entry matches, the selection read from the device is kept and the
                    // call still reports success.
                    if (entry != null)
                    {
                        // SetSelectedInterface takes a position in AvailableInterfaces.Parameters,
                        // so the matched entry is converted back to its index.
                        controlsInterfaceSelectionViewModelData.SetSelectedInterface(controlsInterfaceSelectionViewModelData.AvailableInterfaces.Parameters.IndexOf(entry));
                    }

                    return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, true, viewModel);
                }
                else
                {
                    return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDimmingInterfaceViewModel_ControlsInterfaceViewModelError);
                }
            }

            // A null device gives the same message-based failure as GetZeroToTenVViewModel.
            return new ViewableConfigConverterResult(LanguageResources.ViewableConfigConverter_GetDynadimmerViewModel_DtDeviceIsNull, false, LanguageResources.ViewableConfigConverter_GetZeroToTenVViewModel_UnableToConfigure);
        }

        /// <summary>
        /// Gets the mtp indoor view model.
        /// </summary>
        /// <param name="device">The mtp indoor converter.</param>
        /// <param name="enable">If this is enabled.</param>
        /// <param name="zentevikLedLightEngines">If the light engines are enabled</param>
        /// <param name="ntc">The ntc.</param>
        /// <param name="beta">The beta.</param>
        /// <param name="resistance">The resistance.</param>
        /// <param name="startDim">The start dim.</param>
        /// <param name="stopDim">The stop dim.</param>
        /// <param name="dimLevel">The dim level.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetMtpIndoorViewModel(
            IDevice device,
            bool? enable,
            bool? zentevikLedLightEngines,
            string ntc,
            int? beta,
            int? resistance,
            int? startDim,
            int? stopDim,
            int? dimLevel)
        {
            // A null device returns before any plugin lookup.
            if (device == null)
            {
                return new ViewableConfigConverterResult(LanguageResources.ViewableConfigConverter_GetDynadimmerViewModel_DtDeviceIsNull, false, LanguageResources.ViewableConfigConverter_GetZeroToTenVViewModel_UnableToConfigure);
            }

            // Version precedence: a default constant, replaced when enable or any dimming value is
            // given, and replaced again when the light-engine flag is given. For example, passing
            // enable and the light-engine flag together selects the same constant as the default.
            int version = ConstantProvider.awe(24);

            if (enable != null || startDim != null || stopDim != null || dimLevel != null)
            {
                version = ConstantProvider.awe(79);
            }

            if (zentevikLedLightEngines != null)
            {
                version = ConstantProvider.awe(24);
            }

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.MtpIndoor.FeatureId);
            // A missing MTP indoor plugin returns a failure result.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.MtpIndoor.FeatureId, false, LanguageResources.ViewableConfigConverter_GetMtpIndoor_NotFound);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives the cannot-interpret failure.
            if (viewModel is MTPIndoorViewModelData mtpIndoorViewModel)
            {
                if (enable != null)
                {
                    // Enable and the light-engine flag override their values only when non-null.
                    mtpIndoorViewModel.FeatureEnabled = (bool)enable;
                }

                if (zentevikLedLightEngines != null)
                {
                    mtpIndoorViewModel.LightEnginesEnabled.Value = (bool)zentevikLedLightEngines;
                }

                // Beta and resistance are plain value overrides; null keeps what was read from the
                // device.
                if (beta != null)
                {
                    mtpIndoorViewModel.BetaValue.Value = (int)beta;
                }

                if (resistance != null)
                {
                    mtpIndoorViewModel.ResistanceValue.Value = (int)resistance;
                }

                // The start-dim, stop-dim and dim-level values belong to the model's Schedule
                // object rather than to the model itself.
                if (stopDim != null)
                {
                    mtpIndoorViewModel.Schedule.RStopDim.Value = (int)stopDim;
                }

                if (startDim != null)
                {
                    mtpIndoorViewModel.Schedule.RStartDim.Value = (int)startDim;
                }

                if (dimLevel != null)
                {
                    mtpIndoorViewModel.Schedule.DimLevel.Value = (int)dimLevel;
                }

                // An empty string skips NTC selection and keeps the device setting.
                if (ntc != string.Empty)
                {
                    // The NTC text is tested against localized markers in a fixed order, and the
                    // first marker contained in it wins. The chosen option is written to the Name
                    // of the first entry in AvailableResistances.
                    if (ntc.Contains(LanguageResources.ViewableConfigConverter_Ntc_01_Beta))
                    {
                        mtpIndoorViewModel.AvailableResistances[0].Name = MTPIndoorViewModelData.NtcOptions.Beta;
                    }
                    else if (ntc.Contains(LanguageResources.ViewableConfigConverter_Ntc_51_Beta))
                    {
                        mtpIndoorViewModel.AvailableResistances[0].Name = MTPIndoorViewModelData.NtcOptions.Multi;
                    }
                    else if (ntc.Contains(LanguageResources.ViewableConfigConverter_Ntc_68_Beta))
                    {
                        mtpIndoorViewModel.AvailableResistances[0].Name = MTPIndoorViewModelData.NtcOptions.St68;
                    }
                    else if (ntc.Contains(LanguageResources.ViewableConfigConverter_Ntc_20_32_52_Beta))
                    {
                        mtpIndoorViewModel.AvailableResistances[0].Name = MTPIndoorViewModelData.NtcOptions.Vintronics;
                    }
                    else if (ntc.Contains(LanguageResources.ViewableConfigConverter_Ntc_32_60_68_Beta))
                    {
                        mtpIndoorViewModel.AvailableResistances[0].Name = MTPIndoorViewModelData.NtcOptions.Semitron;
                    }
                    else
                    {
                        // Text matching none of the markers fails the call, although the earlier
                        // overrides have already been applied to the view model.
                        return new ViewableConfigConverterResult(FeatureSet.MtpIndoor.FeatureId, false, LanguageResources.ViewableConfigConverter_GetMtpIndoorViewModel_CannotInterpret);
                    }
                }
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.MtpIndoor.FeatureId, false, LanguageResources.ViewableConfigConverter_GetMtpIndoorViewModel_CannotInterpret);
            }

            // Success is reached only when the type check passed and the NTC text was empty or
            // recognized.
            return new ViewableConfigConverterResult(FeatureSet.MtpIndoor.FeatureId, true, viewModel);
        }

        /// <summary>
        /// Gets the alo view model.
        /// </summary>
        /// <param name="device">The device that is used as the Analog and Logic (ALO) converter.</param>
        /// <param name="enable">If it is enabled.</param>
        /// <param name="aloPercentage">The Analog and Logic (ALO) value in Percentage.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetAloViewModel(IDevice device, bool? enable, int? aloPercentage)
        {
            // The version is a fixed ConstantProvider value for this feature.
            int version = ConstantProvider.awe(3);

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.Alo.FeatureId);
            // Failure messages in this builder are looked up by numeric resource id.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Alo.FeatureId, false, ResourceStrings.LookupString(38117));
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is AloViewModelData aloViewModel)
            {
                if (enable != null)
                {
                    // Null keeps the enabled state read from the device.
                    aloViewModel.FeatureEnabled = enable.Value;
                }

                if (aloPercentage != null)
                {
                    // The percentage replaces AloValue only when given.
                    aloViewModel.AloValue.Value = aloPercentage.Value;
                }

                return new ViewableConfigConverterResult(FeatureSet.Alo.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Alo.FeatureId, false, ResourceStrings.LookupString(38152));
            }
        }

        /// <summary>
        /// Gets the alo min view model.
        /// </summary>
        /// <param name="device">The device that is used as the Analog and Logic (ALO) converter.</param>
        /// <param name="aloMinPercentage">The Analog and Logic (ALO) value in Percentage.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetAloMinViewModel(IDevice device, int? aloMinPercentage)
        {
            // The version is a fixed ConstantProvider value; this builder has no enable argument,
            // so FeatureEnabled always stays as read from the device.
            int version = ConstantProvider.awe(4);

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.AloMin.FeatureId);
            // A missing ALO-min plugin returns a failure whose message is looked up by resource
            // id.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.AloMin.FeatureId, false, ResourceStrings.LookupString(38188));
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is AloMinViewModelData aloMinViewModel)
            {
                if (aloMinPercentage != null)
                {
                    // The percentage replaces AloMinValue only when given.
                    aloMinViewModel.AloMinValue.Value = aloMinPercentage.Value;
                }

                return new ViewableConfigConverterResult(FeatureSet.AloMin.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.AloMin.FeatureId, false, ResourceStrings.LookupString(38195));
            }
        }

        /// <summary>
        /// Gets the eol view model.
        /// </summary>
        /// <param name="device">The IDevice.</param>
        /// <param name="enable">Is the End Of Life feature enabled? Used by migration.</param>
        /// <param name="activationTime">ActivationTime is activation Time.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetEolViewModel(IDevice device, bool? enable, int? activationTime)
        {
            // The version depends only on whether enable is supplied: one constant when it is,
            // another when it is null.
            int version = enable != null ? ConstantProvider.awe(3) : ConstantProvider.awe(4);

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.Eol.FeatureId);
            // A missing end-of-life plugin returns a failure result.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundEndOfLifePlugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is EOLViewModelData endOfLifeViewModelData)
            {
                if (enable != null)
                {
                    endOfLifeViewModelData.FeatureEnabled = (bool)enable;
                }

                if (activationTime != null)
                {
                    // The activation time is stored in EOLValue and replaces the device value only
                    // when given.
                    endOfLifeViewModelData.EOLValue.Value = (int)activationTime;
                }

                return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, false, LanguageResources.ViewableConfigConverter_GetEolViewModel_CorruptEndOfLifeViewModel);
            }
        }

        /// <summary>
        /// Gets the emergency view model.
        /// </summary>
        /// <param name="device">The IDevice.</param>
        /// <param name="enable">Is the Emergency feature enabled? Used by migration.</param>
        /// <param name="allowDimming">if set to <c>true</c> [allow dimming].</param>
        /// <param name="emergencyLevelPercentage">The emergency level in percentage.</param>
        /// <param name="emergencyLevelDirectArcPowerControl">The emergency level value in Dali DAPC.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetDcEmergencyViewModel(IDevice device, bool? enable, bool? allowDimming, int? emergencyLevelPercentage, int? emergencyLevelDirectArcPowerControl)
        {
            // The version is a fixed ConstantProvider value for this feature.
            int version = ConstantProvider.awe(3);

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.Emergency.FeatureId);
            // A missing emergency plugin returns a failure result.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundDcEmergencyPLugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is EmergencyViewModelData emergencyViewModelData)
            {
                if (enable != null)
                {
                    emergencyViewModelData.FeatureEnabled = (bool)enable;
                }

                if (allowDimming != null)
                {
                    // allowDimming is written to HasDimmingOption, which is a plain property
                    // rather than a parameter Value.
                    emergencyViewModelData.HasDimmingOption = (bool)allowDimming;
                }

                // The percentage takes precedence over the DAPC value, and LevelInArcPower records
                // which unit EmergencyLevel holds. For example, (percentage 50, DAPC 200) stores
                // 50 with the flag false, and (null, 200) stores 200 with the flag true. With both
                // null, the level and the flag keep their device values.
                if (emergencyLevelPercentage != null)
                {
                    emergencyViewModelData.LevelInArcPower = false;
                    emergencyViewModelData.EmergencyLevel.Value = (int)emergencyLevelPercentage;
                }
                else if (emergencyLevelDirectArcPowerControl != null)
                {
                    emergencyViewModelData.LevelInArcPower = true;
                    emergencyViewModelData.EmergencyLevel.Value = (int)emergencyLevelDirectArcPowerControl;
                }

                return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, false, LanguageResources.ViewableConfigConverter_GetDcEmergencyViewModel_DcEmergencyViewModelError);
            }
        }

        /// <summary>
        /// Builds the working-hours view model and, when lightOnTime is given, replaces its
        /// working-hours value; other fields stay as read from the device.
        /// </summary>
        public static ViewableConfigConverterResult GetLightSourceAgeViewModel(IDevice device, int? lightOnTime)
        {
            int version = ConstantProvider.awe(3);

            // The working-hours plugin is looked up by its feature id, and a missing plugin
            // returns a failure.
            var plugin = PluginLoader.FindPlugin(FeatureSet.WorkingHours.FeatureId);
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundLightSourceAgePlugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is WorkingHoursViewModelData newModel)
            {
                if (lightOnTime != null)
                {
                    newModel.WorkingHours.Value = (int)lightOnTime;
                }

                return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, false, LanguageResources.ViewableConfigConverter_GetLightSourceAgeViewModel_CorruptWorkingHoursViewModel);
            }
        }

        /// <summary>
        /// Builds the start-up fade time view model and, when fadeUpTime is given, replaces its
        /// AstValue; other fields stay as read from the device.
        /// </summary>
        public static ViewableConfigConverterResult GetAdjustableStartupTimeViewModel(IDevice device, int? fadeUpTime)
        {
            int version = ConstantProvider.awe(3);

            // A missing start-up fade time plugin returns a failure result.
            var plugin = PluginLoader.FindPlugin(FeatureSet.StartUpFadeTime.FeatureId);
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundStartupPlugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is AdjustableStartupTimeViewModelData newModel)
            {
                if (fadeUpTime != null)
                {
                    newModel.AstValue.Value = (int)fadeUpTime;
                }

                return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, false, LanguageResources.ViewableConfigConverter_GetAdjustableStartupTimeViewModel);
            }
        }

        /// <summary>
        /// Gets the corridor mode view model.
        /// </summary>
        /// <param name="device">The IDevice.</param>
        /// <param name="enable">If the corridor mode is enabled.</param>
        /// <param name="normalLevelDirectArcPowerControl">The normal level in DAPC.</param>
        /// <param name="backgroundLevelDirectArcPowerControl">The background level in DAPC.</param>
        /// <param name="delayTime">The delay time.</param>
        /// <param name="fadeTime">The fade time.</param>
        /// <param name="prolongTime">The prolong time.</param>
        /// <param name="prolongTimeInfinite">If the prolong time is infinite.</param>
        /// <param name="activationTime">The activation time.</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetCorridorModeViewModel(
            IDevice device,
            bool? enable,
            int? normalLevelDirectArcPowerControl,
            int? backgroundLevelDirectArcPowerControl,
            int? delayTime,
            int? fadeTime,
            int? prolongTime,
            bool? prolongTimeInfinite,
            int? activationTime)
        {
            // Version precedence: a default constant, replaced when delayTime is given, and
            // replaced again when enable is given. Passing both delayTime and enable therefore
            // selects the enable version.
            int version = ConstantProvider.awe(3);

            if (delayTime != null)
            {
                version = ConstantProvider.awe(79);
            }

            if (enable != null)
            {
                version = ConstantProvider.awe(24);
            }

            // A missing corridor mode plugin returns a failure result.
            var plugin = PluginLoader.FindPlugin(FeatureSet.CorridorMode.FeatureId);
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundCorridorModePlugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is CorridorViewModelData corridorModeViewModelData)
            {
                if (enable != null)
                {
                    corridorModeViewModelData.FeatureEnabled = (bool)enable;
                }

                if (normalLevelDirectArcPowerControl != null)
                {
                    // The normal and background levels are DAPC values and are stored as given.
                    corridorModeViewModelData.NormalLevel.Value = (int)normalLevelDirectArcPowerControl;
                }

                if (backgroundLevelDirectArcPowerControl != null)
                {
                    corridorModeViewModelData.BackGroundLevel.Value = (int)backgroundLevelDirectArcPowerControl;
                }

                // delayTime is written to FadeDelayTime, not to FadeTime.
                if (delayTime != null)
                {
                    corridorModeViewModelData.FadeDelayTime.Value = (int)delayTime;
                }

                if (fadeTime != null)
                {
                    corridorModeViewModelData.FadeTime.Value = (int)fadeTime;
                }

                if (prolongTime != null)
                {
                    corridorModeViewModelData.ProlongTime.Value = (int)prolongTime;
                }

                // The infinite flag is independent of ProlongTime, so both can be set in one call.
                if (prolongTimeInfinite != null)
                {
                    corridorModeViewModelData.ProlongTimeInfinite = (bool)prolongTimeInfinite;
                }

                if (activationTime != null)
                {
                    corridorModeViewModelData.ActivationTime.Value = (int)activationTime;
                }

                return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, false, LanguageResources.ViewableConfigConverter_GetCorridorModeViewModel);
            }
        }

        /// <summary>
        /// Gets the touch and dim view model.
        /// </summary>
        /// <param name="device">The <see cref="IDevice"/> you want to use.</param>
        /// <param name="enable">Whether or not this plugin is enabled.</param>
        /// <param name="useLastKnownLevel">Should the device use the last dim level?.</param>
        /// <param name="powerOnLevel">The brown out level.</param>
        /// <param name="ignoreToggleLimits">Should the toggle limits be ignored?</param>
        /// <returns>The converted properties, or an exception message, if one occurred.</returns>
        public static ViewableConfigConverterResult GetTouchAndDimViewModel(IDevice device, bool? enable, bool? useLastKnownLevel, int? powerOnLevel, bool? ignoreToggleLimits)
        {
            // Version precedence: a default constant, replaced when ignoreToggleLimits is given,
            // and replaced again when enable is given.
            int version = ConstantProvider.awe(4);

            if (ignoreToggleLimits != null)
            {
                version = ConstantProvider.awe(3);
            }

            if (enable != null)
            {
                version = ConstantProvider.awe(79);
            }

            // With a device, the chosen version is checked against the device's own TouchAndDim
            // feature. With a null device the check is skipped, and InitializeViewModel below
            // receives null properties.
            if (device != null)
            {
                IFeatureSettings touchAndDimFeature = device.Features.Find(x => x.FeatureId == FeatureSet.TouchAndDim.FeatureId);
                if (touchAndDimFeature == null)
                {
                    // A device that does not list the TouchAndDim feature at all is reported as
                    // unknown.
                    return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, LanguageResources.ViewableConfigConverter_UnknownTouchNdDim);
                }

                int deviceVersion = touchAndDimFeature.FeatureVersion;

                // A device whose feature version is lower than the version required by the
                // arguments given fails with the same unknown message.
                if (version > deviceVersion)
                {
                    return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, LanguageResources.ViewableConfigConverter_UnknownTouchNdDim);
                }
            }

            // Setup Feature
            var plugin = PluginLoader.FindPlugin(FeatureSet.TouchAndDim.FeatureId);
            // A missing TouchAndDim plugin returns a failure result.
            if (plugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, LanguageResources.ViewableConfigConverter_NotFoundTouchAndDimPlugin);
            }

            var viewModel = plugin.GetViewModel(version);

            viewModel.UnsubscribeEvents();

            // Get values from device
            plugin.InitializeViewModel(device?.DeviceProperties, viewModel);

            // Any other view-model type gives a failure result.
            if (viewModel is TouchAndDimViewModelData touchAndDimViewModelData)
            {
                if (enable != null)
                {
                    touchAndDimViewModelData.FeatureEnabled = (bool)enable;
                }

                if (useLastKnownLevel != null)
                {
                    touchAndDimViewModelData.UseLastKnownLevel.Value = (bool)useLastKnownLevel;
                }

                if (powerOnLevel != null)
                {
                    // powerOnLevel is written to BrownOutLevel.
                    touchAndDimViewModelData.BrownOutLevel.Value = (int)powerOnLevel;
                }

                // HasIgnoreToggleLimits is recomputed on every successful call from the chosen
                // version, whether or not ignoreToggleLimits was given. When only
                // ignoreToggleLimits is given, the version equals the compared constant, so the
                // flag becomes true.
                touchAndDimViewModelData.HasIgnoreToggleLimits = version >= ConstantProvider.awe(3);

                if (ignoreToggleLimits != null)
                {
                    touchAndDimViewModelData.IgnoreToggleLimits.Value = (bool)ignoreToggleLimits;
                }

                return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, true, viewModel);
            }
            else
            {
                return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, LanguageResources.ViewableConfigConverter_GetTouchAndDimViewModel);
            }
        }

        /// <summary>
        /// Helper method to get the dim time difference for an occupancy sensor or converter.
        /// </summary>
        /// <param name="bsd">The BSD.</param>
        /// <param name="device">The device.</param>
        /// <returns>DimTimeDifference in minutes, or null, if the values are not provided.</returns>
        public static int? GetDimTimeDifference(Occupancy bsd, IDevice device)
        {
            // Only a device that lists the Dynadim feature gets a value; for any other device the
            // result is null.
            IFeatureSettings sunSettingsFeature = device.Features.Find(x => x.FeatureId == FeatureSet.Dynadim.FeatureId);
            if (sunSettingsFeature == null)
            {
                return null;
            }

            // Both coordinates come from the occupancy data's sun settings; a null degree, minute
            // or second part makes the final result null.
            PolarCoordinate latitudeCoordindate = CreatePolarCoordinate(bsd.SunSettingStruct.LatitudeDegrees, bsd.SunSettingStruct.LatitudeMinutes, bsd.SunSettingStruct.LatitudeSeconds);
            PolarCoordinate longitudeCoordindate = CreatePolarCoordinate(bsd.SunSettingStruct.LongitudeDeg, bsd.SunSettingStruct.LongitudeMin, bsd.SunSettingStruct.LongitudeS);

            // The hemisphere flags come from the signs of the decimal coordinates: north when
            // latitude is at least zero, south when it is negative, east when longitude is
            // negative and west when it is positive. Daylight saving is true whenever
            // DiffBetweenUTC has a value.
            int? timeDifference = GetMidnightShift(
                latitudeCoordindate,
                longitudeCoordindate,
                bsd.SunSettingStruct.TimeZone,
                bsd.SunSettingStruct.DiffBetweenUTC.HasValue,
                bsd.SunSettingStruct.Latitude.ToSingleDecimal() >= 0,
                bsd.SunSettingStruct.Latitude.ToSingleDecimal() < 0,
                bsd.SunSettingStruct.Longitude.ToSingleDecimal() < 0,
                bsd.SunSettingStruct.Longitude.ToSingleDecimal() > 0);

            return timeDifference;
        }

        /// <summary>
        /// Returns the offset in minutes between the midpoint found by
        /// Calculation.CalculateMidpoint and a fixed reference midnight, or null when any input is
        /// missing or out of range or when the calculation reports failure.
        /// </summary>
        private static int? GetMidnightShift(
            PolarCoordinate latitudeCoordindate,
            PolarCoordinate longitudeCoordindate,
            int? timeZone,
            bool? daylightSaving,
            bool? northSelected,
            bool? southSelected,
            bool? eastSelected,
            bool? westSelected)
        {
            // Every input is required; a single null gives null without validation or calculation.
            if (latitudeCoordindate == null || longitudeCoordindate == null || timeZone == null || daylightSaving == null || northSelected == null || southSelected == null || eastSelected == null || westSelected == null)
            {
                return null;
            }

            // Latitude is checked and given its sign before longitude, and each check returns null
            // on failure.
            if (!IsValidLatitude(out decimal locationLatitude, latitudeCoordindate, (bool)northSelected, (bool)southSelected))
            {
                return null;
            }

            if (!IsValidLongitude(out decimal locationLongitude, longitudeCoordindate, (bool)eastSelected, (bool)westSelected))
            {
                return null;
            }

            // The time zone must fall inside the range accepted by IsValidTimezone.
            if (!IsValidTimezone((int)timeZone))
            {
                return null;
            }

            int? timeDifference = null;

            // The reference midnight is built from fixed ConstantProvider year, month and day
            // values; the returned offset is measured from it.
            DateTime midnightShift = new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), 0, 0, 0);

            DateTime outPoint = default(DateTime);
            // CalculateMidpoint reports success with its return value and writes the midpoint into
            // outPoint by reference; on failure timeDifference stays null.
            if (Calculation.CalculateMidpoint(locationLatitude, locationLongitude, (decimal)timeZone, ref outPoint, (bool)daylightSaving))
            {
                // The difference is converted to whole minutes, and the cast drops any fraction
                // toward zero. For example, a midpoint 75.9 minutes after the reference gives 75,
                // and one 20 minutes before it gives -20.
                timeDifference = (int)(outPoint - midnightShift).TotalMinutes;
            }

            return timeDifference;
        }

        /// <summary>
        /// Converts the coordinate to a decimal, checks its range, rejects contradictory hemisphere
        /// flags, and makes the value negative for the west hemisphere.
        /// </summary>
        private static bool IsValidLongitude(out decimal locationLongitude, PolarCoordinate longitudeCoordinate, bool east, bool west)
        {
            locationLongitude = longitudeCoordinate.ToSingleDecimal();
            // The unsigned value must be at least zero and no larger than the ConstantProvider
            // limit; the sign comes only from the flags.
            if (locationLongitude > ConstantProvider.awe(102) || locationLongitude < 0)
            {
                return false;
            }

            // East and west both set is contradictory and rejected. Neither set is accepted, and
            // the value stays positive.
            if (east && west)
            {
                return false;
            }

            // For example, a converted value of 4.5 with west set becomes -4.5.
            if (west)
            {
                locationLongitude = -locationLongitude;
            }

            return true;
        }

        /// <summary>
        /// Same shape as IsValidLongitude, with its own upper limit, north/south flags, and a
        /// negative value for the south hemisphere.
        /// </summary>
        private static bool IsValidLatitude(out decimal locationLatitude, PolarCoordinate latitudeCoordinate, bool north, bool south)
        {
            locationLatitude = latitudeCoordinate.ToSingleDecimal();
            // The unsigned value must lie between zero and the ConstantProvider limit.
            if (locationLatitude > ConstantProvider.awe(44) || locationLatitude < 0)
            {
                return false;
            }

            // North and south both set is rejected; neither set leaves the value positive.
            if (north && south)
            {
                return false;
            }

            // For example, a converted value of 12.5 with south set becomes -12.5.
            if (south)
            {
                locationLatitude = -locationLatitude;
            }

            return true;
        }

        /// <summary>
        /// All three parts must be present; otherwise null is returned, and the callers treat that
        /// as missing location data.
        /// </summary>
        private static PolarCoordinate CreatePolarCoordinate(int? degree, int? minute, int? second)
        {
            if (degree != null && minute != null && second != null)
            {
                return new PolarCoordinate(Convert.ToDecimal(degree), Convert.ToDecimal(minute), Convert.ToDecimal(second));
            }

            return null;
        }

        /// <summary>
        /// Both bounds are inclusive ConstantProvider values.
        /// </summary>
        private static bool IsValidTimezone(int timeZone)
        {
            return timeZone <= ConstantProvider.awe(69) && timeZone >= ConstantProvider.awe(103);
        }

        /// <summary>
        /// Parses a scene time string and maps it onto fixed reference dates. Times in the evening
        /// window land on the later reference day, times in the early window on the earlier one,
        /// and hours between the windows are moved to the nearer edge.
        /// </summary>
        private static DateTime? GetTimeAsDateTime(DynadimmerViewModelData concreteModel, string time)
        {
            // The string is completed with a constant suffix before parsing with
            // DateTime.TryParse, which uses the current culture; a string that still does not
            // parse gives null.
            if (DateTime.TryParse(time + global::FeatureDynadimmer.Constants.DateTimeParseStringAppend, out DateTime parsedDateTime))
            {
                // Time-based models take the parsed value unchanged, with no mapping onto the
                // reference dates.
                if (concreteModel.TimeBased.Value)
                {
                    return parsedDateTime;
                }

                // The first window runs from midnight up to, but not including, the end edge
                // (EndHour minus a constant). The second starts at StartHour.
                if (parsedDateTime.Hour < concreteModel.EndHour - ConstantProvider.awe(15)
                    || parsedDateTime.Hour >= concreteModel.StartHour)
                {
                    // Early-window hours, and a parse equal to one specific reference timestamp,
                    // stay on the earlier reference day; seconds are dropped and the hour and
                    // minute kept.
                    if ((parsedDateTime.Hour >= 0 && parsedDateTime.Hour < concreteModel.EndHour - ConstantProvider.awe(15))
                    || parsedDateTime == new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), ConstantProvider.awe(87), 0, 0))
                    {
                        return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), parsedDateTime.Hour, parsedDateTime.Minute, 00);
                    }
                    else
                    {
                        // Hours from StartHour on go to the later reference day, so an evening
                        // scene sorts after the early-morning ones.
                        return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(4), parsedDateTime.Hour, parsedDateTime.Minute, 00);
                    }
                }

                // Hours between the two windows are moved to whichever edge is closer. For
                // example, with StartHour 18 and an end edge of 6, hour 14 is 4 from 18 but 8 from
                // 6, so it becomes 18:00 on the later day. Hour 9 is 9 from 18 but 3 from 6, so it
                // becomes 6:00 on the earlier day.
                int hourS = parsedDateTime.Hour;
                if (concreteModel.StartHour - hourS < hourS - (concreteModel.EndHour - ConstantProvider.awe(15)))
                {
                    hourS = concreteModel.StartHour;
                    return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(4), hourS, 00, 00);
                }
                else
                {
                    // A tie goes to the end edge; with the example values, hour 12 is 6 from
                    // either edge and becomes 6:00.
                    hourS = concreteModel.EndHour - ConstantProvider.awe(15);
                }

                return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), hourS, 00, 00);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same mapping as the single-channel overload, reading TimeBased, StartHour and EndHour
        /// from the dual-channel model.
        /// </summary>
        private static DateTime? GetTimeAsDateTime(DynadimmerDualChannelViewModelData concreteModel, string time)
        {
            if (DateTime.TryParse(time + global::FeatureDynadimmer.Constants.DateTimeParseStringAppend, out DateTime parsedDateTime))
            {
                if (concreteModel.TimeBased.Value)
                {
                    return parsedDateTime;
                }

                // The windows, the same-day exception and the nearest-edge rule match the
                // single-channel overload step for step.
                if (parsedDateTime.Hour < concreteModel.EndHour - ConstantProvider.awe(15)
                    || parsedDateTime.Hour >= concreteModel.StartHour)
                {
                    if ((parsedDateTime.Hour >= 0 && parsedDateTime.Hour < concreteModel.EndHour - ConstantProvider.awe(15))
                    || parsedDateTime == new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), ConstantProvider.awe(87), 0, 0))
                    {
                        return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), parsedDateTime.Hour, parsedDateTime.Minute, 00);
                    }
                    else
                    {
                        return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(4), parsedDateTime.Hour, parsedDateTime.Minute, 00);
                    }
                }

                // Hours between the windows move to the nearer edge, with ties going to the end
                // edge.
                int hourS = parsedDateTime.Hour;
                if (concreteModel.StartHour - hourS < hourS - (concreteModel.EndHour - ConstantProvider.awe(15)))
                {
                    hourS = concreteModel.StartHour;
                    return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(4), hourS, 00, 00);
                }
                else
                {
                    hourS = concreteModel.EndHour - ConstantProvider.awe(15);
                }

                return new DateTime(ConstantProvider.awe(101), ConstantProvider.awe(4), ConstantProvider.awe(3), hourS, 00, 00);
            }
            else
            {
                return null;
            }
        }
    }
}
