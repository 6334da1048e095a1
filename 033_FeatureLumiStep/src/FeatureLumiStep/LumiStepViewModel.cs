/*
 * View model for the LumiStep feature that subscribes to its events on construction and keeps them
 * detached while another model's data is copied in.
 */
namespace FeatureLumiStep
{
    public sealed partial class LumiStepViewModel : LumiStepViewModelData
    {
        public LumiStepViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are removed before base.Copy and re-subscribed only after
            // InvokeViewModelChanged has run, so the copy itself happens with no handlers
            // attached.
            UnsubscribeEvents();

            {
                base.Copy(model);
                InvokeViewModelChanged();
                SubscribeEvents();
            }
        }
    }
}
