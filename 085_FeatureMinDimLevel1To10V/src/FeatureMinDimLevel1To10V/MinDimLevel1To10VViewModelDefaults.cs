/*
 * Supplies the lookup tables that map byte codes to display labels for curve selection and fade
 * time. The view model uses them for its available options and to derive the fade-time range.
 */
using System.Collections.Generic;

namespace FeatureMinDimLevel1To10V
{
    public static class MinDimLevel1To10VViewModelDefaults
    {
        /// <summary>
        /// Six curve codes, each resolved through ConstantResolver and cast to byte. The collection
        /// initializer would throw ArgumentException if two codes resolved to the same byte.
        /// </summary>
        public static Dictionary<byte, string> CurveSelectionDefaults
        {
            get
            {
                Dictionary<byte, string> curves =
                                        new Dictionary<byte, string>()
                                        {
                                    { (byte)ConstantResolver.Resolve(9), Strings.CurvedCurveLabel },
                                    { (byte)ConstantResolver.Resolve(7), Strings.Linear1To8VCurveLabel },
                                    { (byte)ConstantResolver.Resolve(13), Strings.Linear1To9VCurveLabel },
                                    { (byte)ConstantResolver.Resolve(14), Strings.Log1To8VCurveLabel },
                                    { (byte)ConstantResolver.Resolve(10), Strings.ReversedLinear1To9VCurveLabel },
                                    { (byte)ConstantResolver.Resolve(11), Strings.ReversedLinear0To5VCurveLabel }
                                        };
                // Each get returns a newly built dictionary, so a caller can modify or keep its
                // copy without affecting other callers.
                return curves;
            }
        }

        /// <summary>
        /// Five fade-time codes, built from the same resolver arguments as the first five curve
        /// codes. The view model takes its fade Min and Max from these keys.
        /// </summary>
        public static Dictionary<byte, string> FadeTimeDefaults
        { 
            get
            {
                Dictionary<byte, string> timeSelections =
                                        new Dictionary<byte, string>()
                                        { { (byte)ConstantResolver.Resolve(9), Strings.MinDimTextEighteen },
                                            { (byte)ConstantResolver.Resolve(7), Strings.MinDimTextOne },
                                            { (byte)ConstantResolver.Resolve(13), Strings.MinDimTextFourteen },
                                            { (byte)ConstantResolver.Resolve(14), Strings.MinDimTextThirteen },
                                            { (byte)ConstantResolver.Resolve(10), Strings.MinDimTextFifteen }
                                        };
                return timeSelections;
            }
        }
    }
}
