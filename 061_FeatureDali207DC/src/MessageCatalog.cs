/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class MessageCatalog
{
    internal static string kz(int n)
    {
        return "MessageCatalog.kz(" + n + ")";
    }
}
