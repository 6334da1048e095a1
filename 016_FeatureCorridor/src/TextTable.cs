/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class TextTable
{
    internal static string nx(int n)
    {
        return "TextTable.nx(" + n + ")";
    }
}
