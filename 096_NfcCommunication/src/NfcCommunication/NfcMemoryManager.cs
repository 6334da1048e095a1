/*
 * Loads the memory-bank layout of an NFC tag and routes later bank reads, writes and version
 * queries through the handler built from it. ReadMemoryBankLayout reads the 128 bytes of sector 1
 * block by block. For header versions 4 and 5 it follows a chain of indirection entries and
 * appends the extra header bytes. It then picks a TagMemoryReader by header version to build the
 * handler. Writes are tracked in three per-session sets (queued, succeeded, failed), which
 * WriteDirtyBits and UnsetMultiOneDirtyBits consume. Bank numbers of Special-type nodes are
 * converted to RF numbers on the way in and back on validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

namespace NfcCommunication
{
    /// <summary>
    /// Most operations other than WriteDirtyBits, SaveWritableMemoryBanks, InitializeCommunication
    /// and Dispose report MemorybankHandlerUninitialized, false or a failed status until a
    /// ReadMemoryBankLayout call has built a handler.
    /// </summary>
    internal class NfcMemoryManager : INfcMemoryManager, IDisposable
    {
        private const int RF_BLOCK_ADDRESS_SECTOR_1 = 32;           //(MC853 spec)
        private const int RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT = 32;  //(MC853 spec)

        /// <summary>
        /// MC853 RM: Bytes per block
        /// </summary>

        private const int BYTES_PER_RF_BLOCK = 4;

        /// <summary>
        /// MC853 RM: Bytes per sector
        /// </summary>
        private const int BYTES_PER_RF_SECTOR = RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT * BYTES_PER_RF_BLOCK;

        #region Sector 1 buffering related Constants
        /// <summary>
        /// Version of Sector 1 version.
        /// This info is used for selecting the correct bufferFlowFunction to evaluate sector 1
        /// </summary>
        private const int HEADER_VERSION_ADDRESS = 1;
        /// <summary>
        /// maximum number of memory banks possible in this version of sector 1
        /// </summary>
        private const int MAX_NUMBER_OF_MEMORYBANKS_ADDRESS = 3;
        /// <summary>
        /// This data-structure determines for each version of sector 1, where the next mandatory information of sector 1 is located
        /// </summary>
        private const int INDIRECTION_ADDRESS = 120; //v4
        /// <summary>
        /// same as above for total bytes that need to be read of this block
        /// </summary> 
        private const int INDIRECTION_BYTES_TO_READ_ADDRESS = 122; //v4

        //Memorybank 0x0 overhead (fixed size for all versions)
        private const int MEMORYBANK_HEADER_OVERHEAD = 3;

        /// <summary>
        /// gives the offset relative to the start of a memory bank entry where the indirection address is located
        /// </summary>
        private const int MEMORYBANK_INDIRECTION_ADDRESS_OFFSET = 2;
        /// <summary>
        /// Offset of the entry's length byte; ParseMemoryBankData requires it to lie inside the
        /// received data before treating the entry as an indirection.
        /// </summary>
        private const int MEMORYBANK_INDIRECTION_BYTES_TO_READ_OFFSET = 4;
        /// <summary>
        /// Size of one memory bank entry in a version 4 header; ParseMemoryBankData divides the
        /// received data by it to find where the last entry starts.
        /// </summary>
        private const int HEADER_MEMORYBANK_LENGTH = 6;
        /// <summary>
        /// Evaluates to 128, the whole of sector 1; _BufferInitialRfSector trims the buffer to this
        /// length before appending indirected data.
        /// </summary>
        private const int MAX_HEADER_LENGTH_SECTOR_1 = RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT * BYTES_PER_RF_BLOCK;

        /// <summary>
        /// Headers above this version are rejected; version 0 passes this check but still fails
        /// later because no reader exists for it.
        /// </summary>
        private const int MAX_HEADER_VERSION = 5;
        private const int MAX_NUMBER_OF_MEMORYBANKS_SECTOR1 = 19; //Version 4

        // Since version Version 5
        private const int INDIRECTION_ADDRESS_V5 = 117;
        /// <summary>
        /// In version 5 the two-byte indirection address sits at bytes 117 and 118 and its length
        /// byte at 119, three bytes earlier than in version 4.
        /// </summary>
        private const int INDIRECTION_BYTES_TO_READ_ADDRESS_V5 = 119;
        private const int MAX_HEADER_LENGTH_SECTOR_1_V5 = MAX_HEADER_LENGTH_SECTOR_1;
        /// <summary>
        /// Evaluates to 7, so the version 5 entry scan steps through received data in 7-byte
        /// entries instead of 6.
        /// </summary>
        private const int HEADER_MEMORYBANK_LENGTH_V5 = HEADER_MEMORYBANK_LENGTH + 1;   // one more byte added
        private const int MAX_NUMBER_OF_MEMORYBANKS_SECTOR1_V5 = 16;
        /// <summary>
        /// Evaluates to 8, the same header byte whose low nibble _applyNfcConfigSubversion passes
        /// to the adapter.
        /// </summary>
        private const int ODM_ID_ADDRESS_V4_V5 = HEADER_VERSION_ADDRESS + 1 + 1 + 5;    // 5 for lock_info_0, 1 for nfcbuffereverwritten, 1 for nfcconfigsubversion
        private const int SECOND_INDIRECTION_ADDRESS_V5 = 460; // Version 5

        #endregion

        // Special memory bank
        private const int SPECIAL_MB = 256;
        // Lockbyte address
        private const int LOCKBYTE_ADDRESS = 2;

        /// <summary>
        /// Used for the raw sector reads here and also handed to the tag memory reader that builds
        /// the handler.
        /// </summary>
        private readonly INfcAdapter _adapter;

        /// <summary>
        /// Bank numbers, already converted to RF numbering, that WriteDirtyBits will flush. Writes
        /// to the lock byte of a regular bank are left out. WriteDirtyBits clears the set whether
        /// or not a handler exists.
        /// </summary>
        private readonly HashSet<ushort> _modifiedMemoryBanksInThisWriteSession;
        /// <summary>
        /// Banks whose write succeeded this session; UnsetMultiOneDirtyBits hands them to the
        /// handler and then clears the set.
        /// </summary>
        private readonly HashSet<ushort> _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession;
        /// <summary>
        /// Banks whose write failed. Only InitializeCommunication clears this set, so one failure
        /// empties the success set on every UnsetMultiOneDirtyBits call until the next
        /// initialization.
        /// </summary>
        private readonly HashSet<ushort> _failedMemoryBanksInThisWriteSession;

        /// <summary>
        /// Bank numbers in the caller's numbering, null until SaveWritableMemoryBanks runs; the
        /// list converter turns null into an empty list.
        /// </summary>
        private List<ushort> _writableMemoryBanksOfSelectedDevice;

        /// <summary>
        /// Replaced on each successful layout read; a later failed read leaves the previously built
        /// handler in place.
        /// </summary>
        private NfcMemoryBankBase _nfcMemoryBankHandler;
        public event EventHandler<StatusEventArgs> ReadWelvilorCapabilitiesDone;

        internal NfcMemoryManager(INfcAdapter adapter)
        {
            _adapter = adapter;
            _modifiedMemoryBanksInThisWriteSession = new HashSet<ushort>();
            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession = new HashSet<ushort>();
            _failedMemoryBanksInThisWriteSession = new HashSet<ushort>();
        }

        /// <summary>
        /// The queued set that WriteDirtyBits flushes is not cleared here and survives into the new
        /// session.
        /// </summary>
        public void InitializeCommunication()
        {
            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Clear();
            _failedMemoryBanksInThisWriteSession.Clear();
        }
        public void ReadWelvilorCapabilities(NetworkNode node, ReadWriteStatus status)
        {
            // Without a handler from a successful layout read the request fails at once.
            if (_nfcMemoryBankHandler == null)
            {
                ReadWelvilorCapabilitiesDone?.Invoke(this, new StatusEventArgs(false));
                return;
            }
            // The += copies the manager's current invocation list, so subscribers added to the
            // manager later are not forwarded to the handler by this call.
            _nfcMemoryBankHandler.WelvilorCapabilitiesDone += ReadWelvilorCapabilitiesDone;
            _nfcMemoryBankHandler.HandleNodeStatus(node, status);
        }

        public int? ReadMemoryBankLayout()
        {
            // Called once before the 32 block reads that follow.
            _adapter.BeginSector();
            // Covers sector 1 of the tag (blocks 32-63).
            byte[] bufferedDataStructure = new byte[BYTES_PER_RF_SECTOR]; // 128

            // Block n of the sector fills buffer bytes 4n to 4n+3; for example, block address 40
            // (n = 8) fills bytes 32 to 35.
            for (int addressToRead = 0; addressToRead < RF_BLOCK_ADDRESS_PER_SECTOR_AMOUNT; addressToRead++)
            {
                var result = _adapter.ReadBlock(addressToRead + RF_BLOCK_ADDRESS_SECTOR_1, out byte[] output);

                // A single failed or short block discards the whole sector and reports no layout.
                if (result != ResultValue.OperationCompleted) return null;
                if (output.Length != BYTES_PER_RF_BLOCK) return null;

                for (var iByte = 0; iByte < BYTES_PER_RF_BLOCK; iByte++)
                {
                    bufferedDataStructure[(addressToRead * BYTES_PER_RF_BLOCK) + iByte] = output[iByte];
                }

            }
            //Parse the header version out of sector 1 of the RF tag.
            int headerVersion = bufferedDataStructure[HEADER_VERSION_ADDRESS];

            // Runs before the version check, so the adapter gets a subversion even for headers
            // that are rejected next.
            _applyNfcConfigSubversion(headerVersion, bufferedDataStructure);

            if (headerVersion > MAX_HEADER_VERSION) return null;
            // Only versions 4 and 5 carry indirection chains. Versions 1 to 3 are parsed from the
            // 128 bytes alone.
            if (((headerVersion == 4) && (bufferedDataStructure[HEADER_VERSION_ADDRESS] > (uint)3)))
            {
                // Version V4
                if (!_BufferInitialRfSector(ref bufferedDataStructure, INDIRECTION_ADDRESS, INDIRECTION_BYTES_TO_READ_ADDRESS, MAX_HEADER_LENGTH_SECTOR_1, HEADER_MEMORYBANK_LENGTH))
                {
                    return null;
                }
            } 
            else if (((headerVersion == 5) && (bufferedDataStructure[HEADER_VERSION_ADDRESS] > (uint)3)))
            {
                // Version V5
                if (!_BufferInitialRfSector(ref bufferedDataStructure, INDIRECTION_ADDRESS_V5, INDIRECTION_BYTES_TO_READ_ADDRESS_V5, MAX_HEADER_LENGTH_SECTOR_1_V5, HEADER_MEMORYBANK_LENGTH_V5))
                {
                    return null;
                }
            }

            // Either exception type from reader selection or parsing means no layout; any other
            // exception type propagates to the caller.
            try
            {
                _parseBufferedDataStructureVersionSector1ToMemoryBankHandler(bufferedDataStructure);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }

            // The version is returned only after a handler has been stored, so a non-null result
            // means later bank calls can proceed.
            return headerVersion;
        }

        private bool ParseMemoryBankData(byte[] receivedData, int bytePerMemorybank, out int indirectionAddress,
            out int bytesToRead)
        {
            // Only the last whole entry is inspected. For example, 13 bytes with 6-byte entries
            // gives 2 entries and offset 6; since 10 < 13 and byte 6 is 0, bytes 8 and 10 become
            // the next address and length.
            int numberOfMemoryBanks = receivedData.Length / bytePerMemorybank;
            int offset = (numberOfMemoryBanks - 1) * bytePerMemorybank;

            // Look for 0x0 memory bank as the last entry
            if (numberOfMemoryBanks > 0
                && offset + MEMORYBANK_INDIRECTION_BYTES_TO_READ_OFFSET < receivedData.Length
                && receivedData[offset] == 0x0)
            {
                // extract 
                indirectionAddress = receivedData[offset + MEMORYBANK_INDIRECTION_ADDRESS_OFFSET];
                //Extract the length
                bytesToRead = receivedData[offset + MEMORYBANK_INDIRECTION_BYTES_TO_READ_OFFSET];
                return true;
            }
            // -1 in both outputs ends the caller's indirection loop.
            indirectionAddress = -1;
            bytesToRead = -1;
            return false;
        }

        public CommunicationResult ReadMemoryBank(NetworkNode node, ushort dc, byte addr, byte numberOfBytes)
        {
            if (_nfcMemoryBankHandler == null)
            {
                return new CommunicationResult(ResultValue.MemorybankHandlerUninitialized, null);
            }
            // Special-type nodes use a different numbering, which is converted to the RF bank
            // number the handler expects.
            var selectedMemoryBank = ConvertToRfMemorybankNumberIfRequired(node, dc);

            return _nfcMemoryBankHandler.ReadMemory(selectedMemoryBank, addr, numberOfBytes);
        }

        public CommunicationResult WriteMemoryBank(NetworkNode node, ushort dc, byte addr, byte[] data)
        {
            if (_nfcMemoryBankHandler == null)
            {
                return new CommunicationResult(ResultValue.MemorybankHandlerUninitialized, null);
            }

            var memoryBankToWrite = ConvertToRfMemorybankNumberIfRequired(node, dc);

            // The check uses the unconverted number. Bank 5 at address 2 is not queued, while bank
            // 256 at address 2, or bank 5 at address 3, is.
            bool markAsModified = dc == SPECIAL_MB || addr != LOCKBYTE_ADDRESS;
            if (markAsModified)
            {
                _modifiedMemoryBanksInThisWriteSession.Add(memoryBankToWrite);
            }

            CommunicationResult communicationResult = _nfcMemoryBankHandler.WriteMemory(memoryBankToWrite, addr, data);
            var returnValue = communicationResult.Result;

            // The success and failure sets are updated regardless of whether the bank was queued
            // above.
            if (returnValue.Equals(ResultValue.OperationCompleted))
            {
                _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Add(memoryBankToWrite);
            }
            else
            {
                _failedMemoryBanksInThisWriteSession.Add(memoryBankToWrite);
            }
            
            return communicationResult;
        }

        #region Dirty bit handling

        public CommunicationResult WriteDirtyBits()
        {
            // With no handler, nothing is written and success is reported, but the queue is still
            // emptied below.
            CommunicationResult result = new CommunicationResult(ResultValue.OperationCompleted, null);
            if (_nfcMemoryBankHandler != null)
            {
                result = _nfcMemoryBankHandler.WriteBanks(_modifiedMemoryBanksInThisWriteSession.ToList());
            }
            // Queued banks are dropped even if WriteBanks failed, so they are not retried by a
            // later call.
            _modifiedMemoryBanksInThisWriteSession.Clear();
            return result;
        }
        public CommunicationResult SetMultiOneDirtyBits(NetworkNode node, List<ushort> memorybankIds)
        {
            if (_nfcMemoryBankHandler == null)
            {
                return new CommunicationResult(ResultValue.MemorybankHandlerUninitialized, null);
            }
            // The list is converted element by element for Special nodes; a null or empty list
            // becomes an empty list.
            return _nfcMemoryBankHandler.ReadMemoryBanks(ConvertToRfMemorybankNumberIfRequired(node, memorybankIds));
        }
        public CommunicationResult UnsetMultiOneDirtyBits(NetworkNode node)
        {
            if (_nfcMemoryBankHandler == null)
            {
                return new CommunicationResult(ResultValue.MemorybankHandlerUninitialized, null);
            }

            // When no write succeeded this session there is nothing to report, and the handler is
            // not called.
            if (!_multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Any())
            {
                return new CommunicationResult(ResultValue.OperationCompleted, null);
            }

            bool anyWriteFailed = _failedMemoryBanksInThisWriteSession.Any();
            // After any failed write the success list is emptied, so the handler receives the
            // writable banks with an empty modified list.
            if (anyWriteFailed)
            {
                _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Clear();
            }
            // The writable banks are converted on every call because they are stored in the
            // caller's numbering.
            var writableMemoryBanks = ConvertToRfMemorybankNumberIfRequired(node, _writableMemoryBanksOfSelectedDevice);
            // The handler receives the writable banks and the list of successfully written banks
            // as separate arguments.
            var result = _nfcMemoryBankHandler.WriteMemoryBanks(writableMemoryBanks, _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.ToList());
            _multioneDirtyBytesModifiedMemoryBanksInThisWriteSession.Clear();
            return result;
        }
        public bool ValidateMultiOneDirtyBytes(NetworkNode node, out List<ushort> invalidMemorybankIds)
        {
            invalidMemorybankIds = new List<ushort>();

            if (_nfcMemoryBankHandler == null)
            {
                return false;
            }
            List<ushort> invalidMBs;
            // The returned flag is passed through unchanged; the list only decides how invalid
            // banks are reported.
            var valid = _nfcMemoryBankHandler.TryGetInvalidMemoryBanks(out invalidMBs);
            if (!invalidMBs.Any())
            {
                return valid;
            }

            // Special-type nodes get the invalid banks converted back (flag false) into the
            // caller's numbering, mirroring the forward conversion used on writes.
            if (node.MemorybankType == MemorybankType.Special)
            {
                foreach (var mb in invalidMBs)
                {
                    invalidMemorybankIds.Add(MemoryBankConverter.ConvertMemorybankNumber(mb, false, node.SupportsSubMemoryBanks));
                }
                return valid;
            }

            invalidMemorybankIds.AddRange(invalidMBs);
            return valid;

        }
        #endregion

        public void SaveWritableMemoryBanks(List<ushort> writableMemoryBanks)
        {
            _writableMemoryBanksOfSelectedDevice = writableMemoryBanks;
        }

        public CommunicationResult GetMemoryBankVersions(NetworkNode node, ushort dc, out byte majorVersion,
            out byte minorVersion)
        {
            //Let's default it back on zero in case it can't be determined otherwise. Comm handler decides what to do then.
            majorVersion = 0;
            minorVersion = 0;
            if (_nfcMemoryBankHandler == null)
            {
                return new CommunicationResult(ResultValue.MemorybankHandlerUninitialized, null);
            }

            var selectedMemoryBank = ConvertToRfMemorybankNumberIfRequired(node, dc);

            return _nfcMemoryBankHandler.GetVersion(selectedMemoryBank, out majorVersion, out minorVersion);
        }

        public void Dispose()
        {
            _nfcMemoryBankHandler?.Dispose();
        }

        private void _parseBufferedDataStructureVersionSector1ToMemoryBankHandler(byte[] receivedData)
        {
            //We can determine which version of NFC tag we are dealing with (sector 1 header version byte).
            var headerVersion = receivedData[HEADER_VERSION_ADDRESS];
            // The fixed value 3 is passed unchanged to every reader.
            var memoryBankOption = 3;

            TagMemoryReader memoryReader;
            // The header byte is re-read from the buffer. For versions 4 and 5 that buffer now
            // also holds the appended indirection data, which the reader receives as well.
            switch (headerVersion)
            {
                case 0x01:
                    memoryReader = new MemoryBankParser();
                    break;
                case 0x02:
                    memoryReader = new ExtendedMemoryBankParser();
                    break;
                case 0x03:
                    memoryReader = new SimpleMemoryReader();
                    break;
                case 0x04:
                    memoryReader = new LegacyMemoryReader();
                    break;
                case 0x05:
                    memoryReader = new ExtendedMemoryReader();
                    break;
                default:
                    throw new NotSupportedException();
            }

            _nfcMemoryBankHandler = memoryReader.ReadMemoryBanks(_adapter, receivedData, memoryBankOption);
        }

        private void _applyNfcConfigSubversion(int headerVersion, byte[] bufferedDataStructure)
        {
            int configSubversion = 0;
            // Headers of version 1 and below always report subversion 0.
            if (headerVersion > 1 && bufferedDataStructure.Length >= 8)
            {
                // Only the low four bits count: a byte of 0x23 yields subversion 3.
                configSubversion = bufferedDataStructure[8] & 0x0F;
            }
            _adapter.SetConfigSubversion(configSubversion);
        }

        private ushort ConvertToRfMemorybankNumberIfRequired(NetworkNode node, ushort dc)
        {
            ushort memoryBank = dc;
            // Other node types use their numbers unchanged.
            if (node.MemorybankType == MemorybankType.Special)
            {
                memoryBank = MemoryBankConverter.ConvertMemorybankNumber(dc, true, node.SupportsSubMemoryBanks);
            }
            return memoryBank;
        }

        private List<ushort> ConvertToRfMemorybankNumberIfRequired(NetworkNode node, List<ushort> memorybankIds)
        {
            var convertedMemoryBanks = new List<ushort>();
            // Null and empty inputs both yield a new empty list, never null.
            if (memorybankIds == null || !memorybankIds.Any())
            {
                return convertedMemoryBanks;
            }

            if (node.MemorybankType == MemorybankType.Special)
            {
                foreach (var mb in memorybankIds)
                {
                    convertedMemoryBanks.Add(MemoryBankConverter.ConvertMemorybankNumber(mb, true, node.SupportsSubMemoryBanks));
                }
            }
            else
            {
                convertedMemoryBanks.AddRange(memorybankIds);
            }
            return convertedMemoryBanks;
        }

        private byte[] _readMemoryBankDataFromTag(int addressToRead, int numberOfBytesToRead)
        {
            // Converts the byte address into a starting block plus an offset inside it, then reads
            // enough whole blocks to cover that offset and the requested bytes.
            var firstBlock = NfcBlockHelper.ComputeBlockIndex(addressToRead, out int offsetInBlock);
            var bytesToReadFromBlocks = NfcBlockHelper.ComputeByteSpan(offsetInBlock, numberOfBytesToRead);
            var readSucceeded = NfcBlockHelper.ReadBlocks(firstBlock, bytesToReadFromBlocks, out byte[] readBuffer, _adapter);

            // The leading offset bytes of the first block are skipped, leaving exactly the
            // requested count. A failed read throws InvalidDataException, which
            // _BufferInitialRfSector turns into false.
            return readSucceeded ? readBuffer.Skip(offsetInBlock).Take(numberOfBytesToRead).ToArray() : throw new InvalidDataException();
        }
        private bool _BufferInitialRfSector(ref byte[] bufferedDataStructure, int indirectionAddr, int indirectionBytesToReadAddr, int maxHeaderLengthSector1, int headerMemorybankLength)
        {

            // For example, bytes 0x01 and 0x40 at the indirection address give start address 320.
            int addressToStartReading = (bufferedDataStructure[indirectionAddr] << 8) | bufferedDataStructure[indirectionAddr + 1]; //reconstruct big-endian 16-bit address
            int numberOfBytesToRead = bufferedDataStructure[indirectionBytesToReadAddr]; //read map that determines how many bytes we need to read of sector 
            // This limits how many further indirections the loop may follow.
            int remainingIndirections = bufferedDataStructure[MAX_NUMBER_OF_MEMORYBANKS_ADDRESS];

            if (numberOfBytesToRead < 1) return false;

            if (_adapter.CheckTagPresent() != ResultValue.OperationCompleted) return false;

            // Each read fetches one byte fewer than the stored count, so a count of 1 reads
            // nothing, and counts below 1 are rejected.
            try
            {
                //handles the request for data of the NFC tag
                var receivedData = _readMemoryBankDataFromTag(addressToStartReading, numberOfBytesToRead - 1);

                // Trimming keeps the first 128 bytes, so indirected data always starts at index
                // 128 of the buffer handed to the reader.
                bufferedDataStructure = bufferedDataStructure.Take(maxHeaderLengthSector1).ToArray();
                //add this to the existing data
                bufferedDataStructure = bufferedDataStructure.Concat(receivedData).ToArray();

                //determine start position of next set of bytes we need to read from header sector 1
                while (ParseMemoryBankData(receivedData, headerMemorybankLength, out addressToStartReading,
                    out numberOfBytesToRead))
                {
                    // The post-decrement allows exactly as many follow-up reads as the initial
                    // value. With 2 the loop reads twice, and a third indirection returns false.
                    if (numberOfBytesToRead < 1 || remainingIndirections-- <= 0) return false;
                    receivedData = _readMemoryBankDataFromTag(addressToStartReading,
                        numberOfBytesToRead - 1);
                    bufferedDataStructure = bufferedDataStructure.Concat(receivedData).ToArray();
                }
                // Reached when the last chunk read no longer ends in a bank-0 entry, with every
                // chunk appended in order.
                return true;
            }
            catch (InvalidDataException) { return false; }
        }
    }
}
