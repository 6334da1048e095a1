/*
 * Record kind standing for a log entry that holds no session data.
 */
namespace Traceability
{
    public class TraceabilityEmptyRecord : TraceabilityFormRecord
    {
    }
}
