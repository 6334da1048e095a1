/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class StringLookup
{
    internal static string nf(int n)
    {
        return "StringLookup.nf(" + n + ")";
    }
}
