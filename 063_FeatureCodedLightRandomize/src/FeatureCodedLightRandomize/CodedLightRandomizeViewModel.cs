/*
 * Sealed view model that holds its event subscriptions from construction on; Copy unsubscribes
 * around base.Copy, then resubscribes and raises the change event.
 */
using FeatureGenerics.ViewModel;

namespace FeatureCodedLightRandomize
{
    public sealed class CodedLightRandomizeViewModel : CodedLightRandomizeViewModelData
    {
        public CodedLightRandomizeViewModel(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #region Clone and Copy

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // The change event fires twice per Copy: once inside base.Copy while unsubscribed, and
            // again here after resubscribing.
            InvokeViewModelChanged(true);
        }
        #endregion
    }
}
