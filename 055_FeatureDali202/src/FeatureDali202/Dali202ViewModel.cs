/*
 * A sealed Dali202 view model that subscribes to its own events on construction and, when copying
 * another model, detaches them during the base copy, then raises one change notification.
 */
using FeatureGenerics.ViewModel;

namespace FeatureDali202
{
    public sealed class Dali202ViewModel : Dali202ViewModelData
    {
        public Dali202ViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            {
                base.Copy(model);
            }
            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
