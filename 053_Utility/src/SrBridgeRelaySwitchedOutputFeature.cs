/*
 * Holds a feature identifier and names from Resources, one literal parameter key and the spaced
 * label for it. Nothing is stored.
 */
namespace Utility
{

    public class SrBridgeRelaySwitchedOutputFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.SrBridgeRelaySwitchedOutputFeatureId; }
        }
        public string LongName
        {
            get { return Resources.SrBridgeRelaySwitchedOutputFeature_LongName; }
        }
        public string ShortName
        {
            get { return Resources.SrBridgeRelaySwitchedOutputFeature_ShortName; }
        }

        #region Parameters

        /// <summary>
        /// Relay Behavior
        /// </summary>
        public string RelayBehavior
        {
            get { return "RelayBehavior"; }
        }
        #endregion Parameters

        /// <summary>
        /// Returns the RelayBehavior key split into words; the two strings are kept in step only by
        /// hand.
        /// </summary>
        public string GetRelayBehaviorDisplayLongName()
        {
            return "Relay Behavior";
        }
    }
}
