namespace Utility
{

    /// <summary>
    /// Keys for working hours. A single Value key is used, not a Values group.
    /// </summary>
    public class WorkingHoursFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.WorkingHoursFeatureId; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            // Singular "Value", unlike the "Values" key of other features.
            get { return "Value"; }
        }

        public string LongName
        {
            get { return Resources.WorkingHoursFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.WorkingHoursFeature_ShortName; }
        }

        /// <summary>
        /// Mask of the working hours value: the scripts store it as a 32-bit unsigned number.
        /// </summary>
        public uint MaxValueToSave
        {
            get { return uint.MaxValue; }
        }
    }
}
