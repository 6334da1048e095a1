/*
 * Keeps the view model's event subscriptions paired around copying. It subscribes in the
 * constructor; Copy detaches them, overwrites state through the base copy, reattaches them, and
 * then raises one change notification.
 */
using FeatureGenerics.ViewModel;
using FeatureGenerics;

namespace FeatureCodedLightPwm
{
    public sealed class CodedLightPwmViewModel : CodedLightPwmViewModelData
    {
        public CodedLightPwmViewModel(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing before base.Copy means handlers attached by SubscribeEvents are
            // detached while the copied values are written.
            this.UnsubscribeEvents();
            base.Copy(model);
            this.SubscribeEvents();

            this.InvokeViewModelChanged();
        }
    }
}
