/*
 * Writes one programming session's details into a device node, and reads back its traceability
 * log: a session count, an internal time code and three session records. WriteProgrammerInfo
 * checks each argument's range and queues WriteTraceabilityData. That method packs the values into
 * two parameter blocks and sends each block, with a command and a checksum, through the control
 * command memory bank between an unlock and a lock. ReadTraceabilityLog replaces the shared
 * _traceabilityData and queues ReadTraceabilityData, which issues one read per field.
 * OnTraceabilityDataReceived decodes each response by its address into that object, and the
 * Traceability property exposes it.
 */
using Utility;
using CommLayer;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using System;
using static FeaturesHandler.Scripts.Strings;

internal class TraceabilityFeature : FeatureBase
{
    /// <summary>
    /// Addresses in the control command memory bank. Part 1 of the session data is 8 bytes written
    /// at 4 and part 2 is 6 bytes written at 6, so both end at byte 11, just before the command
    /// byte at 12 and the checksum at 13. The last byte of each part carries
    /// WRITE_SESSION_DATA_PART_1 or WRITE_SESSION_DATA_PART_2.
    /// </summary>
    private const ushort CONTROL_COMMAND_ENTRY_MB = 25602;
    private const byte PARAMETER_7_ADDRESS = 4;
    private const byte PARAMETER_5_ADDRESS = 6;
    private const byte COMMAND_ADDRESS = 12;
    private const byte CHECKSUM_ADDR = 13;
    private const byte WRITE_SESSION_DATA_PART_1 = 0;
    private const byte WRITE_SESSION_DATA_PART_2 = 1;
    private const byte START_CONFIGURING_SESSION_CMD = 125;

    /// <summary>
    /// Byte addresses in the traceability memory bank. Each record spans 12 bytes, with record 0 at
    /// 9, record 1 at 21 and record 2 at 33: a 1-byte programmer id, a 1-byte interface id, a
    /// 5-byte user id, a 2-byte packed version and a 3-byte timestamp. Every address here is
    /// distinct, which lets OnTraceabilityDataReceived route each response by address alone.
    /// </summary>
    private const ushort ZENTEVIK_TRACEABILITY_MB = 25651;
    private const byte SESSION_COUNT_ADDRESS = 4;
    private const byte INTERNAL_TIME_CODE_ADDRESS = 6;
    private const byte RECORD0_PROGRAMMER_ID_ADDRESS = 9;
    private const byte RECORD0_INTERFACE_ID_ADDRESS = 10;
    private const byte RECORD0_USER_ID_ADDRESS = 11;
    private const byte RECORD0_PROGRAMMER_VERSION_ADDRESS = 16;
    private const byte RECORD0_SESSION_TIMESTAMP_ADDRESS = 18;
    private const byte RECORD1_PROGRAMMER_ID_ADDRESS = 21;
    private const byte RECORD1_INTERFACE_ID_ADDRESS = 22;
    private const byte RECORD1_USER_ID_ADDRESS = 23;
    private const byte RECORD1_PROGRAMMER_VERSION_ADDRESS = 28;
    private const byte RECORD1_SESSION_TIMESTAMP_ADDRESS = 30;
    private const byte RECORD2_PROGRAMMER_ID_ADDRESS = 33;
    private const byte RECORD2_INTERFACE_ID_ADDRESS = 34;
    private const byte RECORD2_USER_ID_ADDRESS = 35;
    private const byte RECORD2_PROGRAMMER_VERSION_ADDRESS = 40;
    private const byte RECORD2_SESSION_TIMESTAMP_ADDRESS = 42;

    private const string FEATURE_NAME = "Traceability";

    /// <summary>
    /// Replaced by a new instance at the start of each ReadTraceabilityLog call and then filled
    /// field by field as read responses are handled.
    /// </summary>
    private FeaturesHandler.TraceabilityData _traceabilityData;

    /// <summary>
    /// Returns the object from the latest ReadTraceabilityLog; any field whose response has not yet
    /// been handled keeps the value the new instance started with.
    /// </summary>
    internal override FeaturesHandler.TraceabilityData Traceability
    {
        get { return _traceabilityData; }
    }

    internal TraceabilityFeature(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Reports the single bank this feature reads its log from.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            ZENTEVIK_TRACEABILITY_MB
        };
    }

    /// <summary>
    /// The checks keep each value within the field it is packed into. The version parts must fit 4,
    /// 5, 4 and 3 bits, and the user id must fit 32 bits. The write itself is handed to QueueAction
    /// instead of being done during this call.
    /// </summary>
    internal override void WriteProgrammerInfo(int programmerType, int interfaceType, long userId, SimpleVersion programmerVersion, int timeStamp, NetworkNode node)
    {
        if (programmerType < 0 || programmerType > 63)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "programmerType", 63), ResourceStrings.LookupString(39943));
        if (interfaceType < 0 || interfaceType > 63)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "interfaceType", 63), ResourceStrings.LookupString(39977));
        // 4294967296 is 2^32, so any accepted user id fits in four bytes, and the fifth byte built
        // in WriteTraceabilityData is then 0.
        if (userId < 0 || userId >= 4294967296)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "userId", 4294967295), ResourceStrings.LookupString(40003));
        if (programmerVersion.Major < 0 || programmerVersion.Major > 15)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "programmerVersion.Major", 15), ResourceStrings.LookupString(40041));
        if (programmerVersion.Minor < 0 || programmerVersion.Minor > 13)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "programmerVersion.Minor", 13), ResourceStrings.LookupString(40041));
        if (programmerVersion.Micro < 0 || programmerVersion.Micro > 15)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "programmerVersion.Micro", 15), ResourceStrings.LookupString(40041));
        if (programmerVersion.Update < 0 || programmerVersion.Update > 7)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "programmerVersion.Update", 7), ResourceStrings.LookupString(40041));
        // Values above 106 are rejected; the value is later split into three bytes by
        // TraceabilityFieldCodec.SplitTimeStamp.
        if (timeStamp > 106)
            throw new ArgumentException(string.Format(TraceabilityComm_SetSessionData__0__is_out_of_range__Use_value_between__0__and__1_, "timeStamp", 106), ResourceStrings.LookupString(40113));
        // After the checks above, programmerType and interfaceType fit in a byte, so the casts
        // lose nothing. This write is queued with LOW status, whereas reading the log uses NORMAL.
        QueueAction(() => WriteTraceabilityData(node, userId, (byte)programmerType, (byte)interfaceType, programmerVersion.Major, programmerVersion.Minor, programmerVersion.Micro, programmerVersion.Update, timeStamp), ResourceStrings.LookupString(40135), CommLayerInterface.ReadWriteStatus.LOW, node);
    }

    internal override void ReadTraceabilityLog(NetworkNode node)
    {
        // The new object must exist before the reads are queued, because every response handler
        // writes straight into _traceabilityData.
        _traceabilityData = new FeaturesHandler.TraceabilityData();
        QueueAction(() => ReadTraceabilityData(node), ResourceStrings.LookupString(40152), CommLayerInterface.ReadWriteStatus.NORMAL, node);
    }

    /// <summary>
    /// Runs from the queued action. It unlocks the control command bank and sends two session data
    /// parts. Each part is followed by the start-configuring command and that part's checksum. It
    /// then locks the bank again.
    /// </summary>
    private void WriteTraceabilityData(NetworkNode node, long userId, byte programmerType, byte interfaceType, int versionMajor, int versionMinor, int versionMicro, int versionUpdate, int timeStamp)
    {
        // The user id is split into five bytes here and sent most significant first below. For
        // example, 305419896 (0x12345678) gives byte4 to byte0 = 0x00, 0x12, 0x34, 0x56, 0x78.
        byte userIdByte0 = (byte)(userId & 0xFF);
        byte userIdByte1 = (byte)(userId >> 8 & 0xFF);
        byte userIdByte2 = (byte)(userId >> 16 & 0xFF);
        byte userIdByte3 = (byte)(userId >> 24 & 0xFF);
        byte userIdByte4 = (byte)(userId >> 32 & 0xFF);

        ushort programmerVersion = (byte)versionMajor;
        programmerVersion = (ushort)(programmerVersion << 5 | (byte)versionMinor);
        programmerVersion = (ushort)(programmerVersion << 4 | (byte)versionMicro);
        programmerVersion = (ushort)(programmerVersion << 3 | (byte)versionUpdate);

        byte timeStampPart0;
        byte timeStampPart1;
        byte timeStampPart2;
        // The three parts are placed into sessionDataPart2 in reverse order, part2 first.
        TraceabilityFieldCodec.SplitTimeStamp(timeStamp, out timeStampPart0, out timeStampPart1, out timeStampPart2);

        // Eight bytes for addresses 4 to 11: the user id high byte first, then interface type,
        // programmer type and the part 1 marker.
        byte[] sessionDataPart1 = new byte[8] {
            userIdByte4,
            userIdByte3,
            userIdByte2,
            userIdByte1,
            userIdByte0,
            interfaceType, 
            programmerType, 
            WRITE_SESSION_DATA_PART_1 };

        // Six bytes for addresses 6 to 11: the timestamp, the packed version high then low byte,
        // and the part 2 marker.
        byte[] sessionDataPart2 = new byte[6]
        {
            timeStampPart2,
            timeStampPart1,
            timeStampPart0,
            (byte)(programmerVersion >> 8 & 0xFF), (byte)(programmerVersion & 0xFF), WRITE_SESSION_DATA_PART_2
        };
        // Each checksum is computed from one part together with the 4-byte command block that is
        // written with it, so the two checksums are calculated separately and each must follow its
        // own part.
        byte checkSum0 = Utility.Calculation.CalculateCheckSum(sessionDataPart1, new byte[4] { START_CONFIGURING_SESSION_CMD, 0, 0, 0 });
        byte checkSum1 = Utility.Calculation.CalculateCheckSum(sessionDataPart2, new byte[4] { START_CONFIGURING_SESSION_CMD, 0, 0, 0 });

        ushort controlCommandEntryMb = CONTROL_COMMAND_ENTRY_MB;
        // The bank stays unlocked for all six writes below and is locked only after the last one.
        UnlockMemoryBank(controlCommandEntryMb, node);

        // Part 1, its command and its checksum must go out before part 2. Part 2 overwrites
        // addresses 6 to 11 of the same area, so writing both parts first would leave only part
        // 2's bytes there.
        WriteMemoryBank(controlCommandEntryMb, PARAMETER_7_ADDRESS, sessionDataPart1, node);
        WriteMemoryBank(controlCommandEntryMb, COMMAND_ADDRESS, new byte[4] { START_CONFIGURING_SESSION_CMD, 0, 0, 0 }, node);
        WriteMemoryBank(controlCommandEntryMb, CHECKSUM_ADDR, new byte[4] { checkSum0, 0, 0, 0 }, node);

        // Part 2 repeats the sequence with its own data and checksum1.
        WriteMemoryBank(controlCommandEntryMb, PARAMETER_5_ADDRESS, sessionDataPart2, node);
        WriteMemoryBank(controlCommandEntryMb, COMMAND_ADDRESS, new byte[4] { START_CONFIGURING_SESSION_CMD, 0, 0, 0 }, node);
        WriteMemoryBank(controlCommandEntryMb, CHECKSUM_ADDR, new byte[4] { checkSum1, 0, 0, 0 }, node);

        LockMemoryBank(controlCommandEntryMb, node);
    }

    private void ReadTraceabilityData(NetworkNode node)
    {
        // Each field is a separate read whose response comes back through
        // OnTraceabilityDataReceived. The lengths (2, 3, 1, 1, 5, 2, 3) match the number of Data
        // bytes the matching case indexes.
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, SESSION_COUNT_ADDRESS, 2, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, INTERNAL_TIME_CODE_ADDRESS, 3, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_PROGRAMMER_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_INTERFACE_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_USER_ID_ADDRESS, 5, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_PROGRAMMER_VERSION_ADDRESS, 2, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD0_SESSION_TIMESTAMP_ADDRESS, 3, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_PROGRAMMER_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_INTERFACE_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_USER_ID_ADDRESS, 5, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_PROGRAMMER_VERSION_ADDRESS, 2, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD1_SESSION_TIMESTAMP_ADDRESS, 3, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_PROGRAMMER_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_INTERFACE_ID_ADDRESS, 1, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_USER_ID_ADDRESS, 5, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_PROGRAMMER_VERSION_ADDRESS, 2, OnTraceabilityDataReceived, node);
        ReadMemoryBank(ZENTEVIK_TRACEABILITY_MB, RECORD2_SESSION_TIMESTAMP_ADDRESS, 3, OnTraceabilityDataReceived, node);
    }

    /// <summary>
    /// Picks the field to fill from response.Addr, so one handler serves all seventeen reads. A
    /// response whose address matches no case falls to default and changes nothing.
    /// </summary>
    private void OnTraceabilityDataReceived(CommunicationMessage response)
    {
        int[] versionNumbers;
        switch (response.Addr)
        {
            case SESSION_COUNT_ADDRESS:
                // Big-endian: bytes 0x01, 0x02 give 258.
                _traceabilityData.SessionCount = (response.Data[0] << 8) + response.Data[1];
                break;
            case INTERNAL_TIME_CODE_ADDRESS:
                // Three bytes, big-endian: 0x01, 0x00, 0x00 give 65536.
                _traceabilityData.InternalTimeCode = (response.Data[0] << 16) + (response.Data[1] << 8) + response.Data[2];
                break;
            case RECORD0_PROGRAMMER_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[0].ProgrammerId = response.Data[0];
                break;
            case RECORD0_INTERFACE_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[0].InterfaceId = response.Data[0];
                break;
            case RECORD0_USER_ID_ADDRESS:
                // The five bytes are passed to ComposeUserId in the order they were received.
                _traceabilityData.TraceabilityRecords[0].UserId = TraceabilityFieldCodec.ComposeUserId(response.Data[0], response.Data[1], response.Data[2], response.Data[3], response.Data[4]);
                break;
            case RECORD0_PROGRAMMER_VERSION_ADDRESS:
                // SplitVersion returns Major, Minor, Micro and Update at indexes 0 to 3, which are
                // copied into the record's four version fields.
                versionNumbers = TraceabilityFieldCodec.SplitVersion(response.Data[0], response.Data[1]);
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMajor = versionNumbers[0];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMinor = versionNumbers[1];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionMicro = versionNumbers[2];
                _traceabilityData.TraceabilityRecords[0].ProgrammerVersionUpdate = versionNumbers[3];
                break;
            case RECORD0_SESSION_TIMESTAMP_ADDRESS:
                // SetSessionTimeStamp stores the decoded timestamp in the record passed to it
                // instead of returning a value.
                TraceabilityFieldCodec.SetSessionTimeStamp(response.Data[0], response.Data[1], response.Data[2], _traceabilityData.TraceabilityRecords[0]);
                break;
            // Records 1 and 2 repeat record 0's decoding at their own addresses, 12 and 24 bytes
            // further on.
            case RECORD1_PROGRAMMER_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[1].ProgrammerId = response.Data[0];
                break;
            case RECORD1_INTERFACE_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[1].InterfaceId = response.Data[0];
                break;
            case RECORD1_USER_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[1].UserId = TraceabilityFieldCodec.ComposeUserId(response.Data[0], response.Data[1], response.Data[2], response.Data[3], response.Data[4]);
                break;
            case RECORD1_PROGRAMMER_VERSION_ADDRESS:
                versionNumbers = TraceabilityFieldCodec.SplitVersion(response.Data[0], response.Data[1]);
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMajor = versionNumbers[0];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMinor = versionNumbers[1];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionMicro = versionNumbers[2];
                _traceabilityData.TraceabilityRecords[1].ProgrammerVersionUpdate = versionNumbers[3];
                break;
            case RECORD1_SESSION_TIMESTAMP_ADDRESS:
                TraceabilityFieldCodec.SetSessionTimeStamp(response.Data[0], response.Data[1], response.Data[2], _traceabilityData.TraceabilityRecords[1]);
                break;
            case RECORD2_PROGRAMMER_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[2].ProgrammerId = response.Data[0];
                break;
            case RECORD2_INTERFACE_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[2].InterfaceId = response.Data[0];
                break;
            case RECORD2_USER_ID_ADDRESS:
                _traceabilityData.TraceabilityRecords[2].UserId = TraceabilityFieldCodec.ComposeUserId(response.Data[0], response.Data[1], response.Data[2], response.Data[3], response.Data[4]);
                break;
            case RECORD2_PROGRAMMER_VERSION_ADDRESS:
                versionNumbers = TraceabilityFieldCodec.SplitVersion(response.Data[0], response.Data[1]);
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMajor = versionNumbers[0];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMinor = versionNumbers[1];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionMicro = versionNumbers[2];
                _traceabilityData.TraceabilityRecords[2].ProgrammerVersionUpdate = versionNumbers[3];
                break;
            case RECORD2_SESSION_TIMESTAMP_ADDRESS:
                TraceabilityFieldCodec.SetSessionTimeStamp(response.Data[0], response.Data[1], response.Data[2], _traceabilityData.TraceabilityRecords[2]);
                break;
            // Addresses not read by ReadTraceabilityData land here and are ignored.
            default:
                break;
        }
    }
}
