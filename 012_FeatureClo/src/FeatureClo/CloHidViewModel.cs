/*
 * Sealed CLO/HID view model that subscribes to events when constructed. When copying another
 * model, it unsubscribes during the base copy, then resubscribes and raises a view-model-changed
 * notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureClo
{
    public sealed partial class CloHidViewModel : CloHidViewModelData
    {
        public CloHidViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
