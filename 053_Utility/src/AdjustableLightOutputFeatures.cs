/*
 * Supplies constant key strings for an adjustable light output feature: enable and value keys, PWM
 * control keys and a prefixed Aoc value and enable pair. It also gives the percent unit used when
 * showing the value.
 */
namespace Utility
{
    public class AdjustableLightOutputFeatures : BaseFeatures, IFeatures
    {
        public string Enabled {
            get { return "Enabled"; }
        }

        public string Value {
            get { return "Value"; }
        }

        public string FeatureId {
            get { return "AdjustableLightOutput"; }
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
        /// AocValue and AocEnabled return full prefixed keys, unlike the bare Value and Enabled
        /// keys above, so the two pairs never return the same string.
        /// </summary>
        public string AocValue {
            get { return "AdjustableLightOutputOccValue"; }
        }

        public string AocEnabled {
            get { return "AdjustableLightOutputOccEnabled"; }
        }

        /// <summary>
        /// Unit of the light output value, a percentage.
        /// </summary>
        public string ValueUnitString
        {
            get { return "%"; }
        }
    }
}
