/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class LookupHelper
{
	internal static string mz(int n)
	{
		return "LookupHelper.mz(" + n + ")";
	}
}
