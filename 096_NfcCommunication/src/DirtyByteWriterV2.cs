using System;
using System.Collections.Generic;
using System.Linq;


internal class DirtyByteWriterV2 : DirtyByteWriterBase
{
	private const int NUMBER_OF_DIRTY_BYTES = 4;
	private readonly SignedIndexedRegistry _nfcDataStructureV2;

	internal DirtyByteWriterV2(INfcAdapter adapter, SignedIndexedRegistry nfcDataStructureV2) : base(adapter, nfcDataStructureV2)
	{
		_nfcDataStructureV2 = nfcDataStructureV2;
	}

	internal override NfcCommunication.CommunicationResult WriteBanks(List<ushort> memoryBankIds)
	{
		if (memoryBankIds == null)
		{
			throw new ArgumentNullException(nameof(memoryBankIds));
		}

		//If a DataDirty property has not been specified, then return.
		if (!(memoryBankIds.Any()))
		{
			return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.Success);
		}

		//Get the index of all chained memory bank. That list represent the bit index of the dirty byte.
		List<int> dirtyBitIndexes;
		var bitsSet = GetChainedMemoryBankIndices(memoryBankIds, out dirtyBitIndexes);

		if (bitsSet.Result != NfcCommunication.ResultValue.Success)
		{
			return bitsSet;
		}

		//If some chained memory bank where not linked in the structure (missing MBIndex in XML or invalid index.)
		if (dirtyBitIndexes.Count < memoryBankIds.Count)
		{
			// Unknown ids are skipped during lookup, so a shorter index list is the only sign of
			// one; nothing is sent to the device then.
			return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.InvalidArgument);
		}
		
		//Set bit for each chained memory bank
		foreach (var bitIndex in dirtyBitIndexes)
		{
			// Each index splits into a byte chosen by integer division, counted down from a fixed
			// base, and a bit within that byte.
			var dirtyByte = NfcNativeConstants.qy(1) - bitIndex / NfcNativeConstants.qy(10);

			if (dirtyByte < NfcNativeConstants.qy(3))
			{
				// An index beyond the array throws instead of returning a failure result.
				throw new InvalidOperationException(string.Format(NfcCommunication.Strings.LocalizedText02, bitIndex));
			}
			else
			{
				var dirtyBitPosition = bitIndex % NfcNativeConstants.qy(10);
				_nfcDataStructureV2.DirtyBytesToSet[dirtyByte] |= (byte)(NfcNativeConstants.qy(4) << (dirtyBitPosition & NfcNativeConstants.qy(38)));

			}

		}

			//Actually set the dirty bits.			
		var result = WriteDirtyBytes(_nfcDataStructureV2.DirtyBytesToSet);

				//If the operation is successfull, reset the dirty bit array.
		if (result.Result == NfcCommunication.ResultValue.Success)
		{
			// Bits are OR-ed into the existing array, so on failure they stay set and a retry
			// resends them along with new ones.
			_nfcDataStructureV2.DirtyBytesToSet = new byte[NfcNativeConstants.qy(2)];
		}
				
		return result;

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
			if (_nfcDataStructureV2.TryGetMemoryBank(id, out memoryBankInformation))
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
