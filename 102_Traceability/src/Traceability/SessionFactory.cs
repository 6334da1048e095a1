namespace Traceability
{
    using CommLayer;
    using CommLayerInterface;

    /// <summary>
    /// Picks the session for the current communication type: the traceability facade serves only
    /// the network serial type, every other type gets the legacy adapter.
    /// </summary>
    internal static class SessionFactory
    {
        internal static TraceabilitySessionBase CreateSession(ICommunicationManager commManager)
        {
            if (commManager.CurrentCommType == CommType.NetworkSerial)
            {
                return new TraceabilitySessionController();
            }

            return new LegacyTraceabilityAdapter();
        }
    }
}
