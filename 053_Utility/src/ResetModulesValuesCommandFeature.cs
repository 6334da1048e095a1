/*
 * Gives one feature's identifier and display names from Resources, plus a few literal keys that
 * repeat their own property names. No state is held.
 */
namespace Utility
{

    public class ResetModulesValuesCommandFeature : BaseFeatures, IFeatures
    {
        #region Features

        public string FeatureId
        {
            get { return Resources.ResetModulesValuesCommandFeature_FeatureId; }
        }

        public string Values
        {
            get { return "Values"; }
        }

        public string SetLampUpTime
        {
            get { return "SetLampUpTime"; }
        }
        #endregion
        #region Parameters

        public string ResetEnabled
        {
            get { return "ResetEnabled"; }
        }

        public string LongName
        {
            get { return Resources.ResetModulesValuesCommandFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.ResetModulesValuesCommandFeature_ShortName; }
        }
        #endregion

        /// <summary>
        /// ScriptId sits outside both regions but is a literal like the rest, equal to its own
        /// name.
        /// </summary>
        public string ScriptId
        {
            get { return "ScriptId"; }
        }
    }
}
