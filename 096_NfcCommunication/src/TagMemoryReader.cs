using NfcCommunication;
using System;
using System.Linq;
using Utility;

internal abstract partial class TagMemoryReader
{
    protected const int MAX_ALLOWED_MBS_DEFAULT = 20;
    protected const int BYTES_PER_MEMORYBANK = 6;

    //Header fields locations
    protected const int CRC_START_LOC = 0;
    protected const int HEADER_START_LOC = 1;
    protected const int TAGTYPE_START_LOC = 2;

    //CRC calculation fields
    protected const int HEADER_LENGTH_CRC_CALCULATION = 5;
    protected const int MIN_SUPPORTED_HEADER_VERSION = 1;
    protected const int MAX_SUPPORTED_HEADER_VERSION = 5;

    // Memory Organization recognition
    protected const int MO_DIRTY_BYTES_SECTOR_1_START = 124;
    protected const int MO_DIRTY_BYTES_LENGTH_SECTOR_1 = 4;

    private int _bytesPerMemorybank;

    private MemoryBankRegistry _headerData;

    private int _maxSectors;

    internal TagMemoryReader()
    {
        MaxSectors = NfcNativeConstants.Get(27);
        BlockSize = NfcNativeConstants.Get(7);
    }

    protected int BlockSize { get => _bytesPerMemorybank; set => _bytesPerMemorybank = value; }

    protected MemoryBankRegistry Header { get => _headerData; set => _headerData = value; }

    protected int MaxSectors { get => _maxSectors; set => _maxSectors = value; }

    protected abstract void CreateBuffer();
    protected abstract void ReadHeaderBlock(byte[] receivedData);
    protected abstract void ReadLayoutInfo(byte[] receivedData);
    protected abstract byte[] NormalizePayload(byte[] receivedData);
    protected abstract void StorePayload(byte[] receivedData);
    protected abstract byte[] ApplySectorLimit(byte[] receivedData, int maxNumberOfSector1Mbs);
    protected abstract NfcMemoryBankBase CreateResult(INfcAdapter adapter);

    internal NfcMemoryBankBase ReadMemoryBanks(INfcAdapter adapter, byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        CreateBuffer();

        ReadHeaderBlock(receivedData);
        if (Header.HeaderVersion < NfcNativeConstants.Get(4) || Header.HeaderVersion > NfcNativeConstants.Get(5))
        {
            throw new NotSupportedException(String.Format(Strings.LocalizedText15));
        }

        ReadLayoutInfo(receivedData);
        if (Header.NumberOfMemoryBanks > MaxSectors)
        {
            throw new ArgumentException(String.Format(Strings.LocalizedText08));
        }

        ProcessCommonHeaderData(receivedData);

        var tlvData = SimulateReceivingOfLinearBytes(receivedData, maxNumberOfSector1Mbs);

        tlvData = ApplySectorLimit(tlvData, maxNumberOfSector1Mbs);

        int lengthOfTLVDataWithHeader = Header.NumberOfMemoryBanks * BlockSize + NfcNativeConstants.Get(5);
        var tlvDataWithOutHeader = new byte[lengthOfTLVDataWithHeader];
        try
        {
            Buffer.BlockCopy(NormalizePayload(tlvData), NfcNativeConstants.Get(4), tlvDataWithOutHeader, NfcNativeConstants.Get(3), lengthOfTLVDataWithHeader);
        }
        catch (ArgumentOutOfRangeException)
        {
            throw new ArgumentException(String.Format(Strings.LocalizedText04));
        }
        catch (ArgumentException)
        {
            throw new ArgumentException(String.Format(Strings.LocalizedText04));
        }

        byte calculatedDataCrc = Calculation.CalculateCheckSum(tlvDataWithOutHeader);
        if (!calculatedDataCrc.Equals(Header.Crc))
        {
            throw new ArgumentException(String.Format(Strings.LocalizedText03));
        }

        StorePayload(tlvData);

        return CreateResult(adapter);
    }

    private byte[] SimulateReceivingOfLinearBytes(byte[] receivedData, int maxNumberOfSector1Mbs)
    {
        if (Header.NumberOfMemoryBanks > maxNumberOfSector1Mbs)
        {
            return receivedData.Take(NfcNativeConstants.Get(MAX_ALLOWED_MBS_DEFAULT)).Concat(receivedData.Skip(NfcNativeConstants.Get(33))).ToArray();
        }
        else
        {
            return receivedData;
        }
    }
}
