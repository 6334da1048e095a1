/*
 * Wraps the interface-selection view model data and keeps its event subscriptions in step: the
 * constructor subscribes, and Copy detaches them while copying state from another model.
 */
using FeatureGenerics.ViewModel;

namespace FeatureInterfaceSelection
{
    public sealed class InterfaceSelectionViewModel : InterfaceSelectionViewModelData
    {
        public InterfaceSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            {
                base.Copy(model);
                // The change is raised once after the whole copy and before handlers are
                // reattached.
                InvokeViewModelChanged();
                SubscribeEvents();
            }
        }
    }
}
