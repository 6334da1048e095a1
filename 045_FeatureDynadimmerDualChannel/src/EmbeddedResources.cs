/// <summary>
/// Lookup of the part's hidden strings. It holds no table: each string asked for is a placeholder
/// naming the lookup and number.
/// </summary>
internal static class EmbeddedResources
{
	internal static string LookupString(int n)
	{
		return "EmbeddedResources.LookupString(" + n + ")";
	}
}
