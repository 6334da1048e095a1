using System.Collections.Generic;
using FeaturesHandler.Scripts.Traceability;

namespace FeaturesHandler
{
    /// <summary>
    /// The traceability log of a device: its session count, its internal time code and the last
    /// three session records.
    /// </summary>
    public class TraceabilityData
    {
        public int SessionCount { get; set; }

        public int InternalTimeCode { get; set; }

        /// <summary>
        /// Always three records, filled field by field as the log is read.
        /// </summary>
        public List<TraceabilityRecord> TraceabilityRecords { get; } = new List<TraceabilityRecord>
        {
            new TraceabilityRecord(), new TraceabilityRecord(), new TraceabilityRecord()
        };
    }

    /// <summary>
    /// One session record of the log: who programmed the device, and when.
    /// </summary>
    public class TraceabilityRecord : TraceabilityRecordData
    {
        public int SessionTimeStamp { get; set; }
    }
}
