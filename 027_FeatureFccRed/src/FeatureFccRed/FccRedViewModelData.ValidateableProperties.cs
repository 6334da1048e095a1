/*
 * Declares six byte properties with validation limits, each given a default, a minimum and a
 * maximum, and registers each one with the base view model through a getter lambda. Besides the
 * channel, the wireless interface is limited to ZigBee or BLE, the light level to 0 through 100,
 * and the test values and execution state to the full byte range.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.ViewModel.Validation;
using Utility;
using static FeatureFccRed.FccRedDefaults;
using static Utility.Calculation;


namespace FeatureFccRed
{
    public class FccRedViewModelData : FeatureViewModel
    {
        public ViewModelPropertyValidateable<byte> Channel { get; private set; }
        public ViewModelPropertyValidateable<byte> WirelessInterface { get; private set; }
        public ViewModelPropertyValidateable<byte> AvailableTests { get; private set; }
        public ViewModelPropertyValidateable<byte> FrtTestId { get; private set; }
        public ViewModelPropertyValidateable<byte> LightLevel { get; private set; }
        public ViewModelPropertyValidateable<byte> FrtExecutionState { get; private set; }
        public FccRedViewModelData() : base(FeatureSet.FccRed)
        {

            // The channel range spans both interfaces, from the lowest BLE channel to the
            // highest BLE channel, so 0..39 passes here for either interface.
            Channel = new ViewModelPropertyValidateable<byte>((byte)ZIGBEE_CHANNEL_MIN);
            Channel.MinValue = 0x00;
            Channel.MaxValue = BLE_CHANNEL_MAX;
            // Registration passes a lambda rather than the property itself, so the base reads
            // whatever object the property holds at the moment it calls the lambda.
            AddGenericViewModelProperty(() => { return Channel; });

            WirelessInterface = new ViewModelPropertyValidateable<byte>(INTERFACE_ZIGBEE);
            WirelessInterface.MinValue = INTERFACE_ZIGBEE;
            WirelessInterface.MaxValue = INTERFACE_BLE;
            AddGenericViewModelProperty(() => { return WirelessInterface; });

            AvailableTests = new ViewModelPropertyValidateable<byte>(0x00);
            AvailableTests.MinValue = 0x00;
            AvailableTests.MaxValue = 0xFF;
            AddGenericViewModelProperty(() => { return AvailableTests; });

            FrtTestId = new ViewModelPropertyValidateable<byte>(0x00);
            FrtTestId.MinValue = 0x00;
            FrtTestId.MaxValue = 0xff;
            AddGenericViewModelProperty(() => { return FrtTestId; });

            // The light level starts at 0, the bottom of its 0 to 100 range.
            LightLevel = new ViewModelPropertyValidateable<byte>((byte)LIGHT_LEVEL_MIN);
            LightLevel.MinValue = LIGHT_LEVEL_MIN;
            LightLevel.MaxValue = LIGHT_LEVEL_MAX;
            AddGenericViewModelProperty(() => { return LightLevel; });

            FrtExecutionState = new ViewModelPropertyValidateable<byte>(0x00);
            FrtExecutionState.MinValue = 0x00;
            FrtExecutionState.MaxValue = 0xff;
            AddGenericViewModelProperty(() => { return FrtExecutionState; });

        }

    }
}
