/// <summary>
/// Hidden string lookup: holds no table and answers a placeholder naming the lookup and number.
/// </summary>
internal static class StringTable
{
    internal static string qv(int n)
    {
        return "StringTable.qv(" + n + ")";
    }
}
