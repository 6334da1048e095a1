/*
 * A concrete view model that subscribes its events on construction. When copying another model, it
 * unsubscribes them during base.Copy, then resubscribes and raises a change notification.
 */
using FeatureComBox;

namespace FeatureComBox
{
    public sealed class ComBoxReadOnlyViewModel : ComBoxReadOnlyViewModelData
    {
        public ComBoxReadOnlyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
