/*
 * Supplies a feature identifier and names from Resources, literal keys for the enable flag,
 * values, mode and three active dim levels, and a static key with its label. Nothing is stored.
 */
namespace Utility
{

    public class StepDimmingFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.StepDimmingFeatureId; }
        }

        public string LongName
        {
            get { return Resources.StepDimmingFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.StepDimmingFeature_ShortName; }
        }
        
        /// <summary>
        /// Enabled
        /// </summary>
        public string Enabled
        {
            get { return "Enabled"; }
        }

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            get { return "Values"; }
        }

        /// <summary>
        /// Mode
        /// </summary>
        public string Mode
        {
            get { return "Mode"; }
        }

        #region Parameters
        /// <summary>
        /// Bi-Level Active DIm Level
        /// </summary>
        public string BiLevelActiveDimLevel
        {
            // The three dim-level keys each return their property name; the two tri-level keys
            // differ only by the digit after Line.
            get { return "BiLevelActiveDimLevel"; }
        }

        /// <summary>
        /// Tri-Level Line 1 Active DIm Level
        /// </summary>
        public string TriLevelLine1ActiveDimLevel
        {
            get { return "TriLevelLine1ActiveDimLevel"; }
        }

        /// <summary>
        /// Tri-Level Line 2 Active DIm Level
        /// </summary>
        public string TriLevelLine2ActiveDimLevel
        {
            get { return "TriLevelLine2ActiveDimLevel"; }
        }
        #endregion Parameters

        /// <summary>
        /// This key and the label method below are static, so unlike the other members they are
        /// read from the type without an instance. The "_BW" suffix is part of the returned text.
        /// </summary>
        public static string StepDimmingLevelCount_BW
        {
            get { return "StepDimmingLevelCount_BW"; }
        }

        public static string GetStepDimmingFeatureCountDisplayLongName()
        {
            return "Step Dimming Feature Count";
        }
    }
}
