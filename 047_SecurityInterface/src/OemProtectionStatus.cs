namespace SecurityInterface
{
	/// <summary>
	/// Result of setting or verifying an OEM password. The strategies report SET, NOT_SET,
	/// NOT_EXIST and UNKNOWN, the activities read Success, NotApplicable, Cancel and Exit; names
	/// of the same meaning share a value.
	/// </summary>
	public enum OemProtectionStatus
	{
		Success,
		SET = Success,

		/// <summary>The device has no password set, so none is needed.</summary>
		NotApplicable,
		NOT_SET = NotApplicable,

		Cancel,
		Exit,

		/// <summary>The device could not be read or written.</summary>
		UNKNOWN,

		/// <summary>The password does not match or does not exist.</summary>
		NOT_EXIST
	}
}
