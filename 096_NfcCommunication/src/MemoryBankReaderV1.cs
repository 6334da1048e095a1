/*
 * Binds memory-bank lookups to an IndexedRegistry: writing banks does nothing and succeeds, and
 * index lookup returns each known bank's Size.
 */
using System.Collections.Generic;

internal sealed class MemoryBankReaderV1 : NfcMemoryBankBase
{
	private readonly IndexedRegistry _nfcDataStructureV1;

	public MemoryBankReaderV1(INfcAdapter adapter, IndexedRegistry nfcDataStructureV1) : base(adapter, nfcDataStructureV1)
	{
		_nfcDataStructureV1 = nfcDataStructureV1;
		BankBaseAddress = NfcNativeConstants.qy(1);
	}

	/// <summary>
	/// Ignores the list, even when null or empty, and returns Success without using the adapter.
	/// </summary>
	internal override NfcCommunication.CommunicationResult WriteBanks(List<ushort> memoryBankIds)
	{
		return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Success);

	}

	internal override NfcCommunication.CommunicationResult GetChainedMemoryBankIndices(IEnumerable<ushort> memoryBankIds,
		out List<int> indices)
	{
		indices = new List<int>();

		//For each requested memory bank.
		foreach (var id in memoryBankIds)
		{
			//Get information about the memory bank.
			MemoryBank memoryBankInformation;
			// Unknown IDs are skipped, so indices can be shorter than the input while the result
			// stays Success.
			if (_nfcDataStructureV1.TryGetMemoryBank(id, out memoryBankInformation))
			{
				indices.Add(memoryBankInformation.Size);
			}
			else
			{
				//Invalid ID.
				continue;
			}
		}

		return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Success);
	}
	
}
