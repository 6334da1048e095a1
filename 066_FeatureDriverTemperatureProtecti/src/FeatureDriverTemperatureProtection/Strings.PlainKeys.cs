namespace FeatureDriverTemperatureProtection
{
	internal partial class Strings
	{
		internal static string InvalidNullParam => Resources.GetString("InvalidNullParam", resourceCulture);
	}
}
