/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class StringLookup
{
	internal static string ph(int n)
	{
		return "StringLookup.ph(" + n + ")";
	}
}
