/// <summary>
/// Lookup of the part's hidden strings. It holds no table: each string asked for is a placeholder
/// naming the lookup and number.
/// </summary>
internal static class ResourceStrings
{
	internal static string GetString(int n)
	{
		return "ResourceStrings.GetString(" + n + ")";
	}
}
