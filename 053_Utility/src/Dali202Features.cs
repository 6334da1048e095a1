/*
 * Names the emergency feature: FeatureId "Emergency", long and short name "Em", seven parameter
 * keys, a Values key and a display name for each of the seven parameters.
 */
using Utility;

namespace Utility
{
    public class Dali202Features : BaseFeatures, IFeatures
    {
        public string FeatureId => "Emergency";
        public string LongName => "Em";
        public string ShortName => "Em";
        public string EmergencyLevel => "Emergency Level";
        public string ProlongTime => "Prolong Time";
        public string FunctionTestInterval => "Function Test Interval";
        public string DurationTestInterval => "Duration Test Interval";
        public string TestExecutionTimeout => "Test Execution Timeout";
        /// <summary>
        /// Most keys match their display names exactly, but the two lamp keys differ only in case.
        /// For example, "Lamp emergency time" here becomes "Lamp Emergency Time" as a display name,
        /// so a case-sensitive lookup cannot swap one for the other.
        /// </summary>
        public string LampEmergencyTime => "Lamp emergency time";
        public string LampTotalOperationTime => "Lamp total operation time";
        public string Values => "Values";

        public string EmergencyLevelDisplayLongName => "Emergency Level";
        public string ProlongTimeDisplayLongName => "Prolong Time";
        public string FunctionTestIntervalDisplayLongName => "Function Test Interval";
        public string DurationTestIntervalDisplayLongName => "Duration Test Interval";
        public string TestExecutionTimeoutDisplayLongName => "Test Execution Timeout";
        public string LampEmergencyTimeDisplayLongName => "Lamp Emergency Time";
        public string LampTotalOperationTimeDisplayLongName => "Lamp Total Operation Time";
    }
}
