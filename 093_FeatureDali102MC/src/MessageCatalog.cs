/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class MessageCatalog
{
	internal static string of(int n)
	{
		return "MessageCatalog.of(" + n + ")";
	}
}
