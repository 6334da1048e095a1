/*
 * Supplies constant key strings for an additional light output feature. It has bare enable, value
 * and PWM keys, prefixed Alo value, enable and PWM-enable keys, and fixed display labels for the
 * three PWM settings. Its bare keys are the same strings as in the adjustable light output class;
 * the prefixed keys and labels are its own.
 */
namespace Utility
{
    public class AocFeatures : BaseFeatures, IFeatures
    {
        public string Enabled {
            get { return "Enabled"; }
        }

        public string Value {
            get { return "Value"; }
        }

        public string FeatureId {
            get { return "AdditionalLightOutput"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "Name"; }
        }

        public string PwmEnabled {
            get { return "PwmEnabled"; }
        }

        public string PwmCtrl {
            get { return "PwmCtrl"; }
        }

        public string PwmPulseWidth {
            get { return "PwmPulseWidth"; }
        }

        public string PwmPeriod {
            get { return "PwmPeriod"; }
        }

        /// <summary>
        /// The Alo keys carry the AdditionalLightOutput prefix, so they stay distinct from the bare
        /// Value, Enabled and PwmEnabled keys returned above.
        /// </summary>
        public string AloValue {
            get { return "AdditionalLightOutputAloValue"; }
        }

        public string AloEnabled {
            get { return "AdditionalLightOutputAloEnabled"; }
        }

        public string AloPwmEnabled {
            get { return "AdditionalLightOutputPwmEnabled"; }
        }

        /// <summary>
        /// These labels match PwmCtrl, PwmPulseWidth and PwmPeriod, whose key strings are the same
        /// as in the adjustable light output class.
        /// </summary>
        public string GetPwmCtrlDisplayLongName()
        {
            return "Pwm Ctrl";
        }

        public string GetPwmPulseWidthDisplayLongName()
        {
            return "Pwm Pulse Width";
        }

        public string GetPwmPeriodDisplayLongName()
        {
            return "Pwm Period";
        }
    }
}
