/*
 * Sealed ActiLume wireless-mode view model that adds event subscription on top of the data class:
 * it subscribes once constructed and subscribes again after each copy.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeWirelessModeViewModel : ActiLumeWirelessModeViewModelData
    {
        public ActiLumeWirelessModeViewModel(string featureId, string readableName, int mode, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, mode, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are dropped while base.Copy replaces mode and parameters, then
            // restored, and a change notification is raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
