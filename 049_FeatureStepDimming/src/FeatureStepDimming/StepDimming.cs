namespace FeatureStepDimming
{
	/// <summary>
	/// The script ID the step dimming plugin serves (the device database names it per device).
	/// </summary>
	public static class StepDimming
	{
		public const string ScriptId = "StepDimmingScript";
	}
}
