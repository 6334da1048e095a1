/*
 * Provides the PowerBox view model, which reattaches its event subscriptions around copying.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeaturePowerBox
{
    public sealed class PowerBoxViewModel : PowerBoxViewModelData
    {
        public PowerBoxViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
        : base(featureId, readableName, featureVersion, featureIdExtension) 
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // The constructor's subscriptions are detached while base.Copy runs and reattached
            // afterwards, then a single change notification is raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
