/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class StringLookup
{
	internal static string oi(int n)
	{
		return "StringLookup.oi(" + n + ")";
	}
}
