/*
 * Adds fixed values to the driver addressing data for callers to read: the disabled value 0, the
 * first group size 2 and the first group address 1. It also keeps event subscriptions attached
 * both after construction and after a Copy.
 */
using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDriverAddressing
{
    public sealed class DriverAddressingViewModel : DriverAddressingViewModelData
    {
        private const int DISABLED_VALUE = 0;
        public int DisabledValue => DISABLED_VALUE;

        private const int GROUP_SIZE_STARTING_VALUE = 2;
        public int GroupSizeStartingValue => GROUP_SIZE_STARTING_VALUE;

        private const int GROUP_ADDRESS_STARTING_VALUE = 0x01;
        public int GroupAddressStartingValue => GROUP_ADDRESS_STARTING_VALUE;


        public DriverAddressingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Subscriptions are removed while base.Copy overwrites the parameters and restored
            // afterwards. A single change notification with false is then raised.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
