namespace Utility
{
    /// <summary>
    /// Keys of the Field Task Tuning feature.
    /// </summary>
    public class FieldTaskTuning : BaseFeatures, IFeatures
    {
        public string FeatureId => "FieldTaskTuning";
        public string LongName => "Field Task Tuning";
        public string ShortName => "Field Task Tuning";
        public string FieldTaskTuningValue => "FieldTaskTuningValue";
    }
}
