using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Same flow as the V2 writer, except bits go into DirtyBytesToSet and each bit index comes from the
/// bank's SlotIndex.
/// </summary>
internal class DirtyByteWriterV4 : DirtyByteWriterBase
{
	private const int NUMBER_OF_DIRTY_BYTES = 4;
	private readonly PayloadRegistry _nfcDataStructureV4;

	internal DirtyByteWriterV4(INfcAdapter adapter, PayloadRegistry nfcDataStructureV4) : base(adapter, nfcDataStructureV4)
	{
		_nfcDataStructureV4 = nfcDataStructureV4;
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
			// An empty request sends nothing and still reports success.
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
			// one.
			return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.InvalidArgument);
		}

		//Set bit for each chained memory bank
		foreach (var bitIndex in dirtyBitIndexes)
		{
			var dirtyByte = NfcNativeConstants.qy(1) - bitIndex / NfcNativeConstants.qy(10);

			if (dirtyByte < NfcNativeConstants.qy(3))
			{
				throw new InvalidOperationException(string.Format(NfcCommunication.Strings.LocalizedText02, bitIndex));
			}
			else
			{
				var dirtyBitPosition = bitIndex % NfcNativeConstants.qy(10);
				_nfcDataStructureV4.DirtyBytesToSet[dirtyByte] |= (byte)(NfcNativeConstants.qy(4) << (dirtyBitPosition & NfcNativeConstants.qy(38)));

			}

		}

		//Actually set the dirty bits.			
		var result = WriteDirtyBytes(_nfcDataStructureV4.DirtyBytesToSet);

		//If the operation is successfull, reset the dirty bit array.
		if (result.Result == NfcCommunication.ResultValue.Success)
		{
			// Replaced only after a successful write; on failure the OR-ed bits remain and are
			// resent with the next request.
			_nfcDataStructureV4.DirtyBytesToSet = new byte[NfcNativeConstants.qy(2)];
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
			if (_nfcDataStructureV4.TryGetMemoryBank(id, out memoryBankInformation))
			{
				if (memoryBankInformation.SlotIndex != null)
				{
					indices.Add((int)memoryBankInformation.SlotIndex);
				}
				else
				{
					// A known bank without a SlotIndex fails the whole request at once; WriteBanks
					// returns this result before any bit is set.
					return new NfcCommunication.CommunicationResult(NfcCommunication.ResultValue.InvalidArgument);
				}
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
