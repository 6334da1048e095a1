/*
 * Supplies constant key strings for an amp-dim feature along with fixed display labels for several
 * of them. Start and stop voltage and level keys sit next to a set of suffixed keys, and each
 * suffixed key is followed by a method that returns the human-readable label for that setting.
 * Every member returns a literal, so there is no state and no required call order.
 */
namespace Utility
{
    public class AmpDimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "AmpDim"; }
        }

        public string Enabled {
            get { return "Enabled"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string StopVoltage {
            get { return "StopVoltage"; }
        }

        public string StopLevel {
            get { return "StopLevel"; }
        }

        /// <summary>
        /// The start and stop keys use plain names; the LED amp-dim class returns the same names
        /// with a Led suffix.
        /// </summary>
        public string StartVoltage {
            get { return "StartVoltage"; }
        }

        public string StartLevel {
            get { return "StartLevel"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "ShortName"; }
        }

        /// <summary>
        /// Each of the seven suffixed keys returns its own property name as its string, and the
        /// method right after it gives the matching label, here Amp Dim.
        /// </summary>
        public string AmplitudeDimming_AD
        {
            get { return "AmplitudeDimming_AD"; }
        }

        public string GetAmpDimDisplayLongName()
        {
            return "Amp Dim";
        }

        public string MinimumDimmingLevel_AE
        {
            get { return "MinimumDimmingLevel_AE"; }
        }

        public string GetMinimumLevelDisplayLongName()
        {
            return "Minimum Level";
        }

        public string MaximumDimmingLevel_AF
        {
            get { return "MaximumDimmingLevel_AF"; }
        }

        public string GetMaximumLevelDisplayLongName()
        {
            return "Maximum Level";
        }

        public string FadeUpTime_AH
        {
            get { return "FadeUpTime_AH"; }
        }

        public string GetFadeUpTimeDisplayLongName()
        {
            return "Fade Up Time";
        }

        public string FadeDownTime_AI
        {
            get { return "FadeDownTime_AI"; }
        }

        public string GetFadeDownTimeDisplayLongName()
        {
            return "Fade Down Time";
        }

        public string DefaultDimLevel_AJ
        {
            get { return "DefaultDimLevel_AJ"; }
        }

        public string GetDefaultDimmingDisplayLongName()
        {
            return "Default Dimming";
        }

        public string DirectOutputDimMode_AK
        {
            get { return "DirectOutputDimMode_AK"; }
        }

        public string GetDirectOutputModeDisplayLongName()
        {
            return "Direct Output Mode";
        }
    }
}
