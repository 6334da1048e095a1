namespace FeatureLcu2070
{
	/// <summary>
	/// Lookup of hidden strings (the resource base name and keys of <see cref="Strings"/>). It
	/// holds no table: every lookup answers a placeholder naming the lookup and its number.
	/// </summary>
	internal static class StringResources
	{
		internal static string LookupString(int index)
		{
			return $"StringResources.LookupString({index})";
		}
	}
}
