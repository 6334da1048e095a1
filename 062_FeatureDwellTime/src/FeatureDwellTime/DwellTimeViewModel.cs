/*
 * A dwell-time view model that detaches its event subscriptions while another model's state is
 * copied in. It then reattaches them and raises one change notification.
 */
using System.Runtime.CompilerServices;
using FeatureGenerics.ViewModel;

namespace FeatureDwellTime
{
    public sealed class DwellTimeViewModel : DwellTimeViewModelData
    {
        public DwellTimeViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Handlers stay detached during base.Copy and are reattached before the single
            // InvokeViewModelChanged call.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
