namespace Utility
{
    /// <summary>
    /// Keys of the Motor Control feature.
    /// </summary>
    public class MotorControlFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "MotorControl";
        public string LongName => "Motor Control";
        public string ShortName => "Motor Control";
        public string Values => "Values";
        public string COLUMN_ENABLED => "COLUMN_ENABLED";
        public string COLUMN_MIN_RANGE => "COLUMN_MIN_RANGE";
        public string COLUMN_MAX_RANGE => "COLUMN_MAX_RANGE";
        public string COLUMN_STEPS => "COLUMN_STEPS";
        public string COLUMN_MIN_SPEED => "COLUMN_MIN_SPEED";
        public string COLUMN_MAX_SPEED => "COLUMN_MAX_SPEED";
        public string COLUMN_CURRENT_SPEED => "COLUMN_CURRENT_SPEED";
    }
}
