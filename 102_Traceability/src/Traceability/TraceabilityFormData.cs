/*
 * Collects the records read from a traceability log, along with a session count and the last
 * unknown-configuration timestamp.
 */
namespace Traceability
{
    using System.Collections.Generic;

    public class TraceabilityFormData
    {
        public TraceabilityFormData()
        {
            // The list is created once here and has no setter, so callers change its contents
            // rather than replace it.
            this.TraceabilityRecords = new List<TraceabilityFormRecord>();
        }

        public List<TraceabilityFormRecord> TraceabilityRecords { get; }

        public int SessionCount { get; set; }

        public int LastUnknownConfigurationTimeStamp { get; set; }
    }
}
