namespace WorkflowActivities.Storage
{
	/// <summary>
	/// What the batch lines do with each device (WorkflowStorage.ConfigurationMode). The DALI line
	/// writes only in WRITE_ONLY; the NFC line exports and records the result only in EcoRework;
	/// FeatureSettings makes the GUI factory pick the feature-settings machines.
	/// </summary>
	public enum DeviceConfigurationMode
	{
		FeatureSettings,
		WRITE_ONLY,
		EcoRework
	}
}
