namespace Utility
{
    /// <summary>
    /// Keys of the Lpt feature.
    /// </summary>
    public class LptFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "Lpt";
        public string LongName => "Lpt";
        public string ShortName => "Lpt";
        public string Values => "Values";
        public string ExecutionState => "ExecutionState";
        public string TestId => "TestId";
        public string TestResult => "TestResult";
    }
}
