/// <summary>
/// Hidden string lookup of this part; it holds no table and answers a placeholder naming the call.
/// </summary>
internal static class ResourceNames
{
	internal static string mv(int n)
	{
		return "ResourceNames.mv(" + n + ")";
	}
}
