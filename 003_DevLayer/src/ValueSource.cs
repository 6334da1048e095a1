using System;

/// <summary>
/// Hidden lookup of the device layer's numeric constants. Its table is not part of the sources, so
/// every call ends with an exception naming the lookup and the number asked for.
/// </summary>
internal static class ValueSource
{
    internal static int rn(int index)
    {
        throw new NotSupportedException("ValueSource.rn(" + index + ")");
    }
}
