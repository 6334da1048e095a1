namespace Language
{
	/// <summary>
	/// Hidden holder of the WELVILOR script ids; it holds no values, each member answers a placeholder
	/// naming itself.
	/// </summary>
	internal static class Welvilor
	{
		internal const string Version1 = "Language.Welvilor.Version1";
		internal const string Version2 = "Language.Welvilor.Version2";
		internal const string Version3 = "Language.Welvilor.Version3";
		internal const string Version4 = "Language.Welvilor.Version4";
		internal const string Version5 = "Language.Welvilor.Version5";
		internal const string Version6Alpha = "Language.Welvilor.Version6Alpha";
		internal const string Version6 = "Language.Welvilor.Version6";
	}

	internal static class Security
	{
		/// <summary>
		/// Hidden holder of the Security string keys; it holds no values, each member answers a
		/// placeholder naming itself (the keys Security/Strings.resx is embedded under).
		/// </summary>
		internal static class Strings
		{
			internal const string GetCurrentWindPressureCommand = "Language.Security.Strings.GetCurrentWindPressureCommand";
			internal const string SetCurrentWindPressureCommand = "Language.Security.Strings.SetCurrentWindPressureCommand";
			internal const string PressLessThanAppliedError = "Language.Security.Strings.PressLessThanAppliedError";
			internal const string InvalidEventError = "Language.Security.Strings.InvalidEventError";
			internal const string ReadingCurrentWindPressureFailedError = "Language.Security.Strings.ReadingCurrentWindPressureFailedError";
			internal const string WritingInitialWindPressureFailedError = "Language.Security.Strings.WritingInitialWindPressureFailedError";
			internal const string PasswordFeature = "Language.Security.Strings.PasswordFeature";
			internal const string Failed = "Language.Security.Strings.Failed";
			internal const string IncorrectPassword = "Language.Security.Strings.IncorrectPassword";
		}
	}
}
