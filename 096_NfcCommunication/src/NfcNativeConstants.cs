using System;

/// <summary>
/// Hidden lookup of the part's numeric constants. It holds no table: every number asked for is
/// unknown here, so the lookup stops the job with an exception naming it.
/// </summary>
internal static class NfcNativeConstants
{
    internal static int Get(int id)
    {
        throw new NotSupportedException("NfcNativeConstants.Get(" + id + ")");
    }

    internal static int qy(int id)
    {
        throw new NotSupportedException("NfcNativeConstants.qy(" + id + ")");
    }
}
