using System;

/// <summary>
/// Lookup of the part's hidden numeric constants. It holds no table: every number asked for ends
/// in a NotSupportedException naming the lookup and number.
/// </summary>
internal static class CodeMap
{
    internal static int qu(int n)
    {
        throw new NotSupportedException("CodeMap.qu(" + n + ")");
    }

    internal static double yb(int n)
    {
        throw new NotSupportedException("CodeMap.yb(" + n + ")");
    }
}
