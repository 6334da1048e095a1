/*
 * Concrete ComBox view model that subscribes to its events when it is constructed and detaches
 * them while another model is copied in.
 */
using FeatureGenerics.ViewModel;

namespace FeatureComBox
{
    public sealed class ComBoxViewModel : ComBoxViewModelData
    {
        public ComBoxViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached during base.Copy and reattached afterwards, and the change
            // notification is raised only once they are back.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
