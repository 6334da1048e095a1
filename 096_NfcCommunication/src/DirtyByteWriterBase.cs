/// <summary>
/// Base of the handlers of header versions 2 to 5, which write the dirty bytes of the banks
/// written in a session to the tag.
/// </summary>
internal abstract class DirtyByteWriterBase : NfcMemoryBankBase
{
	/// <summary>
	/// Block address of the dirty bytes
	/// </summary>
	private const int MO_DIRTY_BYTES_BLOCK_ADDRESS = 63;

	private readonly INfcAdapter _adapter;

	protected DirtyByteWriterBase(INfcAdapter adapter, MemoryBankRegistry nfcDataStructure) : base(adapter, nfcDataStructure)
	{
		_adapter = adapter;
	}

	/// <summary>
	/// Writes the dirty bytes to their block on the tag.
	/// </summary>
	protected NfcCommunication.CommunicationResult WriteDirtyBytes(byte[] dirtyBytes)
	{
		var written = NfcBlockHelper.WriteBlocks(MO_DIRTY_BYTES_BLOCK_ADDRESS, 1, dirtyBytes, _adapter);
		return new NfcCommunication.CommunicationResult(written ? NfcCommunication.ResultValue.Success : NfcCommunication.ResultValue.InvalidParameter, dirtyBytes);
	}
}
