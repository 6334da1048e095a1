/*
 * Base type shared by the empty, known and unknown record kinds.
 */
namespace Traceability
{
    public abstract class TraceabilityFormRecord
    {
    }
}
