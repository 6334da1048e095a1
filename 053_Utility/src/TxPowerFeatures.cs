/*
 * Supplies a feature identifier and names from Resources, the TxPower and Values keys, and a
 * spaced label for TxPower. Nothing is stored.
 */
namespace Utility
{

    public class TxPowerFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.TxPowerFeatureId; }
        }

        public string LongName
        {
            get { return Resources.TxPowerFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.TxPowerFeature_ShortName; }
        }

        /// <summary>
        /// Tx Power
        /// </summary>
        public string TxPower
        {
            get { return "TxPower"; }
        }

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            get { return "Values"; }
        }

        /// <summary>
        /// Returns the TxPower key split at its capital as "Tx Power"; Values has no label.
        /// </summary>
        public string GetTxPowerName()
        {
            return "Tx Power";
        }
    }
}
