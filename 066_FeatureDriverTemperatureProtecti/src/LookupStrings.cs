/// <summary>
/// Lookup of the part's hidden strings. It holds no table: each string asked for is a placeholder
/// naming the lookup and number.
/// </summary>
internal static class LookupStrings
{
	internal static string mj(int n)
	{
		return "LookupStrings.mj(" + n + ")";
	}
}
