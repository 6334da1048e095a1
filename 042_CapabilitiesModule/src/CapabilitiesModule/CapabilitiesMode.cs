namespace CapabilitiesModule
{
	/// <summary>
	/// The default value, zero, is Default; WelvilorOnly is the only other mode.
	/// </summary>
	public enum CapabilitiesMode
	{
		Default = 0,
		WelvilorOnly = 1,
		Initialize = Default,
		Safe = WelvilorOnly
	}
}
