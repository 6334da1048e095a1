/*
 * Supplies a feature identifier and names from Resources, literal keys for four SR-PSU settings
 * plus Enabled and Values, and one spaced label for each of those four settings. The class keeps
 * no state.
 */
namespace Utility
{

    public class SrPowerSupplyFeatures : BaseFeatures, IFeatures
    {
        public string Enabled
        {
            get { return "Enabled"; }
        }

        public string FeatureId
        {
            get { return Resources.SrPowerSupplyFeatureId; }
        }

        public string LongName
        {
            get { return Resources.SrPowerSupplyFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.SrPowerSupplyFeature_ShortName; }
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
        /// SR-PSU Current Select
        /// </summary>
        public string SrPsuCurrentSelect
        {
            // Every SR-PSU key here has a matching Get...DisplayLongName method below. A setting
            // added here has no label until such a method is written.
            get { return "SrPsuCurrentSelect"; }
        }

        /// <summary>
        /// SR-PSU Auto Disable
        /// </summary>
        public string SrPsuAutoDisable
        {
            get { return "SrPsuAutoDisable"; }
        }

        /// <summary>
        /// SR-PSU Heart Beat
        /// </summary>
        public string SrPsuHeartBeat
        {
            get { return "SrPsuHeartBeat"; }
        }

        /// <summary>
        /// SR-PSU Last Gasp
        /// </summary>
        public string SrPsuLastGasp
        {
            get { return "SrPsuLastGasp"; }
        }
        #endregion Parameters

        /// <summary>
        /// The label splits the key at its capitals, so the acronym stays mixed-case:
        /// "SrPsuCurrentSelect" gives "Sr Psu Current Select", not the "SR-PSU" form used in the
        /// summaries.
        /// </summary>
        public string GetSrPsuCurrentSelectDisplayLongName()
        {
            return "Sr Psu Current Select";
        }

        public string GetSrPsuAutoDisableDisplayLongName()
        {
            return "Sr Psu Auto Disable";
        }

        public string GetSrPsuHeartBeatDisplayLongName()
        {
            return "Sr Psu Heart Beat";
        }

        public string GetSrPsuLastGaspDisplayLongName()
        {
            return "Sr Psu Last Gasp";
        }
    }
}
