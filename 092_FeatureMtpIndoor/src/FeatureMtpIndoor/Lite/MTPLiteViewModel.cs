/*
 * Sealed MTP-Lite view model that passes its constructor arguments to the base data class and
 * subscribes to events once constructed.
 */
using FeatureGenerics.ViewModel;

namespace FeatureMtpIndoor.Lite
{
    public sealed class MTPLiteViewModel : MTPLiteViewModelData
    {
        public MTPLiteViewModel(string featureId, string readableName, int featureVersion = 0x01, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached during the base copy and the change notification.
            UnsubscribeEvents();
            base.Copy(model);
            base.InvokeViewModelChanged(true);
            SubscribeEvents();
        }
    }
}
