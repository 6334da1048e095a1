/*
 * Keeps event subscriptions in step with the view model's state: it subscribes on construction,
 * detaches around copying another model's data, then resubscribes and raises a change
 * notification.
 */
using CommLayerInterface;
using Utility;

namespace FeatureDriverTemperatureProtection {
    public sealed class DriverTemperatureProtectionViewModel : DriverTemperatureProtectionViewModelData {

        public DriverTemperatureProtectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) {
            SubscribeEvents();
        }

        /// <summary>
        /// Handlers are detached while base.Copy replaces the state, then reattached;
        /// InvokeViewModelChanged runs last, so listeners see only the finished copy.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model) {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
