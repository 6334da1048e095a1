/*
 * Copies settings from one feature view model into another. The settings are a pair of
 * partial-write flags plus four groups of Is* flags, suffixed _MC_1 to _MC_4. The constructor
 * attaches events through SubscribeEvents, so every instance starts subscribed. Copy detaches
 * them, overwrites the flags from a source of the shared data type, lets the base class copy its
 * own state, then re-attaches the events and raises one InvokeViewModelChanged call. The fourth
 * group is copied only when the source reports FeatureVersion 3. Code that calls Copy therefore
 * gets one change notification after all fields are in place, not one for each assignment.
 */
namespace FeatureDali102MC
{
    /// <summary>
    /// Sealed view model that adds event wiring and copy logic on top of Dali102MCViewModelData,
    /// which declares every Is* property assigned below.
    /// </summary>
    public sealed class Dali102MCViewModel : Dali102MCViewModelData
    {
        /// <summary>
        /// Passes the identity values straight to the base constructor; featureIdExtension defaults
        /// to null when the caller omits it.
        /// </summary>
        public Dali102MCViewModel(
            string featureId, 
            string readableName, 
            int featureVersion, 
            int? featureIdExtension = default(int?)) 
                : base(
                    featureId, 
                    readableName, 
                    featureVersion, 
                    featureIdExtension)
        {
            // Subscribing here gives Copy a known starting state: it can unsubscribe on entry and
            // resubscribe on exit, and the instance ends up subscribed again either way.
            this.SubscribeEvents();
        }

        /// <summary>
        /// Replaces this instance's flags with those of model, which must be a
        /// Dali102MCViewModelData or the cast below throws InvalidCastException.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are detached before any property is written, so whatever SubscribeEvents
            // attaches is not attached while the roughly ninety assignments below change the state
            // one value at a time.
            UnsubscribeEvents();

            // Casting to the data base type rather than to Dali102MCViewModel means any subclass
            // of the data type is accepted as a source.
            Dali102MCViewModelData sourceViewModel = (Dali102MCViewModelData)model;

            // The two partial-write flags are copied first, separately from the per-group flags.
            this.IsPartialWrite = sourceViewModel.IsPartialWrite;
            this.IsReadingDuringPartialWrite = sourceViewModel.IsReadingDuringPartialWrite;

            // Group _MC_1 copies 27 flags: power-on, system-failure, min and max level, fade rate,
            // fade time, extended fade time base and multiplier, short address, operating mode,
            // gear groups, and Scene0 through Scene15.
            this.IsPowerOnLevel_MC_1 = sourceViewModel.IsPowerOnLevel_MC_1;
            this.IsSystemFailureLevel_MC_1 = sourceViewModel.IsSystemFailureLevel_MC_1;

            this.IsMinLevel_MC_1 = sourceViewModel.IsMinLevel_MC_1;
            this.IsMaxLevel_MC_1 = sourceViewModel.IsMaxLevel_MC_1;
            this.IsFadeRate_MC_1 = sourceViewModel.IsFadeRate_MC_1;
            this.IsFadeTime_MC_1 = sourceViewModel.IsFadeTime_MC_1;
            this.IsExtendedFadeTimeBase_MC_1 = sourceViewModel.IsExtendedFadeTimeBase_MC_1;

            this.IsExtendedFadeTimeMultiplier_MC_1 = sourceViewModel.IsExtendedFadeTimeMultiplier_MC_1;
            this.IsShortAddress_MC_1 = sourceViewModel.IsShortAddress_MC_1;
            this.IsOperatingMode_MC_1 = sourceViewModel.IsOperatingMode_MC_1;
            this.IsGearGroups_MC_1 = sourceViewModel.IsGearGroups_MC_1;
            this.IsScene0_MC_1 = sourceViewModel.IsScene0_MC_1;

            this.IsScene1_MC_1 = sourceViewModel.IsScene1_MC_1;
            this.IsScene2_MC_1 = sourceViewModel.IsScene2_MC_1;
            this.IsScene3_MC_1 = sourceViewModel.IsScene3_MC_1;
            this.IsScene4_MC_1 = sourceViewModel.IsScene4_MC_1;
            this.IsScene5_MC_1 = sourceViewModel.IsScene5_MC_1;

            this.IsScene6_MC_1 = sourceViewModel.IsScene6_MC_1;
            this.IsScene7_MC_1 = sourceViewModel.IsScene7_MC_1;
            this.IsScene8_MC_1 = sourceViewModel.IsScene8_MC_1;
            this.IsScene9_MC_1 = sourceViewModel.IsScene9_MC_1;
            this.IsScene10_MC_1 = sourceViewModel.IsScene10_MC_1;

            this.IsScene11_MC_1 = sourceViewModel.IsScene11_MC_1;
            this.IsScene12_MC_1 = sourceViewModel.IsScene12_MC_1;
            this.IsScene13_MC_1 = sourceViewModel.IsScene13_MC_1;
            this.IsScene14_MC_1 = sourceViewModel.IsScene14_MC_1;
            this.IsScene15_MC_1 = sourceViewModel.IsScene15_MC_1;

            // Group _MC_2 copies the same 27 flags, in the same order as group _MC_1.
            this.IsPowerOnLevel_MC_2 = sourceViewModel.IsPowerOnLevel_MC_2;
            this.IsSystemFailureLevel_MC_2 = sourceViewModel.IsSystemFailureLevel_MC_2;
            this.IsMinLevel_MC_2 = sourceViewModel.IsMinLevel_MC_2;
            this.IsMaxLevel_MC_2 = sourceViewModel.IsMaxLevel_MC_2;
            this.IsFadeRate_MC_2 = sourceViewModel.IsFadeRate_MC_2;

            this.IsFadeTime_MC_2 = sourceViewModel.IsFadeTime_MC_2;
            this.IsExtendedFadeTimeBase_MC_2 = sourceViewModel.IsExtendedFadeTimeBase_MC_2;
            this.IsExtendedFadeTimeMultiplier_MC_2 = sourceViewModel.IsExtendedFadeTimeMultiplier_MC_2;
            this.IsShortAddress_MC_2 = sourceViewModel.IsShortAddress_MC_2;
            this.IsOperatingMode_MC_2 = sourceViewModel.IsOperatingMode_MC_2;

            this.IsGearGroups_MC_2 = sourceViewModel.IsGearGroups_MC_2;
            this.IsScene0_MC_2 = sourceViewModel.IsScene0_MC_2;
            this.IsScene1_MC_2 = sourceViewModel.IsScene1_MC_2;
            this.IsScene2_MC_2 = sourceViewModel.IsScene2_MC_2;
            this.IsScene3_MC_2 = sourceViewModel.IsScene3_MC_2;

            this.IsScene4_MC_2 = sourceViewModel.IsScene4_MC_2;
            this.IsScene5_MC_2 = sourceViewModel.IsScene5_MC_2;
            this.IsScene6_MC_2 = sourceViewModel.IsScene6_MC_2;
            this.IsScene7_MC_2 = sourceViewModel.IsScene7_MC_2;
            this.IsScene8_MC_2 = sourceViewModel.IsScene8_MC_2;

            this.IsScene9_MC_2 = sourceViewModel.IsScene9_MC_2;
            this.IsScene10_MC_2 = sourceViewModel.IsScene10_MC_2;
            this.IsScene11_MC_2 = sourceViewModel.IsScene11_MC_2;
            this.IsScene12_MC_2 = sourceViewModel.IsScene12_MC_2;
            this.IsScene13_MC_2 = sourceViewModel.IsScene13_MC_2;

            this.IsScene14_MC_2 = sourceViewModel.IsScene14_MC_2;
            this.IsScene15_MC_2 = sourceViewModel.IsScene15_MC_2;

            // Group _MC_3 repeats the same 27-flag set; these first three groups are copied for
            // every source regardless of its version.
            this.IsPowerOnLevel_MC_3 = sourceViewModel.IsPowerOnLevel_MC_3;
            this.IsSystemFailureLevel_MC_3 = sourceViewModel.IsSystemFailureLevel_MC_3;
            this.IsMinLevel_MC_3 = sourceViewModel.IsMinLevel_MC_3;

            this.IsMaxLevel_MC_3 = sourceViewModel.IsMaxLevel_MC_3;
            this.IsFadeRate_MC_3 = sourceViewModel.IsFadeRate_MC_3;
            this.IsFadeTime_MC_3 = sourceViewModel.IsFadeTime_MC_3;
            this.IsExtendedFadeTimeBase_MC_3 = sourceViewModel.IsExtendedFadeTimeBase_MC_3;
            this.IsExtendedFadeTimeMultiplier_MC_3 = sourceViewModel.IsExtendedFadeTimeMultiplier_MC_3;

            this.IsShortAddress_MC_3 = sourceViewModel.IsShortAddress_MC_3;
            this.IsOperatingMode_MC_3 = sourceViewModel.IsOperatingMode_MC_3;
            this.IsGearGroups_MC_3 = sourceViewModel.IsGearGroups_MC_3;
            this.IsScene0_MC_3 = sourceViewModel.IsScene0_MC_3;
            this.IsScene1_MC_3 = sourceViewModel.IsScene1_MC_3;

            this.IsScene2_MC_3 = sourceViewModel.IsScene2_MC_3;
            this.IsScene3_MC_3 = sourceViewModel.IsScene3_MC_3;
            this.IsScene4_MC_3 = sourceViewModel.IsScene4_MC_3;
            this.IsScene5_MC_3 = sourceViewModel.IsScene5_MC_3;
            this.IsScene6_MC_3 = sourceViewModel.IsScene6_MC_3;

            this.IsScene7_MC_3 = sourceViewModel.IsScene7_MC_3;
            this.IsScene8_MC_3 = sourceViewModel.IsScene8_MC_3;
            this.IsScene9_MC_3 = sourceViewModel.IsScene9_MC_3;
            this.IsScene10_MC_3 = sourceViewModel.IsScene10_MC_3;
            this.IsScene11_MC_3 = sourceViewModel.IsScene11_MC_3;

            this.IsScene12_MC_3 = sourceViewModel.IsScene12_MC_3;
            this.IsScene13_MC_3 = sourceViewModel.IsScene13_MC_3;
            this.IsScene14_MC_3 = sourceViewModel.IsScene14_MC_3;
            this.IsScene15_MC_3 = sourceViewModel.IsScene15_MC_3;

            // The test reads the source's FeatureVersion, not this instance's. For example, with a
            // source at version 2 the block is skipped, and this instance keeps its earlier _MC_4
            // values. A source at version 4 also skips it, because the check is for exactly 3.
            if (sourceViewModel.FeatureVersion == 3)
            {
                // Group _MC_4 uses the same 27-flag layout as the other groups.
                this.IsPowerOnLevel_MC_4 = sourceViewModel.IsPowerOnLevel_MC_4;
                this.IsSystemFailureLevel_MC_4 = sourceViewModel.IsSystemFailureLevel_MC_4;
                this.IsMinLevel_MC_4 = sourceViewModel.IsMinLevel_MC_4;
                this.IsMaxLevel_MC_4 = sourceViewModel.IsMaxLevel_MC_4;
                this.IsFadeRate_MC_4 = sourceViewModel.IsFadeRate_MC_4;

                this.IsFadeTime_MC_4 = sourceViewModel.IsFadeTime_MC_4;
                this.IsExtendedFadeTimeBase_MC_4 = sourceViewModel.IsExtendedFadeTimeBase_MC_4;
                this.IsExtendedFadeTimeMultiplier_MC_4 = sourceViewModel.IsExtendedFadeTimeMultiplier_MC_4;
                this.IsShortAddress_MC_4 = sourceViewModel.IsShortAddress_MC_4;
                this.IsOperatingMode_MC_4 = sourceViewModel.IsOperatingMode_MC_4;

                this.IsGearGroups_MC_4 = sourceViewModel.IsGearGroups_MC_4;
                this.IsScene0_MC_4 = sourceViewModel.IsScene0_MC_4;
                this.IsScene1_MC_4 = sourceViewModel.IsScene1_MC_4;
                this.IsScene2_MC_4 = sourceViewModel.IsScene2_MC_4;
                this.IsScene3_MC_4 = sourceViewModel.IsScene3_MC_4;

                this.IsScene4_MC_4 = sourceViewModel.IsScene4_MC_4;
                this.IsScene5_MC_4 = sourceViewModel.IsScene5_MC_4;
                this.IsScene6_MC_4 = sourceViewModel.IsScene6_MC_4;
                this.IsScene7_MC_4 = sourceViewModel.IsScene7_MC_4;
                this.IsScene8_MC_4 = sourceViewModel.IsScene8_MC_4;

                this.IsScene9_MC_4 = sourceViewModel.IsScene9_MC_4;
                this.IsScene10_MC_4 = sourceViewModel.IsScene10_MC_4;
                this.IsScene11_MC_4 = sourceViewModel.IsScene11_MC_4;
                this.IsScene12_MC_4 = sourceViewModel.IsScene12_MC_4;
                this.IsScene13_MC_4 = sourceViewModel.IsScene13_MC_4;

                this.IsScene14_MC_4 = sourceViewModel.IsScene14_MC_4;
                this.IsScene15_MC_4 = sourceViewModel.IsScene15_MC_4;
            }

            // The base copy runs after all derived flags are set and while events are still
            // detached, so it also avoids the subscribed handlers.
            base.Copy(sourceViewModel);

            // Re-attaching only after base.Copy returns keeps the handlers off for the whole copy,
            // including the base-class part.
            SubscribeEvents();
            // One notification, with true as its argument, tells observers that the view model has
            // changed as a whole after the copy is complete.
            base.InvokeViewModelChanged(true);
        }
    }
}
