namespace FeatureAmpDim
{
	/// <summary>
	/// The script IDs the AmpDim plugin serves (the device database names them per device).
	/// </summary>
	public static class AmpDimScriptNames
	{
		public const string AutomaticActivation = "AutomaticActivation";

		public const string AutomaticLevelSetup = "AutomaticLevelSetup";
	}
}
