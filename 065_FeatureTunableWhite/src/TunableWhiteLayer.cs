/*
 * Reads and writes a node's tunable white settings through memory bank transfers and unpacks the
 * replies into the FeatureData tables. The internal entry points first clear the tables they
 * refill, then queue a read through QueueAction. Each read names a callback that parses
 * message.Data into table rows when the reply arrives. The configuration block sits at offset 4 of
 * the configuration EEPROM page and the Tc offset at offset 4 of the OEM page; writes to either
 * page are wrapped in an unlock, write, lock sequence. The flextune page is read in two steps: a
 * state byte at offset 0 decides whether the status byte at offset 9 is fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using NetworkLayout;
using Utility;
using FeatureGenerics;
using SymbolTable;

using CommLayerInterface;

/// <summary>
/// Fills in the TunableWhiteScript hooks with concrete pages, offsets, lengths and parsers; the
/// constructor only forwards the communication manager to the base class.
/// </summary>
internal class TunableWhiteLayer : TunableWhiteScript
{
    #region Constructor
    public TunableWhiteLayer(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Methods
    public override List<UInt16> UsedMemoryBanks()
    {
        // Lists the two pages this class unlocks and writes; PAGE_FLEXTUNE is only read here and
        // is not in the list.
        return new List<UInt16>() { CommandSymbol.PAGE_CONFIGURATION_EEPROM, CommandSymbol.PAGE_OEM_SPACE_TWL };
    }

    /// <summary>
    /// Clears the tunable white tables and queues the read of the configuration block
    /// </summary>
    internal override void ApplyDefaults(NetworkNode node)
    {
        // All 19 configuration tables are emptied before the read is queued. OnMessageReceived
        // only appends rows, so without this a second ApplyDefaults would leave the old values in
        // front of the new ones.
        this.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        this.FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        this.FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        this.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        this.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        this.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        this.FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        this.FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        this.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        this.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        this.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        this.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        this.FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        this.FeatureData[FeatureSet.TunableWhite.CoolAOC].Clear();
        this.FeatureData[FeatureSet.TunableWhite.WarmAOC].Clear();
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        this.FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        this.FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        this.FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();

        // The read itself runs later, when the queued action executes. It is filed under
        // FeatureSet.TunableWhite.Values rather than under any single table key.
        QueueAction(() => ApplyNodeState(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.OK, node);
    }

    /// <summary>
    /// Clears the flextune properties and queues the read of the flextune state
    /// </summary>
    internal override void ResetNode(NetworkNode node)
    {
        // Emptied first because both flextune callbacks append exactly one row per completed read.
        this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        // Starts the two-step flextune read: WriteNodeState fetches the state byte, and
        // OnValuesWritten then chooses the second step.
        QueueAction(() => WriteNodeState(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.OK, node);
    }

    /// <summary>
    /// Queues the read of the flextune status byte
    /// </summary>
    internal override void ValidateNode(NetworkNode node)
    {
        // Unlike ResetNode, this goes straight to the status byte at offset 9 without checking the
        // state byte, and it clears no table first.
        QueueAction(() => ReadNodeState(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.OK, node);
    }

    /// <summary>
    /// Reads the flextune state byte
    /// </summary>
    protected override void WriteNodeState(NetworkNode node)
    {
        // Reads one byte at offset 0 of the flextune page; OnValuesWritten receives it and decides
        // whether the status byte is also needed.
        ReadMemoryBank(CommandSymbol.PAGE_FLEXTUNE, 0, 1, OnValuesWritten, node);
    }

    /// <summary>
    /// Reads the flextune status byte
    /// </summary>
    protected override void ReadNodeState(NetworkNode node)
    {
        // Reads the single byte at offset 9, the same byte OnValuesWritten requests when the state
        // byte is 9.
        ReadMemoryBank(CommandSymbol.PAGE_FLEXTUNE, 9, 1, OnStatusReport, node);
    }

    /// <summary>
    /// Reads the tunable white configuration block
    /// </summary>
    protected override void ApplyNodeState(NetworkNode node)
    {
        // Reading starts at offset 4, so message.Data[0] corresponds to page byte 4.
        // OnMessageReceived indexes up to Data[96], so TWL_PARAMETERS_READ_LENGTH must cover at
        // least 97 bytes.
        ReadMemoryBank(CommandSymbol.PAGE_CONFIGURATION_EEPROM, 4, (byte)CommandSymbol.TWL_PARAMETERS_READ_LENGTH, OnMessageReceived, node);
    }

    /// <summary>
    /// gets the tc offset
    /// </summary>
    protected override void ReadTcOffsetValues(NetworkNode node)
    {
        // Two bytes at offset 4 of the OEM page, which OnReadCompleted turns into one signed
        // value.
        ReadMemoryBank(CommandSymbol.PAGE_OEM_SPACE_TWL, 4, 2, OnReadCompleted, node);
    }

    /// <summary>
    /// Writes the configuration bytes
    /// </summary>
    protected override void WriteValues(byte[] values, NetworkNode node)
    {
        // The write is placed between unlock and lock, so the page is relocked after every write.
        // The start offset of 4 matches ApplyNodeState, so values[i] lands on the byte that later
        // comes back as Data[i].
        UnlockMemoryBank(CommandSymbol.PAGE_CONFIGURATION_EEPROM, node);
        WriteMemoryBank(CommandSymbol.PAGE_CONFIGURATION_EEPROM, 4, values, node);
        LockMemoryBank(CommandSymbol.PAGE_CONFIGURATION_EEPROM, node);
    }

    /// <summary>
    /// Writes the tc offset bytes of the oem space
    /// </summary>
    protected override void WriteTcOffsetBytes(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock order as WriteValues; offset 4 matches ReadTcOffsetValues, so a
        // two-byte array written here is what OnReadCompleted reads back.
        UnlockMemoryBank(CommandSymbol.PAGE_OEM_SPACE_TWL, node);
        WriteMemoryBank(CommandSymbol.PAGE_OEM_SPACE_TWL, 4, values, node);
        LockMemoryBank(CommandSymbol.PAGE_OEM_SPACE_TWL, node);
    }

    /// <summary>
    /// Adds the values of the tunable white configuration block to the feature tables
    /// </summary>
    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Each table gets one row per reply. Byte 0 is the method; then come ten two-byte fields
        // at Data[1..20], paired in ascending index order and converted with Conversion.ToUShort.
        byte configurationMethod = message.Data[0];
        this.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configurationMethod);

        this.FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[1], message.Data[2] }));

        this.FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[3], message.Data[4] }));

        this.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[5], message.Data[6] }));

        this.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[7], message.Data[8] }));

        this.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[9], message.Data[10] }));

        this.FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[11], message.Data[12] }));

        this.FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[13], message.Data[14] }));

        this.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[15], message.Data[16] }));

        this.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[17], message.Data[18] }));

        this.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[19], message.Data[20] }));

        // The only single-byte field after the method, so PowerOnTc starts at Data[22].
        this.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(
            message.Data[21]);

        this.FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[22], message.Data[23] }));

        // Jumps to Data[30]; bytes 24 to 29 hold TcCoolest, TcWarmest and SystemFailureTc, which
        // are stored at the end of this method.
        this.FeatureData[FeatureSet.TunableWhite.CoolAOC].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[30], message.Data[31] }));

        this.FeatureData[FeatureSet.TunableWhite.WarmAOC].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[32], message.Data[33] }));

        #region Duty cycles
        // There are 21 duty cycle rows, each three bytes: one byte for the first column and a
        // ushort from the next two bytes for the second. Row n starts at 34 + 3n; for example, row
        // 2 uses Data[40], then Data[41..42], and the last row uses Data[94..96].
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[34], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[35], message.Data[36] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[37], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[38], message.Data[39] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[40], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[41], message.Data[42] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[43], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[44], message.Data[45] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[46], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[47], message.Data[48] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[49], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[50], message.Data[51] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[52], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[53], message.Data[54] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[55], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[56], message.Data[57] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[58], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[59], message.Data[60] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[61], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[62], message.Data[63] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[64], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[65], message.Data[66] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[67], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[68], message.Data[69] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[70], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[71], message.Data[72] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[73], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[74], message.Data[75] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[76], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[77], message.Data[78] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[79], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[80], message.Data[81] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[82], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[83], message.Data[84] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[85], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[86], message.Data[87] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[88], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[89], message.Data[90] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[91], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[92], message.Data[93] }) });
        this.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
            new object[] { message.Data[94], (UInt16)Conversion.ToUShort(new byte[2] { message.Data[95], message.Data[96] }) });
        #endregion

        // Adding these after the duty cycles does not affect their values, because each field goes
        // to its own table and is taken from fixed byte positions.
        this.FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[24], message.Data[25] }));

        this.FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[26], message.Data[27] }));

        this.FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(
            (UInt16)Conversion.ToUShort(new byte[2] { message.Data[28], message.Data[29] }));
    }

    /// <summary>
    /// Handles the result of the tc offset read
    /// </summary>
    protected override void OnReadCompleted(CommunicationMessage message)
    {
        //Reconstruct the int16 from 2 bytes
        byte[] value = new byte[2] { message.Data[0], message.Data[1] };
        // Converted as signed Int16, unlike the ushort fields of the configuration block, so the
        // stored offset can be negative.
        Int16 returnValue = Conversion.ToShort(value);

        //Adding the received data to the offsettable
        this.FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(returnValue);
    }

    /// <summary>
    /// Handles the flextune state: reads the status byte when flextune is active, otherwise stores zero
    /// </summary>
    protected override void OnValuesWritten(CommunicationMessage message)
    {
        byte flexTuneState = message.Data[0];
        // The state byte is compared with 9, and only that value leads to the second read of the
        // status byte at offset 9 through OnStatusReport.
        if (flexTuneState == 9)
        {
            // Uses message.Node because the node parameter of the first read is not available in
            // this callback.
            ReadMemoryBank(CommandSymbol.PAGE_FLEXTUNE, 9, 1, OnStatusReport, message.Node);
        }
        else
        {
            // Stores 0 instead of reading, so FlexTuneProperties still gets exactly one row per
            // flextune check on either branch.
            this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
        }
    }

    /// <summary>
    /// Adds the received flextune status byte
    /// </summary>
    protected override void OnStatusReport(CommunicationMessage message)
    {
        // Stores the raw status byte unchanged; this callback serves both ReadNodeState and the
        // state-9 branch of OnValuesWritten.
        this.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(
            message.Data[0]);
    }
    #endregion
}
