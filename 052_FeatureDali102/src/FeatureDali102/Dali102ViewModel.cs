/*
 * Copies the DALI 102 feature selection state from another view model. The constructor subscribes
 * to events. Copy unsubscribes, assigns the Is flags along with IsReadingDuringPartialWrite and
 * IsPartialWrite from the source, and runs base.Copy. It then resubscribes and raises a single
 * InvokeViewModelChanged(false).
 */
using FeatureGenerics.ViewModel;

namespace FeatureDali102
{       
    public sealed class Dali102ViewModel : Dali102ViewModelData
    {
        public Dali102ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();

        }

        public override void Copy(FeatureViewModel model)
        {
            // The explicit cast throws InvalidCastException if model is not a
            // Dali102ViewModelData, before any property changes.
            Dali102ViewModelData tmp = (Dali102ViewModelData)model;

            // The handlers are detached while the properties are assigned, and SubscribeEvents
            // restores them only after base.Copy has finished.
            UnsubscribeEvents();

            IsReadingDuringPartialWrite = tmp.IsReadingDuringPartialWrite;

            IsPowerOnLevel = tmp.IsPowerOnLevel;
            IsSystemFailureLevel = tmp.IsSystemFailureLevel;

            IsMinLevel = tmp.IsMinLevel;
            IsMaxLevel = tmp.IsMaxLevel;

            IsScene0 = tmp.IsScene0;
            IsScene1 = tmp.IsScene1;

            IsScene2 = tmp.IsScene2;
            IsScene3 = tmp.IsScene3;

            IsScene4 = tmp.IsScene4;
            IsScene5 = tmp.IsScene5;

            IsScene6 = tmp.IsScene6;
            IsScene7 = tmp.IsScene7;

            IsScene8 = tmp.IsScene8;
            IsScene9 = tmp.IsScene9;

            IsScene10 = tmp.IsScene10;
            IsScene11 = tmp.IsScene11;

            IsScene12 = tmp.IsScene12;
            IsScene13 = tmp.IsScene13;

            IsScene14 = tmp.IsScene14;
            IsScene15 = tmp.IsScene15;

            IsShortAddress = tmp.IsShortAddress;
            IsOperatingMode = tmp.IsOperatingMode;

            IsGearGroups = tmp.IsGearGroups;
            IsFadeTime = tmp.IsFadeTime;

            IsFadeRate = tmp.IsFadeRate;

            IsExtendedFadeTimeBase = tmp.IsExtendedFadeTimeBase;
            IsExtendedFadeTimeMultiplier = tmp.IsExtendedFadeTimeMultiplier;

            IsPartialWrite = tmp.IsPartialWrite;
            base.Copy(model);

            SubscribeEvents();
            // Raised once, after all copying and resubscription, so listeners see the fully copied
            // state.
            InvokeViewModelChanged(false);
        }
    }
}
