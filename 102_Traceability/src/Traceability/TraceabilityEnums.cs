namespace Traceability
{
    /// <summary>
    /// What a started session did. The parts name the two modes in three ways; names of the same
    /// mode share a value.
    /// </summary>
    public enum TraceabilitySessionMode
    {
        /// <summary>The session data was written only.</summary>
        Write = 0,
        SessionMode = Write,
        New = Write,

        /// <summary>The session data was written and then read back and compared.</summary>
        VerifyAndWrite = 1,
        VerifySessionDataMode = VerifyAndWrite,
        SessionCheck = VerifyAndWrite
    }

    /// <summary>
    /// The kind of programmer that wrote a session; the value is the id stored in the log (0 to 2).
    /// </summary>
    public enum TraceabilityProgrammerType
    {
        Unknown = 0,
        Technologist = 1,
        Automotive = 2
    }

    /// <summary>
    /// The interface a session was written through; the value is the id stored in the log.
    /// </summary>
    public enum TraceabilityInterfaceType
    {
        Unknown = 0,
        Certus,
        Export,
        HDLink,
        LAN,
        Service,
        SP1D,
        USB
    }
}
