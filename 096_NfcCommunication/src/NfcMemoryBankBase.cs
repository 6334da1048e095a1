using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using CapabilitiesModule;
using DeviceLayerInterface;
using NfcCommunication;
using Utility;

internal abstract class NfcMemoryBankBase : IDisposable
{
    #region CONSTANTS

    /// <summary>
    /// Block address of the dirty bytes
    /// </summary>
    private const Int32 MO_DIRTY_BYTES_BLOCK_ADDRESS = 63;

    /// <summary>
    /// Address of the memory bank length
    /// </summary>
    private const Int32 MEMORYBANK_LENGTH_ADDRESS = 0;

    /// <summary>
    /// Address of the memory bank checksum
    /// </summary>
    private const Int32 CHECKSUM_ADDRESS = 1;

    /// <summary>
    /// Address of the memory bank lock byte
    /// </summary>
    private const Int32 LOCKBYTE_ADDRESS = 2;

    /// <summary>
    /// Address of the memory bank version
    /// </summary>
    private const Int32 MEMORYBANK_VERSION_ADDRESS = 3;

    /// <summary>
    /// Address of the DALI version in the special memory bank
    /// </summary>
    private const Int32 DALI_MB_VERSION_ADDRESS = 1;

    /// <summary>
    /// Lockbyte unlock value
    /// </summary>
    private const Byte UNLOCKED_VALUE = 85;

    /// <summary>
    /// Special memory bank number
    /// </summary>
    private const Int32 SPECIAL_MB = 256;

    #endregion CONSTANTS

    #region ACCESSORS

    /// <summary>
    /// Base address of the memory banks
    /// </summary>
    private Int32 _bankBaseAddress;

    /// <summary>
    /// Base address of the memory banks
    /// </summary>
    protected Int32 BankBaseAddress { get { return this._bankBaseAddress; } set { this._bankBaseAddress = value; } }

    #endregion ACCESSORS

    #region MEMBERS

    /// <summary>
    /// Device layer instance to communicate with Nfc device
    /// </summary>
    private readonly INfcAdapter _adapter;

    // Cache to store memory bank information: 
    // MemoryBank may be required in multiple steps, read it once to prevent multiple NFC operation
    private readonly MemoryBankRegistry _nfcDataStructure;

    #endregion MEMBERS

    #region EVENTS

    /// <summary>
    /// Event that is fired when reading the WELVILOR capabilities is complete
    /// </summary>
    private EventHandler<StatusEventArgs> ReadWelvilorCapabilitiesDone;

    /// <summary>
    /// Thread-safe event accessor for ReadWelvilorCapabilitiesDone
    /// </summary>
    public event EventHandler<StatusEventArgs> WelvilorCapabilitiesDone
    {
        add
        {
            EventHandler<StatusEventArgs> previousEvent;
            EventHandler<StatusEventArgs> currentEvent = this.ReadWelvilorCapabilitiesDone;
            do
            {
                previousEvent = currentEvent;
                EventHandler<StatusEventArgs> newEvent = (EventHandler<StatusEventArgs>)Delegate.Combine(previousEvent, value);
                // Lock-free add. If another thread changed the field between the read and
                // CompareExchange, the loop retries with the newer delegate, so no subscription is
                // lost.
                currentEvent = Interlocked.CompareExchange<EventHandler<StatusEventArgs>>(ref this.ReadWelvilorCapabilitiesDone,
                                                                                          newEvent,
                                                                                          previousEvent);
            }
            while (currentEvent != previousEvent);
        }

        remove
        {
            EventHandler<StatusEventArgs> previousEvent;
            EventHandler<StatusEventArgs> currentEvent = this.ReadWelvilorCapabilitiesDone;
            do
            {
                previousEvent = currentEvent;
                // Delegate.Remove yields null once the last handler is gone, and the null is
                // stored through the same compare-and-swap retry.
                EventHandler<StatusEventArgs> newEvent = (EventHandler<StatusEventArgs>)Delegate.Remove(previousEvent, value);
                currentEvent = Interlocked.CompareExchange<EventHandler<StatusEventArgs>>(ref this.ReadWelvilorCapabilitiesDone,
                                                                                          newEvent,
                                                                                          previousEvent);
            }
            while (currentEvent != previousEvent);
        }
    }

    #endregion EVENTS

    #region constructor        

    protected NfcMemoryBankBase(INfcAdapter adapter, MemoryBankRegistry nfcDataStructure)
    {
        this._adapter = adapter;
        this._nfcDataStructure = nfcDataStructure;
        // The adapter is initialized in the base constructor, before any derived constructor body
        // runs, so derived fields are not yet set at this point.
        this._adapter.Initialize();
    }

    #endregion constructor

    #region METHODS

    internal abstract CommunicationResult WriteBanks(List<UInt16> memoryBankIds);

    internal abstract CommunicationResult GetChainedMemoryBankIndices(IEnumerable<UInt16> memoryBankIds, out List<Int32> indices);

    /// <summary>
    /// Handler for WELVILOR Service Reset event
    /// </summary>
    /// <param name="node">node</param>
    /// <param name="status">status</param>
    /// <remarks>This function is fired after service reset</remarks>
    public virtual void HandleNodeStatus(NetworkNode node, ReadWriteStatus status)
    {
        // The node and status are not used. Every call raises the completion event with the same
        // arguments.
        this.OnReadWelvilorCapabilitiesComplete(this, new WelvilorInitializeEventArgs(true, null, false));
    }

    /// <summary>
    /// Disposes the instance
    /// </summary>
    public virtual void Dispose() { }

    /// <summary>
    /// Memory read support
    /// </summary>
    /// <param name="memoryBankId">memory bank that needs to be read</param>
    /// <param name="address">address where reading should begin</param>
    /// <param name="numberOfBytes">number of bytes that needs to be read</param>
    /// <returns>CommunicationResult</returns>
    internal CommunicationResult ReadMemory(UInt16 memoryBankId, Byte address, Byte numberOfBytes)
    {
        // Zero-length reads are rejected with an empty data array.
        if (numberOfBytes == 0)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, new Byte[numberOfBytes]);
        }
        MemoryBank memoryBankToRead;
        if (!this._nfcDataStructure.TryGetMemoryBank(memoryBankId, out memoryBankToRead))
        {
            return new CommunicationResult(ResultValue.NotSupported, new Byte[numberOfBytes]);
        }
        Int32 startAddress, pageOffset, numberOfBytesToRead, startMemoryBankAddress;
        if (memoryBankId == SPECIAL_MB)
        {
            // Header fields are single bytes, so a multi-byte read that starts on one is rejected
            // instead of being spread across the header.
            if ((address == MEMORYBANK_LENGTH_ADDRESS || address == DALI_MB_VERSION_ADDRESS || address == LOCKBYTE_ADDRESS) && numberOfBytes > 1)
            {
                return new CommunicationResult(ResultValue.InvalidParameter, new Byte[numberOfBytes]);
            }
        }
        else
        {
            if ((address == MEMORYBANK_LENGTH_ADDRESS || address == CHECKSUM_ADDRESS || address == LOCKBYTE_ADDRESS || address == MEMORYBANK_VERSION_ADDRESS) && numberOfBytes > 1)
            {
                return new CommunicationResult(ResultValue.InvalidParameter, new Byte[numberOfBytes]);
            }
        }

        if (memoryBankId != SPECIAL_MB)
        {
            // Addresses 0-3 of normal banks are answered from the cached MemoryBank without any
            // NFC operation.
            if (IsHeaderAddress(address, false))
            {
                return ReadHeader(address, memoryBankToRead);
            }
        }
        if (memoryBankId == SPECIAL_MB)
        {
            if (IsHeaderAddress(address, true) && numberOfBytes == 1)
            {
                return ReadDaliHeader(address, memoryBankToRead);
            }
        }

        // Type acts as the bank length here, as ReadHeader shows. Only the start address is
        // checked against it.
        if (memoryBankToRead.Type < address)
        {
            return new CommunicationResult(ResultValue.NotSupported, new Byte[numberOfBytes]);
        }

        Byte memoryBankAbsoluteAddress = GetRelativeAddress(address, memoryBankId == SPECIAL_MB);
        startMemoryBankAddress = memoryBankToRead.Offset + memoryBankAbsoluteAddress;

        startAddress = NfcBlockHelper.ComputeBlockIndex(startMemoryBankAddress, out pageOffset);
        numberOfBytesToRead = NfcBlockHelper.ComputeByteSpan(pageOffset, numberOfBytes);
        Byte[] readPageData;
        Boolean success = NfcBlockHelper.ReadBlocks(startAddress,
                                                    numberOfBytesToRead,
                                                    out readPageData,
                                                    this._adapter);
        if (!success)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, new Byte[numberOfBytes]);
        }

        Byte[] data = new Byte[numberOfBytes];
        // The blocks begin at a block boundary, so the caller's bytes start pageOffset bytes into
        // the buffer.
        Array.Copy(readPageData, pageOffset, data, 0, numberOfBytes);
        return new CommunicationResult(ResultValue.Success, data);
    }

    /// <summary>
    /// Memory write support
    /// </summary>
    /// <param name="memoryBankId">memory bank that needs to be written</param>
    /// <param name="address">address where writing should begin</param>
    /// <param name="data">data that needs to be written</param>
    /// <returns>CommunicationResult</returns>
    internal CommunicationResult WriteMemory(UInt16 memoryBankId, Byte address, Byte[] data)
    {
        Int32 startAddress, pageOffset, numberOfBytesToWrite, startMemoryBankAddress;

        // For the special bank, length and DALI version (addresses 0 and 1) are read-only. For
        // other banks, length, checksum and version (0, 1, 3) are read-only.
        if (memoryBankId == SPECIAL_MB)
        {
            if (address == MEMORYBANK_LENGTH_ADDRESS || address == DALI_MB_VERSION_ADDRESS)
            {
                return new CommunicationResult(ResultValue.InvalidParameter, data);
            }
        }
        else if (address == MEMORYBANK_VERSION_ADDRESS || address == MEMORYBANK_LENGTH_ADDRESS || address == CHECKSUM_ADDRESS)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, data);
        }

        // The lock byte is not written to the tag
        if (address == LOCKBYTE_ADDRESS)
        {
            return new CommunicationResult(ResultValue.Success, data);
        }

        if (!this._nfcDataStructure.TryGetMemoryBank(memoryBankId, out MemoryBank memoryBankToWrite))
        {
            return new CommunicationResult(ResultValue.InvalidParameter, data);
        }

        Byte memoryBankAbsoluteAddress = GetRelativeAddress(address, memoryBankId == SPECIAL_MB);
        startMemoryBankAddress = memoryBankToWrite.Offset + memoryBankAbsoluteAddress;
        startAddress = NfcBlockHelper.ComputeBlockIndex(startMemoryBankAddress, out pageOffset);
        numberOfBytesToWrite = NfcBlockHelper.ComputeByteSpan(pageOffset, data.Length);

        Byte[] readPageData;
        Boolean success = NfcBlockHelper.ReadBlocks(startAddress,
                                                    numberOfBytesToWrite,
                                                    out readPageData,
                                                    this._adapter);
        if (!success)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, readPageData);
        }
        // Copy application data to the read data buffer
        Array.Copy(data, 0, readPageData, pageOffset, data.Length);
        // Write to NFC Tag
        success = NfcBlockHelper.WriteBlocks(startAddress,
                                             numberOfBytesToWrite,
                                             readPageData,
                                             this._adapter);
        var result = success ? ResultValue.Success : ResultValue.InvalidParameter;

        // Return
        return new CommunicationResult(result, readPageData);
    }

    /// <summary>
    /// Writes the Dirty bytes for the requested memory banks
    /// </summary>
    /// <param name="memoryBankIds">MBs for which the Dirty bytes need to be written</param>
    /// <returns>A CommunicationResult that contains the dirty bytes that were written</returns>
    /// <remarks>Valid value for Dirty bytes is '0'</remarks>
    internal CommunicationResult ReadMemoryBanks(List<UInt16> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException("memoryBankIds is null");
        }

        // An empty list returns Success with a null payload and never touches the tag.
        if (!memoryBankIds.Any()) return new CommunicationResult(ResultValue.Success, null); // Early exit
        const Boolean settingDirtyBytesToZero = false;
        // Clears the dirty bits of the requested banks in the cache, then flushes them. Banks left
        // cleared are later reported by TryGetInvalidMemoryBanks.
        var result = this.UpdateDirtyBytes(null, memoryBankIds, settingDirtyBytesToZero /* The valueToSet byte to 0 */);
        if (result.Result == ResultValue.Success)
        {
            // Flush only if we are successful
            result = this.FlushDirtyBytes();
        }

        return result;
    }

    /// <summary>
    /// Writes the Dirty bytes for the requested memory banks
    /// </summary>
    /// <param name="allWritableMemoryBanks">All Memorybanks are being configured</param>
    /// <param name="memoryBankIds">MBs for which the Dirty bytes need to be written</param>
    /// <returns>A CommunicationResult that contains the dirty bytes that were written</returns>
    /// <remarks>Valid value for Dirty bytes is '1'</remarks>
    internal CommunicationResult WriteMemoryBanks(List<UInt16> allWritableMemoryBanks, List<UInt16> memoryBankIds)
    {
        if (memoryBankIds == null)
        {
            throw new ArgumentNullException("memoryBankIdsToSet is null");
        }

        // An empty list returns Success with a null payload and never touches the tag.
        if (!memoryBankIds.Any()) return new CommunicationResult(ResultValue.Success, null); // Early exit
        const Boolean settingDirtyBytesToOne = true;
        // Sets the dirty bits of the requested banks, which CheckDirtyBytes treats as the valid
        // state.
        var result = this.UpdateDirtyBytes(allWritableMemoryBanks, memoryBankIds, settingDirtyBytesToOne /* The valueToSet byte to 1 */);
        if (result.Result == ResultValue.Success)
        {
            // Flush only if we are successful
            result = this.FlushDirtyBytes();
        }

        return result;
    }

    /// <summary>
    /// Checks the cached Dirty bytes
    /// </summary>
    /// <param name="invalidMemorybankIds">out param for invalid memory banks</param>
    /// <returns>if the dirty bytes are in valid state, it returns true, otherwise it returns false</returns>
    internal Boolean TryGetInvalidMemoryBanks(out List<UInt16> invalidMemorybankIds)
    {
        invalidMemorybankIds = new List<UInt16>();
        var dirtyBytesValidity = CheckDirtyBytes();
        var isDirtyBytesValid = dirtyBytesValidity.Item1;
        if (!isDirtyBytesValid)
        {
            invalidMemorybankIds = FindInvalidMemoryBankIds(this._nfcDataStructure.DirtyBytes);
        }
        // Returns false whenever a dirty bit is cleared, whatever the parity. When all bits are
        // set, the result is the parity check. The out list is empty unless some bit is cleared.
        return isDirtyBytesValid != false ? dirtyBytesValidity.Item2 : false;
    }

    /// <summary>
    /// Returns the MB version info, if the MB is being implemented by the gateway
    /// </summary>
    /// <param name="memoryBankId">Memory bank ID for which the version info is being read</param>
    /// <param name="majorVersion">memory bank major version</param>
    /// <param name="minorVersion">memory bank minor version</param>
    /// <returns>Returns the result of Communication operation</returns>
    internal CommunicationResult GetVersion(UInt16 memoryBankId, out Byte majorVersion, out Byte minorVersion)
    {
        majorVersion = 0;
        minorVersion = 0;
        MemoryBank memoryBank;
        if (!this._nfcDataStructure.TryGetMemoryBank(memoryBankId, out memoryBank))
        {
            return new CommunicationResult(ResultValue.InvalidParameter, null);
        }
        // Major comes from Access and minor from Type, matching what the header reads return.
        majorVersion = memoryBank.Access;
        minorVersion = memoryBank.Type;
        return new CommunicationResult(ResultValue.Success, null);
    }

    /// <summary>
    /// Raises the event for completed reading of the WELVILOR capabilities.
    /// </summary>
    protected virtual void OnReadWelvilorCapabilitiesComplete(object sender, StatusEventArgs eventArgs)
    {
        // The local copy keeps a concurrent removal from turning the field null between the check
        // and the call.
        EventHandler<StatusEventArgs> tempEvent = this.ReadWelvilorCapabilitiesDone;
        if (tempEvent != null)
        {
            tempEvent(sender, eventArgs);
        }
    }

    /// <summary>
    /// Convert a memory bank address to the address relative to the memory bank data
    /// </summary>
    /// <param name="address">Supported memory bank address</param>
    /// <param name="isDaliSpecMb">Specifies whether the read command is for Dali Spec MB</param>
    /// <returns>Relative address</returns>
    protected Byte GetRelativeAddress(Byte address, Boolean isDaliSpecMb)
    {
        // Normal-bank addresses below the base fall in the header and cannot be mapped to data.
        if (!isDaliSpecMb && address < this.BankBaseAddress)
        {
            throw new ArgumentOutOfRangeException("address", string.Format(NfcCommunication.Strings.LocalizedText01, string.Format("0x{0:X2}", this.BankBaseAddress)));
        }

        // The special bank's data is offset by 3 and other banks by BankBaseAddress. For example,
        // with BankBaseAddress 4, address 6 maps to 2, and in the special bank address 5 maps to
        // 2.
        return isDaliSpecMb ? (Byte)(address - MEMORYBANK_VERSION_ADDRESS) : (Byte)(address - this.BankBaseAddress);
    }

    #endregion METHODS

    #region HELPER METHODS

    /// <summary>
    /// Helper method that writes the dirty bytes either to 0 or 1 depending on the valueToSet
    /// </summary>
    /// <param name="allWritableMemoryBanks">all available memory banks</param>
    /// <param name="memoryBanksToWriteForMultiOneDirtyBits">Memory banks for which the dirty bytes needs be updated</param>
    /// <param name="valueToSet">value the dirty bits of the memory banks are set to</param>
    /// <returns>CommunicationResult with the program state</returns>
    private CommunicationResult UpdateDirtyBytes(List<UInt16> allWritableMemoryBanks, IEnumerable<UInt16> memoryBanksToWriteForMultiOneDirtyBits, Boolean valueToSet)
    {
        // Materializes the input once, so WriteDirtyBytes and the count check see the same
        // sequence. An existing IList is reused as is.
        var memoryBanksForMultiDotOneDirtyBits = memoryBanksToWriteForMultiOneDirtyBits as IList<UInt16> ?? memoryBanksToWriteForMultiOneDirtyBits.ToList();

        List<Int32> indices;
        // The derived class maps the bank IDs to dirty-bit indices. If it fails, its result is
        // returned as is and the cache stays untouched.
        var writeDirtyBytesResult = this.GetChainedMemoryBankIndices(memoryBanksForMultiDotOneDirtyBits, out indices);
        if (writeDirtyBytesResult.Result != ResultValue.Success)
        {
            return writeDirtyBytesResult;
        }

        // Every requested memory bank must map to a dirty bit
        if (indices.Count < memoryBanksForMultiDotOneDirtyBits.Count())
        {
            return new CommunicationResult(ResultValue.InvalidMemoryBank, null);
        }

        // Order matters here. The parity is computed after the bits change, because it covers
        // every dirty bit. Nothing reaches the tag until FlushDirtyBytes runs.
        SetDirtyBits(indices, valueToSet);
        this.UpdateParityBit();
        return new CommunicationResult(ResultValue.Success, this._nfcDataStructure.DirtyBytes);
    }

    /// <summary>
    /// Helper method that writes the cached dirty bytes to the tag and verifies them by reading them back
    /// </summary>
    /// <returns>CommunicationResult with the program state</returns>
    private CommunicationResult FlushDirtyBytes()
    {
        var dirtyBytes = this._nfcDataStructure.DirtyBytes;

        // The whole dirty-byte payload lives in block 63.
        var writeStatus = NfcBlockHelper.WriteBlocks(MO_DIRTY_BYTES_BLOCK_ADDRESS,
                                                     1,
                                                     dirtyBytes,
                                                     this._adapter);
        if (!writeStatus)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, null);
        }

        Byte[] readDirtyBytes;
        var readStatus = NfcBlockHelper.ReadBlocks(MO_DIRTY_BYTES_BLOCK_ADDRESS,
                                                   1,
                                                   out readDirtyBytes,
                                                   this._adapter);
        if (!readStatus)
        {
            return new CommunicationResult(ResultValue.InvalidParameter, null);
        }

        // A read-back comparison is the only proof that block 63 holds the new bytes. A write that
        // reports success is not trusted alone.
        if (readDirtyBytes.SequenceEqual(dirtyBytes))
        {
            return new CommunicationResult(ResultValue.Success, dirtyBytes);
        }

        // Keep what the tag actually holds
        this._nfcDataStructure.DirtyBytes = readDirtyBytes;
        return new CommunicationResult(ResultValue.InvalidParameter, readDirtyBytes);
    }

    /// <summary>
    /// Checks whether all dirty bits are set and whether the parity bit matches
    /// </summary>
    /// <returns>Item1: all dirty bits are set, Item2: parity bit is valid</returns>
    private Tuple<bool, bool> CheckDirtyBytes()
    {
        int parityCount = 0;

        // The payload is reversed before it goes into the BitArray, so bit 0 is the lowest bit of
        // the last payload byte and the final index is the highest bit of the first payload byte.
        // That final bit holds the parity. For a 2-byte payload, bits 0-7 come from payload[1],
        // bits 8-15 come from payload[0], and bit 15 is the parity.
        var bitArray = new BitArray(this._nfcDataStructure.DirtyBytes.Reverse().ToArray());

        for (int i = 0; i < bitArray.Length - 1; i++)
        {
            if (bitArray.Get(i))
            {
                parityCount += 1;
            }
        }

        var calculatedLastBit = parityCount % 2 == 1;
        var lastBit = bitArray.Get(bitArray.Length - 1);
        // Item1 is true only when every bit except the parity bit is set. Item2 is true when the
        // parity bit equals "odd count of set bits". For example, with 4 bytes (31 data bits) all
        // set, the count is 31 (odd), so the parity bit must be 1 and the payload must be all
        // 0xFF.
        return new Tuple<bool, bool>(parityCount.Equals(bitArray.Length - 1), calculatedLastBit.Equals(lastBit));
    }

    /// <summary>
    /// Method to break down the dirty bytes to indices
    /// </summary>
    /// <param name="dirtyBytes">DirtyBytes to break down</param>
    /// <returns>List of memory bank ids whose dirty bit is cleared</returns>
    private List<UInt16> FindInvalidMemoryBankIds(byte[] dirtyBytes)
    {
        var dirtyBitIndices = new List<Int32>();
        var bitArray = new BitArray(dirtyBytes.Reverse().ToArray());

        int currentPosition = 0;
        // The loop stops before the parity bit, so it is never reported as a bank.
        for (int currentBitPosition = currentPosition; currentBitPosition < bitArray.Length - 1; currentBitPosition += 1)
        {
            if (bitArray.Get(currentBitPosition) == false)
            {
                dirtyBitIndices.Add(currentBitPosition);
            }
        }

        return ToMemoryBankIds(dirtyBitIndices);
    }

    /// <summary>
    /// HELPER: Method that actually writes to the dirty bytes
    /// </summary>
    /// <param name="dirtyBitIndices">indices that needs to be changed</param>
    /// <param name="valueToSet">value to which bit needs to be set</param>
    /// <remarks>We don't directly write to the tag, instead we locally cache it and write during a Flush</remarks>
    private void SetDirtyBits(IEnumerable<Int32> dirtyBitIndices, Boolean valueToSet)
    {
        var bitArray = new BitArray(this._nfcDataStructure.DirtyBytes.Reverse().ToArray());
        foreach (var indexToSet in dirtyBitIndices)
        {
            bitArray.Set(indexToSet, valueToSet);
        }

        bitArray.CopyTo(this._nfcDataStructure.DirtyBytes, 0);
        // CopyTo wrote the bytes in reversed order into the existing array. Reversing again
        // restores payload order, so bit indices mean the same thing in SetDirtyBits,
        // UpdateParityBit, CheckDirtyBytes and FindInvalidMemoryBankIds.
        this._nfcDataStructure.DirtyBytes = this._nfcDataStructure.DirtyBytes.Reverse().ToArray();
    }

    /// <summary>
    /// Method that computes the parity of the dirty bits and stores it in the last bit,
    /// so an incomplete write of the dirty bytes can be detected later.
    /// </summary>
    private void UpdateParityBit()
    {
        int parityCount = 0;
        var bitArray = new BitArray(this._nfcDataStructure.DirtyBytes.Reverse().ToArray());
        for (int scan_pos = 0; scan_pos < bitArray.Length - 1; scan_pos += 1)
        {
            if (bitArray.Get(scan_pos))
                parityCount += 1;
        }

        // For an odd count the parity bit is set, so the total number of set bits including parity
        // is always even. For example, 3 set bits give parity 1, for a total of 4. CheckDirtyBytes
        // relies on this same rule.
        var parity = parityCount % 2 != 0;
        bitArray.Set(bitArray.Length - 1, parity);
        bitArray.CopyTo(this._nfcDataStructure.DirtyBytes, 0);
        this._nfcDataStructure.DirtyBytes = this._nfcDataStructure.DirtyBytes.Reverse().ToArray();
    }

    /// <summary>
    /// Method to find which of the Memory bank Ids do not exist in the tag
    /// by looking at the dirty bit indices that were marked dirty.
    /// </summary>
    /// <param name="indices">indices of dirty bit that were marked to false</param>
    /// <returns>enumerable of invalid memory bank ids</returns>
    private List<UInt16> ToMemoryBankIds(IEnumerable<Int32> indices)
    {
        var invalidMemoryBankIds = new List<UInt16>();
        foreach (int index in indices)
        {
            ushort memoryBankId;
            if (!this._nfcDataStructure.FindMemoryBankId(index, out memoryBankId))
            {
                // Cleared bits with no matching bank are dropped silently, so the list can be
                // shorter than the number of cleared bits.
                continue;
            }

            invalidMemoryBankIds.Add(memoryBankId);
        }

        return invalidMemoryBankIds;
    }

    /// <summary>
    /// Method to check whether an address lies in the memory bank header
    /// </summary>
    /// <param name="address"></param>
    /// <param name="isDaliEditionTwoSpecificMb"></param>
    /// <returns>Returns true for a header address</returns>
    private Boolean IsHeaderAddress(Byte address, Boolean isDaliEditionTwoSpecificMb = false)
    {
        // True for addresses 0-3 of normal banks and 0-2 of the special bank.
        return isDaliEditionTwoSpecificMb == false ? address > MEMORYBANK_VERSION_ADDRESS == false : address > LOCKBYTE_ADDRESS == false;
    }

    /// <summary>
    /// Method to read a header property of a memory bank
    /// </summary>
    /// <param name="address"> address to read</param>
    /// <param name="memoryBankToRead"> memory bank info</param>
    /// <returns> NfcCommunication Result</returns>
    private CommunicationResult ReadHeader(Byte address, MemoryBank memoryBankToRead)
    {
        switch (address)
        {
            case MEMORYBANK_LENGTH_ADDRESS:
                // The length is served from Type and the version from Access. GetVersion uses the
                // same two fields.
                return new CommunicationResult(ResultValue.Success, new Byte[1] { memoryBankToRead.Type });
            case CHECKSUM_ADDRESS:
                // The checksum is never available, so a zeroed byte comes back with NotSupported.
                return new CommunicationResult(ResultValue.NotSupported, new Byte[1]);
            case LOCKBYTE_ADDRESS:
                return new CommunicationResult(ResultValue.Success, new Byte[1] { UNLOCKED_VALUE });
            case MEMORYBANK_VERSION_ADDRESS:
                return new CommunicationResult(ResultValue.Success, new Byte[1] { memoryBankToRead.Access });
            default:
                throw new ArgumentOutOfRangeException("address", string.Format(NfcCommunication.Strings.LocalizedText01, NfcCommunication.Strings.ProperAddress));
        }
    }

    /// <summary>
    /// Method to read a header property of the special DALI memory bank
    /// </summary>
    /// <param name="address"> address to read</param>
    /// <param name="memoryBankToRead"> memory bank info</param>
    /// <returns> NfcCommunication Result</returns>
    private CommunicationResult ReadDaliHeader(Byte address, MemoryBank memoryBankToRead)
    {
        switch (address)
        {
            case MEMORYBANK_LENGTH_ADDRESS:
                return new CommunicationResult(ResultValue.Success, new Byte[1] { memoryBankToRead.Type });
            case DALI_MB_VERSION_ADDRESS:
                return new CommunicationResult(ResultValue.Success, new Byte[1] { memoryBankToRead.Access });
            case LOCKBYTE_ADDRESS:
                return new CommunicationResult(ResultValue.Success, new Byte[1] { UNLOCKED_VALUE });
            default:
                throw new ArgumentOutOfRangeException("address", string.Format(NfcCommunication.Strings.LocalizedText01, NfcCommunication.Strings.ProperDaliAddress));
        }
    }

    #endregion HELPER METHODS
}
