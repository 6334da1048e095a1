/*
 * Wraps the feature's view-model data so that event subscriptions are set up at construction and
 * re-established around a copy, which ends with a single change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// Self contained emergency model
    /// </summary>
    public sealed class SelfContainedEmergencyViewModel : SelfContainedEmergencyViewModelData
    {
        /// <inheritdoc />
        public SelfContainedEmergencyViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) =>
            SubscribeEvents();

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            // Only a SelfContainedEmergencyViewModelData or a subclass of it is accepted; any
            // other FeatureViewModel raises ArgumentException.
            if (!(model is SelfContainedEmergencyViewModelData concreteViewModel))
                throw new System.ArgumentException(
                    $"Cannot copy passed {nameof(SelfContainedEmergencyViewModelData)} - incorrect model");

            base.Copy(concreteViewModel);

            // Subscriptions are restored only after base.Copy has finished writing the copied
            // values.
            SubscribeEvents();


            InvokeViewModelChanged();
        }
    }
}
