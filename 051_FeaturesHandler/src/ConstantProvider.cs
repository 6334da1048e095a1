using System;

/// <summary>
/// Hidden lookup of the features handler's numeric constants. Its table is not part of the
/// sources, so every call ends with an exception naming the lookup and the number asked for.
/// </summary>
internal static class ConstantProvider
{
    internal static int awe(int index)
    {
        throw new NotSupportedException("ConstantProvider.awe(" + index + ")");
    }

    internal static double bhy(int index)
    {
        throw new NotSupportedException("ConstantProvider.bhy(" + index + ")");
    }

    internal static int GetValue(int index)
    {
        throw new NotSupportedException("ConstantProvider.GetValue(" + index + ")");
    }
}
