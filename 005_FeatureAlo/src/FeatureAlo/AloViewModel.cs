/*
 * Subscribes to events when built, and Copy unsubscribes around base.Copy and resubscribes
 * afterwards, so the handlers stay detached while the copied state is applied.
 */
using FeatureGenerics.ViewModel;

namespace FeatureAlo
{
    public sealed class AloViewModel : AloViewModelData
    {
        public AloViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
