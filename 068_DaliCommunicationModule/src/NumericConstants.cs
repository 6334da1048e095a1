using System;

/// <summary>
/// Hidden lookup of the program's numeric constants. It holds no table: every number asked for is
/// unknown here, so the lookup stops the job with an exception naming it.
/// </summary>
internal static class NumericConstants
{
    internal static int td(int id)
    {
        throw new NotSupportedException("NumericConstants.td(" + id + ")");
    }

    internal static int Get(int id)
    {
        throw new NotSupportedException("NumericConstants.Get(" + id + ")");
    }
}
