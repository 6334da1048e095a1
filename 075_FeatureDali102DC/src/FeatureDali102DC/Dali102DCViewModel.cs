/*
 * Holds the settings of the Dali102DC feature as a view model. Copy takes every flag from another
 * model of the same data type and lets the base class copy its own state. During the copy the
 * instance's event subscriptions are removed, and they are restored afterwards. When the copy is
 * done, one change notification is raised.
 */
namespace FeatureDali102DC
{
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// View model of the feature.
    /// </summary>
    public sealed class Dali102DCViewModel : Dali102DCViewModelData
    {
        /// <summary>
        /// Passes all arguments to the base class unchanged; featureVersion defaults to 1 and
        /// featureIdExtension to null.
        /// </summary>
        public Dali102DCViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {

            // Copy removes and restores this subscription, so after construction and after each
            // copy the instance is left subscribed.
            this.SubscribeEvents();
        }

        #region Implementation

        #region FeatureViewModel implementation

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Removes the subscriptions first, so that none of the many assignments below reach
            // the handlers while the copy is only half done.
            this.UnsubscribeEvents();

            // The direct cast throws InvalidCastException if model is another FeatureViewModel
            // type. A null model passes the cast but throws NullReferenceException on the first
            // property read.
            Dali102DCViewModelData data = (Dali102DCViewModelData)model;

            // Two general flags come first. Then the same list of flags is copied for the _1 set:
            // levels, fade settings, short address, operating mode, gear groups and scenes 0 to
            // 15.
            this.IsPartialWrite = data.IsPartialWrite;
            this.IsReadingDuringPartialWrite = data.IsReadingDuringPartialWrite;
            this.IsPowerOnLevel_1 = data.IsPowerOnLevel_1;
            this.IsSystemFailureLevel_1 = data.IsSystemFailureLevel_1;
            this.IsMinLevel_1 = data.IsMinLevel_1;
            this.IsMaxLevel_1 = data.IsMaxLevel_1;
            this.IsFadeRate_1 = data.IsFadeRate_1;
            this.IsFadeTime_1 = data.IsFadeTime_1;
            this.IsExtendedFadeTimeBase_1 = data.IsExtendedFadeTimeBase_1;
            this.IsExtendedFadeTimeMultiplier_1 = data.IsExtendedFadeTimeMultiplier_1;
            this.IsShortAddress_1 = data.IsShortAddress_1;
            this.IsOperatingMode_1 = data.IsOperatingMode_1;
            this.IsGearGroups_1 = data.IsGearGroups_1;
            this.IsScene0_1 = data.IsScene0_1;
            this.IsScene1_1 = data.IsScene1_1;
            this.IsScene2_1 = data.IsScene2_1;
            this.IsScene3_1 = data.IsScene3_1;
            this.IsScene4_1 = data.IsScene4_1;
            this.IsScene5_1 = data.IsScene5_1;
            this.IsScene6_1 = data.IsScene6_1;
            this.IsScene7_1 = data.IsScene7_1;
            this.IsScene8_1 = data.IsScene8_1;
            this.IsScene9_1 = data.IsScene9_1;
            this.IsScene10_1 = data.IsScene10_1;
            this.IsScene11_1 = data.IsScene11_1;
            this.IsScene12_1 = data.IsScene12_1;
            this.IsScene13_1 = data.IsScene13_1;
            this.IsScene14_1 = data.IsScene14_1;
            this.IsScene15_1 = data.IsScene15_1;
            // The _2 set repeats the _1 list one for one; a flag added to one set must be added
            // here too.
            this.IsPowerOnLevel_2 = data.IsPowerOnLevel_2;
            this.IsSystemFailureLevel_2 = data.IsSystemFailureLevel_2;
            this.IsMinLevel_2 = data.IsMinLevel_2;
            this.IsMaxLevel_2 = data.IsMaxLevel_2;
            this.IsFadeRate_2 = data.IsFadeRate_2;
            this.IsFadeTime_2 = data.IsFadeTime_2;
            this.IsExtendedFadeTimeBase_2 = data.IsExtendedFadeTimeBase_2;
            this.IsExtendedFadeTimeMultiplier_2 = data.IsExtendedFadeTimeMultiplier_2;
            this.IsShortAddress_2 = data.IsShortAddress_2;
            this.IsOperatingMode_2 = data.IsOperatingMode_2;
            this.IsGearGroups_2 = data.IsGearGroups_2;
            this.IsScene0_2 = data.IsScene0_2;
            this.IsScene1_2 = data.IsScene1_2;
            this.IsScene2_2 = data.IsScene2_2;
            this.IsScene3_2 = data.IsScene3_2;
            this.IsScene4_2 = data.IsScene4_2;
            this.IsScene5_2 = data.IsScene5_2;
            this.IsScene6_2 = data.IsScene6_2;
            this.IsScene7_2 = data.IsScene7_2;
            this.IsScene8_2 = data.IsScene8_2;
            this.IsScene9_2 = data.IsScene9_2;
            this.IsScene10_2 = data.IsScene10_2;
            this.IsScene11_2 = data.IsScene11_2;
            this.IsScene12_2 = data.IsScene12_2;
            this.IsScene13_2 = data.IsScene13_2;
            this.IsScene14_2 = data.IsScene14_2;
            this.IsScene15_2 = data.IsScene15_2;

            // Runs while the subscriptions are still removed, so the state held by the base class
            // is copied in the same window.
            base.Copy(model);
            this.SubscribeEvents();

            // Raised once, after the subscriptions are restored, so listeners see the fully copied
            // model.
            this.InvokeViewModelChanged();
        }

        #endregion FeatureViewModel implementation

        #endregion Implementation
    }
}
