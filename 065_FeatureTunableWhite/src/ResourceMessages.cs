/// <summary>
/// Lookup of the part's hidden strings. It holds no table: each string asked for is a placeholder
/// naming the lookup and number.
/// </summary>
internal static class ResourceMessages
{
    internal static string qr(int n)
    {
        return "ResourceMessages.qr(" + n + ")";
    }
}
