/// <summary>
/// Reuses the V4 dirty-bit flow unchanged, with a PayloadRegistryExtension as its registry.
/// </summary>
internal class DirtyByteWriterV5 : DirtyByteWriterV4
{
	public DirtyByteWriterV5(INfcAdapter adapter, PayloadRegistryExtension nfcDataStructureV5) : base(adapter, nfcDataStructureV5)
	{

	}
}
