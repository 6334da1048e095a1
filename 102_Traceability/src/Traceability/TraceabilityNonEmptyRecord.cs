/*
 * Base for records that carry a programmer type and an interface type.
 */
namespace Traceability
{
    public class TraceabilityNonEmptyRecord : TraceabilityFormRecord
    {
        public TraceabilityProgrammerType ProgrammerType { get; set; }

        public TraceabilityInterfaceType InterfaceType { get; set; }
    }
}
