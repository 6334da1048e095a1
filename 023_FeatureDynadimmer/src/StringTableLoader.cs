/// <summary>
/// Lookup of hidden strings (messages, names and format parts of the dynadimmer). It holds no
/// table: every lookup answers a placeholder naming the lookup and its number.
/// </summary>
internal static class StringTableLoader
{
	internal static string LookupString(int index)
	{
		return $"StringTableLoader.LookupString({index})";
	}
}
