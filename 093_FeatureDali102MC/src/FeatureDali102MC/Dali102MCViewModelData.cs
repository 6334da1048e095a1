/*
 * Adds members to the DALI-2 102 view model: a sensor-type bit field that starts at Sensors.None
 * and is recomputed through FindSensorType on update, a dynamic address error text, and firmware
 * and status-header string lists.
 */
using FeatureGenerics.Model;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeatureDali102MC
{
    /// <summary>
    /// ViewModelData
    /// </summary>
    public partial class Dali102MCViewModelData : FeatureViewModelData
    {
        public readonly ParameterBitField<Sensors> DaliSensorType = new ParameterBitField<Sensors>() { UiDescription = null, DefaultValue = (ushort)Sensors.None, ViewModelUpdateValue = (data, param) => data.FindSensorType(), };
        public readonly ParameterDynamicText AddressErrText = new ParameterDynamicText();
        public readonly string Release = "";

        /// <summary>
        /// Both lists start out empty rather than null.
        /// </summary>
        public List<string> FirmwareValue = new List<string>();
        public List<string> ParameterStatusHeader = new List<string>();

        private float DaliVersionFirmware;
    }
}
