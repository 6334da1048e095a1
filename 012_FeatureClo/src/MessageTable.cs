/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class MessageTable
{
    internal static string mu(int n)
    {
        return "MessageTable.mu(" + n + ")";
    }
}
