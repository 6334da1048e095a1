/*
 * Wraps the EOL view model data so that copying another model runs with event subscriptions
 * detached, then reattached, before listeners are notified.
 */
namespace FeatureEol
{
    public sealed class EOLViewModel : EOLViewModelData
    {
        public EOLViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();

            // Raised a second time here, because the base Copy already raised it while the
            // subscriptions were detached.
            InvokeViewModelChanged(false);
        }
    }
}
