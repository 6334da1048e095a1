/*
 * Supplies a feature identifier and names from Resources, literal keys for several settings, and
 * two spaced labels. Nothing is stored, so every read returns the same text.
 */
namespace Utility
{

    public class TouchAndDimFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.TouchAndDimFeatureId; }
        }

        public string LongName
        {
            get { return Resources.TouchAndDimFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.TouchAndDimFeature_ShortName; }
        }
        /// <summary>
        /// Brown Out Level
        /// </summary>
        public string BrownOutLevel
        {
            get { return "BrownOutLevel"; }
        }

        /// <summary>
        /// Ignore Toggle Limits
        /// </summary>
        public string IgnoreToggleLimits
        {
            get { return "IgnoreToggleLimits"; }
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public string Enabled
        {
            get { return "Enabled"; }
        }

        /// <summary>
        /// TWEnabled
        /// </summary>
        public string TWEnabled
        {
            get { return "TWEnabled"; }
        }

        /// <summary>
        /// PowerOn CCT
        /// </summary>
        public string PowerOnCCT
        {
            get { return "PowerOnCCT"; }
        }

        /// <summary>
        /// The TouchAndDim key returns the feature's words as a literal, separate from the
        /// FeatureId taken from Resources.
        /// </summary>
        public string TouchAndDim
        {
            get { return "TouchAndDim"; }
        }

        public string GetTouchAndDimDisplayLongName()
        {
            return "Touch And Dim";
        }

        /// <summary>
        /// Unlike the other label, this one puts the feature words before the PowerOnCCT key and
        /// keeps "CCT" in capitals, giving "Touch And Dim Power On CCT".
        /// </summary>
        public string GetTouchAndDimPowerOnCCTDisplayLongName()
        {
            return "Touch And Dim Power On CCT";
        }
    }
}
