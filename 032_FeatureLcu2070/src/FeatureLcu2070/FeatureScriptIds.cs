namespace FeatureLcu2070
{
	/// <summary>
	/// Script ids the Lcu2070 plugin hands out a script for.
	/// </summary>
	internal static class FeatureScriptIds
	{
		internal const string Lcu2070FeatureScript = "Lcu2070FeatureScript";
	}
}
