/*
 * Supplies a feature identifier and names from Resources, five literal parameter keys, and spaced
 * labels for two of them. Nothing is stored.
 */
namespace Utility
{

    public class SrBridgeZtvOutputFeature : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.SrBridgeZtvOutputFeatureId; }
        }
        public string LongName
        {
            get { return Resources.SrBridgeZtvOutputFeature_LongName; }
        }
        public string ShortName
        {
            get { return Resources.SrBridgeZtvOutputFeature_ShortName; }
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
        /// ZTV Curve Selection
        /// </summary>
        public string ZtvCurveSelection
        {
            // ZtvCurveSelection and UserSpecifiedCurves have label methods below, while Values,
            // DimLevel and OutputVoltage have none.
            get { return "ZtvCurveSelection"; }
        }

        /// <summary>
        /// User Specified Curve
        /// </summary>
        public string UserSpecifiedCurves
        {
            get { return "UserSpecifiedCurves"; }
        }

        /// <summary>
        /// Dim Level
        /// </summary>
        public string DimLevel
        {
            get { return "DimLevel"; }
        }

        /// <summary>
        /// Output Voltage
        /// </summary>
        public string OutputVoltage
        {
            get { return "OutputVoltage"; }
        }
        #endregion Parameters

        /// <summary>
        /// Each label is its key with a space before every capital, so "ZtvCurveSelection" becomes
        /// "Ztv Curve Selection". The literal is separate from the key, so the two must be edited
        /// together.
        /// </summary>
        public string GetZtvCurveSelectionDisplayLongName()
        {
            return "Ztv Curve Selection";
        }

        public string GetUserSpecifiedCurvesDisplayLongName()
        {
            return "User Specified Curves";
        }
    }
}
