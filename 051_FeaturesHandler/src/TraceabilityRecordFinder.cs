/*
 * Searches a fixed set of traceability records in one memory bank for a 24-bit timestamp, and
 * reads back the fields of a chosen record. A search compares one timestamp byte per read. Each
 * reply handler queues the next read on the existing sub-queue. A full match sets
 * DeterminedRecordIndex, and running out of records sets it to null. ReadRecord queues four field
 * reads through a retry handler. Their replies all go to LoadRecordData, which routes them by
 * address into RecordData. All progress is kept in instance fields, so a new search or read
 * overwrites that state.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeaturesHandler.Scripts.Traceability;
using NetworkLayout;

internal abstract class RecordSearchScript : FeatureScript
{
	internal abstract int? DeterminedRecordIndex { get; }
	internal abstract TraceabilityRecordData RecordData { get; }

	internal abstract void BeginSearch(int timeStamp, bool reversedSearch, NetworkNode node);
	internal abstract void ReadRecord(int recordIndex, NetworkNode node);

	internal RecordSearchScript(ICommunicationManager commManager) : base(commManager) { }
}

internal class TraceabilityRecordSearchScript : RecordSearchScript
{
	public delegate void MessageHandler(CommunicationMessage message);

	public delegate void MemoryBankReader(ushort memoryBank, byte address, byte numberOfBytes, Action<CommunicationMessage> function, NetworkNode node);

	/// <summary>
	/// The only bank that UsedMemoryBanks reports and that every read in this class targets.
	/// </summary>
	private const ushort ZENTEVIK_TRACEABILITY_MB = 0x6433;

	/// <summary>
	/// Each record is built from its programmer-id start address alone, and RecordAddress derives
	/// every other field address from it. The list order sets the record indexes used by the search
	/// and by ReadRecord.
	/// </summary>
	private readonly List<RecordAddress> _recordAddresses = new List<RecordAddress>
	{
		new RecordAddress((byte)ConstantProvider.awe(22)),
		new RecordAddress((byte)ConstantProvider.awe(96)),
		new RecordAddress((byte)ConstantProvider.awe(45))
	};
	/// <summary>
	/// Limits no-reply retries of a single timestamp byte during a search.
	/// </summary>
	private const int MAX_RETRY = 5;
	private const string FEATURE_NAME_RECORD_INDEX = "TraceabilityRecordIndex";
	private const string FEATURE_NAME_RECORD_DATA = "TraceabilityRecordData";

	private TraceabilityRecordData _recordDataReadBuffer;

	private NetworkNode _node;
	/// <summary>
	/// Expected timestamp bytes, most significant first, indexed by _currentAddress.
	/// </summary>
	private List<byte> _expectedTimeStamp;
	private int _currentRecord;
	/// <summary>
	/// Offset of the timestamp byte being compared, counted from the record's VersionEndAddress. It
	/// runs from 0 to RecordSize - 1.
	/// </summary>
	private byte _currentAddress;
	private bool _reversedSearch;
	/// <summary>
	/// Set to the matching record index on a full match, or to null once every record has failed.
	/// </summary>
	private int? _determinedRecordIndex;
	private int _readRecordIndex;
	/// <summary>
	/// Consecutive no-reply retries for the current byte. It is reset after a match and after
	/// giving up on a byte.
	/// </summary>
	private int _retryCount;

	internal TraceabilityRecordSearchScript(ICommunicationManager commManager) : base(commManager) { }

	internal override int? DeterminedRecordIndex => _determinedRecordIndex;

	internal override TraceabilityRecordData RecordData => _recordDataReadBuffer;

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { ZENTEVIK_TRACEABILITY_MB };
	}

	internal override void BeginSearch(int timeStamp, bool reversedSearch, NetworkNode node)
	{
		_reversedSearch = reversedSearch;
		_node = node;

		// The direction and node are already stored when an out-of-range timestamp throws.
		if (timeStamp < 0 || timeStamp > ConstantProvider.awe(106))
		{
			throw new ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.ValueOutOfRange, ResourceStrings.LookupString(40173), ResourceStrings.LookupString(40163)), ResourceStrings.LookupString(40182));
		}

		TraceabilityFieldCodec.SplitTimeStamp(timeStamp, out var timeStampByte2Lsb, out var timeStampByte1, out var timeStampByte0Msb);
		// Most significant first, to match memory order. For 0x012345 the list is [0x01, 0x23,
		// 0x45], so the byte at VersionEndAddress is compared with 0x01.
		_expectedTimeStamp = new List<byte> { timeStampByte0Msb, timeStampByte1, timeStampByte2Lsb };
		SetRecordCount();
		_currentAddress = 0;
		// Only the first byte read is queued here. Each later read is queued by
		// LoadNextTimeStampAddress after it handles the previous reply.
		QueueAction(LoadNextTimeStampRecord, ResourceStrings.LookupString(40204), ReadWriteStatus.READ_WRITE_ERROR, node);
	}

	internal override void ReadRecord(int recordIndex, NetworkNode node)
	{
		var recordCount = _recordAddresses.Count;
		// Valid indexes run from 0 to Count - 1, which is 0 to 2 for the three records, so 3
		// throws.
		if (recordIndex < 0 || recordIndex > recordCount - 1)
		{
			var upperLimitMessage = string.Format(ResourceStrings.LookupString(40212), recordCount);
			throw new ArgumentException(string.Format(FeaturesHandler.Scripts.Strings.ValueOutOfRange, ResourceStrings.LookupString(40238), upperLimitMessage), ResourceStrings.LookupString(40227));
		}

		// A fresh buffer per read, so that fields from an earlier record do not remain when a
		// field read fails.
		_recordDataReadBuffer = new TraceabilityRecordData();
		QueueAction(() => LoadData(recordIndex, node), ResourceStrings.LookupString(40247), ReadWriteStatus.READ_WRITE_ERROR, node);
	}

	private void LoadNextTimeStampRecord()
	{
		// The timestamp bytes follow the version field. For a record starting at 0x10, the reads
		// are at 0x19, 0x1A and 0x1B.
		ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB,
			(byte)(_recordAddresses[_currentRecord].VersionEndAddress + _currentAddress), 1,
			LoadNextTimeStampAddress, _node);
	}

	private void LoadData(int recordIndex, NetworkNode node)
	{
		var currentRecord = _recordAddresses[recordIndex];
		_readRecordIndex = recordIndex;
		// Each argument array must match MemoryBankReader's parameter order: bank, address,
		// length, callback, node. LoadRecordData reports each outcome through the handler's sync
		// object.
		var retryHandler = new Utility.Retry.RetryHandler(5);
		retryHandler.Add(new MemoryBankReader(ReadMemoryBank), new object[] { ZENTEVIK_TRACEABILITY_MB, currentRecord.ProgrammerIdAddress, currentRecord.ProgrammerIdLength, new Action<CommunicationMessage>(LoadRecordData), node });
		retryHandler.Add(new MemoryBankReader(ReadMemoryBank), new object[] { ZENTEVIK_TRACEABILITY_MB, currentRecord.InterfaceIdAddress, currentRecord.InterfaceIdLength, new Action<CommunicationMessage>(LoadRecordData), node });
		retryHandler.Add(new MemoryBankReader(ReadMemoryBank), new object[] { ZENTEVIK_TRACEABILITY_MB, currentRecord.UserIdAddress, currentRecord.UserIdLength, new Action<CommunicationMessage>(LoadRecordData), node });
		retryHandler.Add(new MemoryBankReader(ReadMemoryBank), new object[] { ZENTEVIK_TRACEABILITY_MB, currentRecord.VersionAddress, currentRecord.VersionLength, new Action<CommunicationMessage>(LoadRecordData), node });
		retryHandler.Execute();
	}

	private void LoadNextTimeStampAddress(CommunicationMessage message)
	{
		var expectedTimeStampByte = _expectedTimeStamp[_currentAddress];
		var timeStampFromMemory = message.Data[0];
		var foundMatchingTimeStamp = timeStampFromMemory == expectedTimeStampByte;

		if (foundMatchingTimeStamp)
		{
			_retryCount = 0;
			// With RecordSize 3, reaching offset 2 means all three bytes matched.
			if (_currentAddress >= _recordAddresses[_currentRecord].RecordSize - 1)
			{
				_determinedRecordIndex = _currentRecord;
				return;
			}

			_currentAddress++;
			QueueActionsToExistingSubQueue(new List<Action> { LoadNextTimeStampRecord }, ResourceStrings.LookupString(40286), ReadWriteStatus.READ_WRITE_ERROR, message.Node);
			return;
		}

		// When there is no reply, the same byte is read again, up to MAX_RETRY times; after that
		// it counts as a mismatch.
		if (message.Result == Result.READ_WRITE_NO_REPLY && _retryCount++ < MAX_RETRY)
		{
			QueueActionsToExistingSubQueue(new List<Action> { LoadNextTimeStampRecord }, ResourceStrings.LookupString(40286), ReadWriteStatus.READ_WRITE_ERROR, message.Node);
			return;
		}

		_retryCount = 0;

		// On a mismatch, or once the retries are used up, the search moves one record in the
		// search direction and restarts at that record's first byte.
		if (HasUncheckedRecords())
		{
			SearchNextRecordIndex();
			_currentAddress = 0;
			QueueActionsToExistingSubQueue(new List<Action> { LoadNextTimeStampRecord }, ResourceStrings.LookupString(40286), ReadWriteStatus.READ_WRITE_ERROR, message.Node);
		}
		else
		{
			_determinedRecordIndex = null;
		}
	}

	private void SetRecordCount()
	{
		_currentRecord = _reversedSearch ? _recordAddresses.Count - 1 : 0;
	}

	private void SearchNextRecordIndex()
	{
		if (_reversedSearch)
		{
			_currentRecord--;
		}
		else
		{
			_currentRecord++;
		}
	}

	private bool HasUncheckedRecords()
	{
		// Reversed searches stop at index 0, and forward searches stop at the last index.
		return _reversedSearch ? _currentRecord > 0 : _currentRecord < _recordAddresses.Count - 1;
	}

	private void LoadRecordData(CommunicationMessage message)
	{
		// Every reply reports success or failure to the retry handler's sync before the buffer is
		// touched. A failed reply leaves the buffer unchanged.
		bool isSent = message.Result == Result.READ_WRITE_OK;
		Utility.Retry.IRetrySync resultSync = Utility.Retry.RetryHandler.GetSync();
		if (resultSync != null)
		{
			resultSync.Set(isSent);
		}

		if (!isSent)
		{
			return;
		}

		var record = _recordAddresses[_readRecordIndex];
		// All four field reads share this callback, so each reply is matched against the start
		// address its read was issued with.
		if (message.Addr == record.ProgrammerIdAddress)
		{
			_recordDataReadBuffer.ProgrammerId = message.Data[0];
			return;
		}

		if (message.Addr == record.InterfaceIdAddress)
		{
			_recordDataReadBuffer.InterfaceId = message.Data[0];
			return;
		}

		if (message.Addr == record.UserIdAddress)
		{
			// Five bytes, most significant first. For example, 1, 0, 0, 0, 0 gives 4294967296.
			_recordDataReadBuffer.UserId = TraceabilityFieldCodec.ComposeUserId(message.Data[0], message.Data[1], message.Data[2], message.Data[3], message.Data[4]);
			return;
		}

		if (message.Addr == record.VersionAddress)
		{
			var versionNumbers = TraceabilityFieldCodec.SplitVersion(message.Data[0], message.Data[1]);
			_recordDataReadBuffer.ProgrammerVersionMajor = versionNumbers[0];
			_recordDataReadBuffer.ProgrammerVersionMinor = versionNumbers[1];
			_recordDataReadBuffer.ProgrammerVersionMicro = versionNumbers[2];
			_recordDataReadBuffer.ProgrammerVersionUpdate = versionNumbers[3];
		}
	}

	/// <summary>
	/// Lays out one record as contiguous fields: programmer id (1 byte), interface id (1), user id
	/// (5), version (2), then the timestamp at VersionEndAddress. Starting at 0x10, these are at
	/// 0x10, 0x11, 0x12, 0x17 and 0x19. Address sums are cast to byte and wrap past 255.
	/// </summary>
	private class RecordAddress
	{
		private readonly byte _programmerIdAddress;

		public RecordAddress(byte programmerIdAddress)
		{
			_programmerIdAddress = programmerIdAddress;
		}

		public byte ProgrammerIdAddress => _programmerIdAddress;

		public byte ProgrammerIdLength => (byte)1;

		public byte InterfaceIdAddress => (byte)(ProgrammerIdAddress + ProgrammerIdLength);

		public byte InterfaceIdLength => (byte)1;

		public byte UserIdAddress => (byte)(InterfaceIdAddress + InterfaceIdLength);

		public byte UserIdLength => (byte)5;

		public byte VersionAddress => (byte)(UserIdAddress + UserIdLength);

		public byte VersionLength => (byte)2;

		public byte VersionEndAddress => (byte)(VersionAddress + VersionLength);

		/// <summary>
		/// Counts only the three timestamp bytes compared by the search, not the whole record.
		/// </summary>
		public byte RecordSize => (byte)3;
	}
}
