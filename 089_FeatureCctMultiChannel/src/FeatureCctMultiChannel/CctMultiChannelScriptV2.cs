using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    /// <summary>
    /// Same memory layout and parsing as V1; only the curve capacity differs.
    /// </summary>
    public class CctMultiChannelScriptV2 : CctMultiChannelScriptV1
    {
        /// <summary>
        /// Max number of curves that can be saved against the module
        /// </summary>
        private const int NUMBER_MAX_CURVES = 30;

        /// <summary>
        /// Create an instance of the Cct Multi Channel feature script
        /// </summary>
        /// <param name="commManager">Reference to the Communication manager</param>
        public CctMultiChannelScriptV2(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Gives a read length of 8 + 1 + 30 * 4 = 129 bytes and 30 curve rows.
        /// </summary>
        public override int NumberMaxCurves => NUMBER_MAX_CURVES;
    }
}
