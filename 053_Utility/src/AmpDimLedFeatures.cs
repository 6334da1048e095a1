/*
 * Supplies constant key strings for the LED variant of the amp-dim feature, with start and stop
 * voltage and level keys and one fixed display label.
 */
namespace Utility
{
    public class AmpDimLedFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "AmpDimLed"; }
        }

        public string Values {
            get { return "Values"; }
        }

        /// <summary>
        /// Property names match the amp-dim class, but each key string ends in Led, so the two
        /// classes never return the same voltage or level key.
        /// </summary>
        public string StopVoltage {
            get { return "StopVoltageLed"; }
        }

        public string StopLevel {
            get { return "StopLevelLed"; }
        }

        public string StartVoltage {
            get { return "StartVoltageLed"; }
        }

        public string StartLevel {
            get { return "StartLevelLed"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        public string GetAmpDimLedDisplayLongName()
        {
            return "Amp Dim Led";
        }
    }
}
