/*
 * Supplies a feature identifier and display names from Resources, literal parameter keys, and one
 * readable label written out by hand. The class holds no state.
 */
namespace Utility
{

    public class SrBridgeLoadSpecificationFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// Enabled and EnabledFeatures come before the identifier but work the same way, each
        /// returning its own name.
        /// </summary>
        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string EnabledFeatures
        {
            get { return "EnabledFeatures"; }
        }

        public string FeatureId
        {
            get { return Resources.SrBridgeLoadSpecificationFeatureId; }
        }

        public string LongName
        {
            get { return Resources.SrBridgeLoadSpecificationFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.SrBridgeLoadSpecificationFeature_ShortName; }
        }

        #region Parameters

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            get { return "Values"; }
        }

        /// <summary>
        /// Power Limit
        /// </summary>
        public string PowerLimit
        {
            get { return "PowerLimit"; }
        }

        /// <summary>
        /// Minimum Lamp Detection Dim Level
        /// </summary>
        public string MinimumLampDetectionDimLevel
        {
            get { return "MinimumLampDetectionDimLevel"; }
        }

        /// <summary>
        /// Minimum Lamp Detection Dim Level Enabled
        /// </summary>
        public string MinimumLampDetectionDimLevelEnabled
        {
            get { return "MinimumLampDetectionDimLevelEnabled"; }
        }
        #endregion Parameters

        /// <summary>
        /// The label is the key MinimumLampDetectionDimLevelEnabled split into words at its
        /// capitals. It is a separate literal, so renaming or editing the key does not update it.
        /// </summary>
        public string GetMinimumLampDetectionDimLevelEnabledDisplayLongName()
        {
            return "Minimum Lamp Detection Dim Level Enabled";
        }
    }
}
