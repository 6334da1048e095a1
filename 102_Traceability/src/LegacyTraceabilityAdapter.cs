/*
 * Stands in for a traceability session without using the communication manager, node or version
 * arguments: each call at once reports its outcome through the base class's raise helpers, and
 * form data is given as null.
 */
using CommLayer;
using NetworkLayout;
using Traceability;

internal class LegacyTraceabilityAdapter : TraceabilitySessionBase
{
    internal override TraceabilityFormData FormData
    {
        get
        {
            return null;
        }
    }

    internal override void StartSession(ICommunicationManager commManager, NetworkNode node, TraceabilityProgrammerType programmerType, TraceabilityInterfaceType interfaceType, Utility.SimpleVersion programmerVersion, string orderString, bool verifySessionData)
    {
        // Only verifySessionData is read: false gives Write, true gives VerifyAndWrite, and the
        // event fires with true before this method returns.
        this.RaiseSessionStarted(
            verifySessionData == false
            ? TraceabilitySessionMode.Write
            : TraceabilitySessionMode.VerifyAndWrite,
            true);
    }

    internal override void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node)
    {
        this.RaiseLogRead(new FeaturesHandler.TraceabilityEventArgs(true));
    }
}
