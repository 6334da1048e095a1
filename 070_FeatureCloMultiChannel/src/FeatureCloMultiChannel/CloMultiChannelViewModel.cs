/*
 * Copies another feature view model with event handlers detached during the base copy. It then
 * reattaches the handlers and raises a single change notification with false.
 */
using Utility;
using FeatureGenerics.ViewModel;

namespace FeatureCloMultiChannel {
    public class CloMultiChannelViewModel : CloMultiChannelViewModelData {
        public CloMultiChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) { }

        public override void Copy(FeatureViewModel model) {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            base.InvokeViewModelChanged(false);
        }
    }
}
