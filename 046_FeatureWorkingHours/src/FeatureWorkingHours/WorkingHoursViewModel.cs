/*
 * Concrete working-hours view model that calls SubscribeEvents on creation and re-subscribes
 * around every Copy.
 */
using FeatureGenerics.ViewModel;

namespace FeatureWorkingHours
{
    public sealed class WorkingHoursViewModel : WorkingHoursViewModelData
    {
        public WorkingHoursViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // base.Copy is WorkingHoursViewModelData.Copy, which already calls
            // InvokeViewModelChanged(false) while unsubscribed; the call below raises it again
            // after re-subscribing.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
