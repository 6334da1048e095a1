using System;

// The bank and the register of the auxiliary power supply are named by the driver and defined
// nowhere, so reaching one of them ends the job with a NotSupportedException naming it.
internal static class MEMORY_BANKS
{
    internal static ushort UNCOMMITTED_MEMORY_CONTROL_AND_STATUS => throw new NotSupportedException("MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS");
}

internal static class LOCATIONS
{
    internal static byte UNIT_CONTROL_STATUS_REGISTER_OFFSET => throw new NotSupportedException("LOCATIONS.UNIT_CONTROL_STATUS_REGISTER_OFFSET");
}

internal static class MEMORY_VALUES
{
    /// <summary>
    /// Number of bytes of one register.
    /// </summary>
    internal const byte SINGLE_ELEMENT = 1;
}
