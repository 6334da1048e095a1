/*
 * Builds the interface-selection view model on ControlsInterfaceSelectionViewModelData, keeping
 * its event subscriptions attached from construction onward and across copies.
 */
using FeatureGenerics.ViewModel;
using FeatureControlsInterfaceSelection;
namespace FeatureControlsInterfaceSelection
{
    public sealed class ControlsInterfaceSelectionViewModel: ControlsInterfaceSelectionViewModelData
    {
        public ControlsInterfaceSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId,readableName,featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }
        public override void Copy(FeatureViewModel model) 
        {
            // Events are detached while base.Copy runs and reattached after it, so the handlers
            // are active again before the one change notification raised next.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();
            this.InvokeViewModelChanged(IndexCodes.pq(0) != 0);
        }
    }
}
