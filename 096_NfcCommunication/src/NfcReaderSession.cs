/*
 * Wraps a native NFC reader API behind INfcAdapter and adds helpers that convert result codes and
 * split byte addresses into 4-byte RF blocks. NfcReaderSession's only gate is the _readerSelected
 * flag, which SetConnection sets and which every native call except SelectReader and SetOdmId
 * checks first. Block reads and writes retry the native call with a short sleep between attempts
 * and convert between hex strings and byte arrays. NfcBlockHelper.ReadBlocks and WriteBlocks walk
 * a run of consecutive blocks through any INfcAdapter and stop at the first ResultValue that is
 * not 0.
 */
using CommLayerInterface;
using NfcCommunication;
using NfcCommunication.NfcInterop;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Utility;

/// <summary>
/// Every reader query returns a neutral value (false, empty, null or code 5) until SetConnection has
/// been called.
/// </summary>
internal partial class NfcReaderSession : INfcAdapter
{
    /// <summary>
    /// WriteBlock keeps retrying writes to this block while the native layer returns the code from
    /// NfcNativeConstants.qy(4), instead of counting those attempts.
    /// </summary>
    private const int MO_DIRTY_BYTES_BLOCK_ADDRESS = 63;
    private const int TIME_BETWEEN_RETRIES_IN_MS = 5;
    /// <summary>
    /// Counts attempts, the first one included, so ReadBlock and WriteBlock call the native layer
    /// at most 4 times, apart from the block-63 case in WriteBlock.
    /// </summary>
    private const int MAX_RETRY_COUNT = 4;

    /// <summary>
    /// Only IsTagInField sets this, so it stays empty until the first poll.
    /// </summary>
    private string _deviceUid;
    private bool _readerSelected;

    internal NfcReaderSession()
    {
        _deviceUid = string.Empty;
        _readerSelected = false;
    }

    public string GetTagIdOfConnectedReader()
    {
        return _deviceUid;
    }

    public NfcResult ConnectUsingSetSettings()
    {
        if (!_readerSelected)
        {
            return (NfcResult)NfcNativeConstants.qy(5);
        }
        return (NfcResult)NfcNativeApi.Connect();
    }

    public bool IsMultiDeviceUsingCr95Hf()
    {
        if (!_readerSelected)
        {
            return false;
        }
        return NfcNativeApi.ix() > 0;
    }

    public bool IsReaderConnected()
    {
        if (!_readerSelected)
        {
            return false;
        }
        return NfcNativeApi.IsReaderPresent() > 0;
    }

    public bool IsConnected()
    {
        if (!_readerSelected)
        {
            return false;
        }
        return NfcNativeApi.IsOpen() > 0;
    }

    public bool IsTagInField()
    {
        if (!_readerSelected)
        {
            return false;
        }

        StringBuilder uid = new StringBuilder();

        // The UID text is stored even when the returned length is 0, so GetTagIdOfConnectedReader
        // reports the result of the latest poll, not the last tag that was actually seen.
        byte uidLength = NfcNativeApi.ReadUid(uid);
        _deviceUid = uid.ToString();

        return uidLength > 0;
    }

    public string GetHardwareType()
    {
        if (!_readerSelected)
        {
            return string.Empty;
        }
        StringBuilder productName = new StringBuilder();
        NfcNativeApi.GetProductName(productName);
        return productName.ToString();
    }

    public string GetFirmwareVersion()
    {
        if (!_readerSelected)
        {
            return string.Empty;
        }
        StringBuilder firmwareVersion = new StringBuilder();
        NfcNativeApi.GetFirmwareVersion(firmwareVersion);
        return firmwareVersion.ToString();
    }

    public byte? GetHardwareVersion()
    {
        if (!_readerSelected)
        {
            return null;
        }
        NfcNativeApi.GetHardwareVersion(out byte hardwareVersion);
        return hardwareVersion;
    }

    public string GetSerialText()
    {
        if (!_readerSelected)
        {
            return string.Empty;
        }
        StringBuilder hardwareIdentification = new StringBuilder();
        NfcNativeApi.ix(hardwareIdentification);
        return hardwareIdentification.ToString();
    }

    public NfcResult GetLastResult()
    {
        if (!_readerSelected)
        {
            return (NfcResult)NfcNativeConstants.qy(5);
        }
        return (NfcResult)NfcNativeApi.GetLastResult();
    }

    public ResultValue WriteBlock(int block, byte[] value)
    {
        // The starting value marks "not yet tried": the sleep below is skipped while the result
        // still equals it, so the first attempt runs without delay.
        NfcResult nfcResult = (NfcResult)NfcNativeConstants.qy(8);
        if (_readerSelected)
        {
            int retryCount = 0;
            while (nfcResult != 0 && retryCount < MAX_RETRY_COUNT)
            {
                if (nfcResult != (NfcResult)NfcNativeConstants.qy(8))
                {
                    Thread.Sleep(TIME_BETWEEN_RETRIES_IN_MS);
                }
                // The block bytes go to the native layer as a hex string and are converted again
                // on each attempt.
                string text = Utility.Conversion.ParseByteArrayToHexString(value);
                nfcResult = (NfcResult)NfcNativeApi.WriteBlock(block, text);
                // For block 63, this result resets the counter, so such writes repeat with no
                // attempt limit until some other result comes back; every other outcome uses one
                // of the 4 attempts.
                if (block == MO_DIRTY_BYTES_BLOCK_ADDRESS && nfcResult == (NfcResult)NfcNativeConstants.qy(4))
                {
                    retryCount = 0;
                }
                else
                {
                    retryCount += 1;
                }
            }
        }
        else
        {
            nfcResult = (NfcResult)NfcNativeConstants.qy(5);
        }
        return nfcResult.ToResultValue();
    }

    public ResultValue ReadBlock(int block, out byte[] nfcData)
    {
        NfcResult nfcResult = (NfcResult)NfcNativeConstants.qy(8);
        // Stays an empty array when the reader is not selected or every attempt fails, so callers
        // must check the result before using the data.
        nfcData = new byte[0];
        if (_readerSelected)
        {
            int retryCount = 0;
            while (nfcResult != 0 && retryCount < MAX_RETRY_COUNT)
            {
                if (nfcResult != (NfcResult)NfcNativeConstants.qy(8))
                {
                    Thread.Sleep(TIME_BETWEEN_RETRIES_IN_MS);
                }
                StringBuilder stringBuilder = new StringBuilder();
                nfcResult = (NfcResult)NfcNativeApi.ReadBlock(block, stringBuilder);
                if (nfcResult == 0)
                {
                    // The loop exits right after this, because the result is now 0, so at most one
                    // successful read fills nfcData.
                    nfcData = Utility.Conversion.ParseHexStringToByteArray(stringBuilder.ToString());
                }
                // Unlike WriteBlock, every read attempt counts, so block 63 gets no extra retries
                // here.
                retryCount += 1;
            }
        }
        else
        {
            nfcResult = (NfcResult)NfcNativeConstants.qy(5);
        }
        return nfcResult.ToResultValue();
    }

    public void SetConnection(NfcReader reader)
    {
        // The native reader is selected before the flag is set, so if SelectReader throws, the
        // session stays unselected.
        NfcNativeApi.SelectReader(reader.UniqueId, reader.ReaderName);
        _readerSelected = true;
    }

    public void SetConfigSubversion(int odmId)
    {
        // Runs without checking _readerSelected, so it can be called before SetConnection.
        NfcNativeApi.SetOdmId(odmId);
    }

    public bool Disconnect()
    {
        // Does not clear _readerSelected, so later calls still go to the native layer. True when a
        // selected reader was released.
        if (_readerSelected)
        {
            NfcNativeApi.Release();
        }
        return _readerSelected;
    }
}

internal static class NfcBlockHelper
{
    private const int BYTES_PER_RF_BLOCK = 4;

    /// <summary>
    /// Folds the five error kinds into one ResultValue; any NfcResult not listed here throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static ResultValue ToResultValue(this NfcResult result)
    {
        switch (result)
        {
        case NfcResult.Ok:
            return (ResultValue)NfcNativeConstants.qy(3);

        case NfcResult.CommunicationError:
        case NfcResult.ProtocolError:
        case NfcResult.SecurityError:
        case NfcResult.DataError:
        case NfcResult.FirmwareMismatch:
            return (ResultValue)NfcNativeConstants.qy(6);

        case NfcResult.ConnectionError:
            return (ResultValue)NfcNativeConstants.qy(1);

        case NfcResult.Unknown:
            return (ResultValue)NfcNativeConstants.qy(4);

        default:
            throw new ArgumentOutOfRangeException(StringTable.qv(17622));
        }
    }

    /// <summary>
    /// Each ResultValue maps to a single Result; values not listed throw
    /// ArgumentOutOfRangeException with a localized message.
    /// </summary>
    internal static Result ToResult(this ResultValue value)
    {
        switch (value)
        {
        case ResultValue.Success:
            return (Result)NfcNativeConstants.qy(4);

        case ResultValue.Failed:
            return (Result)NfcNativeConstants.qy(3);

        case ResultValue.NoData:
            return (Result)NfcNativeConstants.qy(7);

        case ResultValue.CommunicationError:
            return (Result)NfcNativeConstants.qy(9);

        case ResultValue.DirtyBitError:
            return (Result)NfcNativeConstants.qy(10);

        case ResultValue.ConnectionError:
            return (Result)NfcNativeConstants.qy(34);

        default:
            throw new ArgumentOutOfRangeException(StringTable.qv(17615), NfcCommunication.Strings.LocalizedText20);
        }
    }

    /// <summary>
    /// Splits a byte address into block and offset. Example: address 10 gives block 10 / 4 = 2 and
    /// index 10 % 4 = 2.
    /// </summary>
    internal static int ComputeBlockIndex(int address, out int index)
    {
        int blockIndex = address / BYTES_PER_RF_BLOCK;
        index = address % BYTES_PER_RF_BLOCK;
        return blockIndex;
    }

    internal static int ComputeByteSpan(int byteIndexInBlock, int numberOfBytes)
    {
        int blockCount = 1;
        if (byteIndexInBlock + numberOfBytes > BYTES_PER_RF_BLOCK)
        {
            // Counts extra blocks when the span runs past the first block. Example: byte index 3
            // with 2 bytes gives 1 + 4/4 = 2 blocks. Byte index 0 with 8 bytes gives 1 + 7/4 = 2.
            blockCount += (numberOfBytes + byteIndexInBlock - 1) / BYTES_PER_RF_BLOCK;
        }
        return blockCount;
    }

    /// <summary>
    /// With numberOfBlocksToRead of 0 or less, no read happens and the return value depends only on
    /// the starting ResultValue.
    /// </summary>
    internal static bool ReadBlocks(int blockNumberToRead, int numberOfBlocksToRead, out byte[] resultData, INfcAdapter adapter)
    {
        resultData = new byte[0];
        ResultValue resultValue = (ResultValue)NfcNativeConstants.qy(4);
        for (int blockOffset = 0; blockOffset < numberOfBlocksToRead; blockOffset++)
        {
            // Blocks are read in ascending order starting at blockNumberToRead.
            resultValue = adapter.ReadBlock(blockNumberToRead + blockOffset, out byte[] blockData);
            if (resultValue != 0)
            {
                // On failure, resultData keeps the blocks read before the failing one.
                break;
            }
            // Concat followed by ToArray builds a new array for each block, so resultData grows in
            // 4-byte steps when each read returns 4 bytes.
            resultData = resultData.Concat(blockData).ToArray();
        }
        return (int)resultValue == 0;
    }

    /// <summary>
    /// writeData must hold at least numberOfBlocksToWrite * 4 bytes, or Array.Copy throws. It stops
    /// at the first result that is not 0, so any failed block makes the write fail.
    /// </summary>
    internal static bool WriteBlocks(int blockNumberToWrite, int numberOfBlocksToWrite, byte[] writeData, INfcAdapter adapter)
    {
        ResultValue resultValue = (ResultValue)NfcNativeConstants.qy(4);
        for (int blockOffset = 0; blockOffset < numberOfBlocksToWrite; blockOffset++)
        {
            byte[] blockData = new byte[BYTES_PER_RF_BLOCK];
            // Block offset k takes bytes k*4 through k*4+3. Example: writing 2 blocks from 8 bytes
            // sends bytes 0 to 3 and then bytes 4 to 7.
            Array.Copy(writeData, blockOffset * BYTES_PER_RF_BLOCK, blockData, 0, BYTES_PER_RF_BLOCK);
            resultValue = adapter.WriteBlock(blockNumberToWrite + blockOffset, blockData);
            if (resultValue != 0)
            {
                break;
            }
        }
        return (int)resultValue == 0;
    }
}
