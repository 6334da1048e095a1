/*
 * Non-empty record holding just an unknown-configuration timestamp as an integer.
 */
namespace Traceability
{
    public class TraceabilityUnknownRecord : TraceabilityNonEmptyRecord
    {
        public int UnknownConfigurationTimeStamp { get; set; }
    }
}
