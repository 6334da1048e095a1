/// <summary>
/// Handler of header version 3: the version 2 writer on its registry type.
/// </summary>
internal class SimpleResponseProcessor : DirtyByteWriterV2
{
	public SimpleResponseProcessor(INfcAdapter adapter, SignedIndexedRegistryExtension nfcDataStructureV3) : base(adapter, nfcDataStructureV3)
	{

	}
}
