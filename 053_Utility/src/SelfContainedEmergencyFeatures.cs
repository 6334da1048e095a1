namespace Utility
{

    /// <summary>
    /// Keys for the self-contained emergency feature: output power, region, self-test timing and
    /// battery settings.
    /// </summary>
    public class SelfContainedEmergencyFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.SelfContainedEmergencyFeatureId; }
        }

        public string LongName
        {
            get { return Resources.SelfContainedEmergencyFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.SelfContainedEmergencyFeature_ShortName; }
        }

        #region Paramaters start here

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            get { return "Values"; }
        }

        /// <summary>
        /// EM Output Power
        /// </summary>
        public string EmOutputPowerPct
        {
            // The key carries a "Pct" suffix that the summary omits; callers must use the literal.
            get { return "EmOutputPowerPct"; }
        }

        /// <summary>
        /// EM Region
        /// </summary>
        public string EmRegion
        {
            get { return "EmRegion"; }
        }

        /// <summary>
        /// EM Duration Test Accept Time
        /// </summary>
        public string EmDurationTestAcceptTime
        {
            // Acceptance time and the two test intervals are separate keys, each read on its own.
            get { return "EmDurationTestAcceptTime"; }
        }

        /// <summary>
        /// EM Self-test mode
        /// </summary>
        public string EmSelfTestMode
        {
            get { return "EmSelfTestMode"; }
        }

        /// <summary>
        /// EM Function Test Interval
        /// </summary>
        public string EmFunctionTestInterval
        {
            get { return "EmFunctionTestInterval"; }
        }

        /// <summary>
        /// EM Duration Test Interval
        /// </summary>
        public string EmDurationTestInterval
        {
            get { return "EmDurationTestInterval"; }
        }

        /// <summary>
        /// EM Battery Capacity
        /// </summary>
        public string EmBatteryCapacity
        {
            get { return "EmBatteryCapacity"; }
        }

        /// <summary>
        /// EM Battery Type
        /// </summary>
        public string EmBatteryType
        {
            get { return "EmBatteryType"; }
        }
        #endregion Paramaters end here

        public string GetEmBatteryCapacityDisplayLongName()
        {
            return "Em Battery Capacity";
        }

        public string GetEmBatteryTypeDisplayLongName()
        {
            return "Em Battery Type";
        }
    }
}
