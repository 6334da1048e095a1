using Utility;

namespace NetworkLayout
{
	/// <summary>
	/// Supported status of a node.
	/// </summary>
	public enum SupportStatus
	{
		/// <summary>
		/// Explicit zero makes Supported the default value of an uninitialised field.
		/// </summary>
		Supported = 0,
		PotentiallyUnsupported,
		Unsupported,
		August2016
	}

	/// <summary>
	/// Types of UUID.
	/// </summary>
	public enum UidType
	{
		/// <summary>
		/// None is zero, so an unset UidType reads as no identifier.
		/// </summary>
		None = 0,
		Unset = None,
		ProcessorUid,
		NfcUid,
		LumiluxNfc = NfcUid,
		MacAddress,
		WirelessControllerMac = MacAddress,
		ConnectedFactoryUuid,
		WirelessTag
	}
}
