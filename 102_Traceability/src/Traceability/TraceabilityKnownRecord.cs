/*
 * Non-empty record that adds the session's order information, programmer version, session
 * timestamp and an expert-user software key flag.
 */
namespace Traceability
{
    using System;
    using Utility;

    public class TraceabilityKnownRecord : TraceabilityNonEmptyRecord
    {
        public bool ExpertUserSoftwareKey { get; set; }

        public OrderInformation OrderInformation { get; set; }

        public SimpleVersion ProgrammerVersionNumber { get; set; }

        public DateTime SessionTimeStamp { get; set; }
    }
}
