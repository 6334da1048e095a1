namespace CapabilitiesModule
{
	/// <summary>
	/// Message fields of the access mechanism request, read as the address and the byte count of
	/// the read. The request type is the reader's ACCESS_MECH_BYTE; no file gives the message
	/// class, so it keeps the enum's first value.
	/// </summary>
	internal enum Properties : byte
	{
		ACCESS_MECH_MSG_CLASS,
		ACCESS_MECH_REQUEST_TYPE = 7
	}
}
