/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class MessageResolver
{
    internal static string po(int n)
    {
        return "MessageResolver.po(" + n + ")";
    }
}
