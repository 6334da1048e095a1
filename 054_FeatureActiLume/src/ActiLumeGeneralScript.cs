/*
 * Reads and writes one node's general lighting-controller settings in a single memory bank, and
 * exposes them as a one-row DataTable. A read queues seven per-address memory reads. Their replies
 * are decoded into a shared buffer, and the row is added only when the DALI port byte is parsed,
 * which is requested last. A write unlocks the bank, writes each field, sends a settings command
 * entry and then relocks the bank. In reduced mode the caller's fade time is neither validated nor
 * written; instead a read of the output configuration byte is queued first and its fade bits are
 * written back unchanged.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class ActiLumeGeneralScript : FeatureScript
{
    /// <summary>
    /// Bank holding every setting offset below; UsedMemoryBanks reports only this bank.
    /// </summary>
    private const UInt16 FEATURE_MB = 0x640B;

    private const UInt16 CONTROLS_COMMAND_ENTRY_MB = 0x6402;

    /// <summary>
    /// Command sent with value 1 through the command-entry bank once the setting bytes are written.
    /// </summary>
    private const Byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = 0x6F;

    /// <summary>
    /// Byte offsets within FEATURE_MB. The calibrated setpoint spans two bytes, 0x06 and 0x07, so
    /// the output configuration starts at 0x08.
    /// </summary>
    private const Byte REGION = 0x04;
    private const Byte APPLICATION_MODE = 0x05;
    private const Byte CALIBRATED_SETPOINT = 0x06;
    private const Byte OUTPUT_CONFIGURATION = 0x08;
    private const Byte IR_GROUP_ADDR = 0x09;
    private const Byte OCCUPANCY_SHARING = 0x0A;
    private const Byte DALI_PORT_CONFIGURATION = 0x0B;

    /// <summary>
    /// When false, fade time comes from the device rather than from the caller's data.
    /// </summary>
    private readonly Boolean _fullFunctionality;

    /// <summary>
    /// Fade bits (0 to 3) last captured by ReceiveFadeTime; WriteGeneralData uses this only when
    /// _fullFunctionality is false.
    /// </summary>
    private Byte _fadeTimeBuffer;
    /// <summary>
    /// Collects fields across the separate read replies; ReadGeneralValues replaces it before each
    /// read.
    /// </summary>
    private ActiLumeGeneralData _generalDataReadBuffer;

    internal ActiLumeGeneralScript(ICommunicationManager commManager, Boolean fullFunctionality)
        : base(commManager)
    {
        _fullFunctionality = fullFunctionality;

        // Column order must match the positional argument order in AddGeneralDataRow.
        var dataTable = new System.Data.DataTable(FeatureSet.ActiLumeGeneral.Values);

        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.Region, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.Mode, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.CalibratedSetpoint, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.DaliConfig, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.OccupancySharing, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.IrChannel, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.BurnIn, typeof(Boolean));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.WalkTest, typeof(Boolean));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.FadeTime, typeof(Int32));
        dataTable.Columns.Add(FeatureSet.ActiLumeGeneral.SendHvacMessages, typeof(Boolean));

        FeatureData.Add(FeatureSet.ActiLumeGeneral.Values, dataTable);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { FEATURE_MB };
    }

    // Public Methods

    internal void ReadGeneralValues(NetworkNode node)
    {
        // The table stays empty until the DALI port reply completes the new row.
        FeatureData[FeatureSet.ActiLumeGeneral.Values].Clear();
        _generalDataReadBuffer = new ActiLumeGeneralData();
        QueueAction(() => ReadGeneralMemory(node), FeatureSet.ActiLumeGeneral.Values, ReadWriteStatus.GetGeneralData, node);
    }

    internal void ValidateGeneralData(ActiLumeGeneralData actiLumeGeneralData, NetworkNode node)
    {
        if (actiLumeGeneralData == null)
        {
            throw new ArgumentNullException("Argument cannot be null");
        }

        // These checks run before the table is cleared and before any action is queued.
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Region", actiLumeGeneralData.Region, 0, 1);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Application Mode", actiLumeGeneralData.ApplicationMode, 1, 2);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Calibrated Setpoint", actiLumeGeneralData.CalibratedSetpoint, 0, 254);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("DALI Port Configuration", actiLumeGeneralData.DaliConfig, 0, 2);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("IR Group Address", actiLumeGeneralData.IrGroupAddr, 0, 7);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("Occupancy Sharing", actiLumeGeneralData.OccupancySharing, 0, 2);

        if (_fullFunctionality)
        {
            FeatureActiLumeUtility.ValidateValueIsWithinRange("Fade Time", actiLumeGeneralData.FadeTime, 0, 3);
        }

        FeatureData[FeatureSet.ActiLumeGeneral.Values].Clear();
        var actionList = new List<Action>();
        // In reduced mode the output configuration read is queued ahead of the write, so
        // _fadeTimeBuffer holds the device's current fade bits when that byte is packed.
        if (!_fullFunctionality)
        {
            actionList.Add(() => ReadGeneralData(node));
        }
        actionList.Add(() => WriteGeneralData(actiLumeGeneralData, node));
        QueueActions(actionList, FeatureSet.ActiLumeGeneral.Values, ReadWriteStatus.SetGeneralData, node);
    }

    // Private Methods

    protected void WriteGeneralData(ActiLumeGeneralData actiLumeGeneralData, NetworkNode node)
    {
        // DALI port byte layout: bits 0-1 hold the DALI config, bit 2 burn-in and bit 3 walk test.
        // For example, BurnIn true, WalkTest false and DaliConfig 2 give 0x04 | 0x02 = 0x06.
        var burnIn = (Byte)((actiLumeGeneralData.BurnIn ? 1 : 0) << 2);
        var walkTest = (Byte)((actiLumeGeneralData.WalkTest ? 1 : 0) << 3);
        var daliConfig = (Byte)actiLumeGeneralData.DaliConfig;
        var sendHvacMessages = (Byte)(actiLumeGeneralData.SendHvacMessages ? 1 : 0);
        // Output configuration layout: bit 0 is the HVAC flag and bits 1-2 the fade time. For
        // example, fade 3 with HVAC on gives 0x06 | 0x01 = 0x07.
        var ledDim = (byte)(_fullFunctionality ? actiLumeGeneralData.FadeTime << 1 : _fadeTimeBuffer << 1);

        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, REGION, new[] { (Byte)actiLumeGeneralData.Region }, node);
        WriteMemoryBank(FEATURE_MB, APPLICATION_MODE, new[] { (Byte)actiLumeGeneralData.ApplicationMode }, node);
        // Written high byte first, so 254 becomes 0x00 0xFE; ParseGeneralMessage reverses this.
        WriteMemoryBank(FEATURE_MB, CALIBRATED_SETPOINT, Conversion.ToBigEndianByteArray((UInt16)actiLumeGeneralData.CalibratedSetpoint), node);
        WriteMemoryBank(FEATURE_MB, OUTPUT_CONFIGURATION, new[] { (Byte)(sendHvacMessages | ledDim) }, node);
        WriteMemoryBank(FEATURE_MB, IR_GROUP_ADDR, new[] { (Byte)actiLumeGeneralData.IrGroupAddr }, node);
        WriteMemoryBank(FEATURE_MB, OCCUPANCY_SHARING, new[] { (Byte)actiLumeGeneralData.OccupancySharing }, node);
        WriteMemoryBank(FEATURE_MB, DALI_PORT_CONFIGURATION, new[] { (Byte)(burnIn | walkTest | daliConfig) }, node);
        // Issued after all field writes and before the bank is relocked.
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD, new Byte[] { 1 }, node, true);
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Values are passed in the same order as the columns created in the constructor.
    /// </summary>
    protected void AddGeneralDataRow(ActiLumeGeneralData actiLumeGeneralData)
    {
        var dataRows = FeatureData[FeatureSet.ActiLumeGeneral.Values].Rows;
        dataRows.Add(actiLumeGeneralData.Region,
            actiLumeGeneralData.ApplicationMode,
            actiLumeGeneralData.CalibratedSetpoint,
            actiLumeGeneralData.DaliConfig,
            actiLumeGeneralData.OccupancySharing,
            actiLumeGeneralData.IrGroupAddr,
            actiLumeGeneralData.BurnIn,
            actiLumeGeneralData.WalkTest,
            actiLumeGeneralData.FadeTime,
            actiLumeGeneralData.SendHvacMessages);
    }

    /// <summary>
    /// Every reply goes to ParseGeneralMessage. DALI_PORT_CONFIGURATION is requested last because
    /// parsing it adds the row.
    /// </summary>
    protected void ReadGeneralMemory(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, REGION, 0x01, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, APPLICATION_MODE, 0x01, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, CALIBRATED_SETPOINT, 0x02, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, OUTPUT_CONFIGURATION, 0x01, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, IR_GROUP_ADDR, 0x01, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, OCCUPANCY_SHARING, 0x01, ParseGeneralMessage, node);
        ReadMemoryBank(FEATURE_MB, DALI_PORT_CONFIGURATION, 0x01, ParseGeneralMessage, node);
    }

    protected void ReceiveFadeTime(CommunicationMessage message)
    {
        // Only the output configuration byte carries the fade bits.
        if (message.Addr != OUTPUT_CONFIGURATION)
        {
            return;
        }

        // Same mask and shift as ParseGeneralMessage. For example, 0x07 & 0x06 = 0x06, and
        // shifting right by one gives 3.
        _fadeTimeBuffer = (Byte)((message.Data[0] & 0x06) >> 1);
    }

    protected void ParseGeneralMessage(CommunicationMessage message)
    {
        var addr = message.Addr;

        switch (addr)
        {
            case REGION:
                _generalDataReadBuffer.Region = (Int32)message.Data[0];
                break;
            case APPLICATION_MODE:
                _generalDataReadBuffer.ApplicationMode = (Int32)message.Data[0];
                break;
            case CALIBRATED_SETPOINT:
                // Rebuilds the big-endian value: 0x00, 0xFE gives 254.
                _generalDataReadBuffer.CalibratedSetpoint = (message.Data[0] << 8) + message.Data[1];
                break;
            case OUTPUT_CONFIGURATION:
                {
                    var data = message.Data[0];
                    _generalDataReadBuffer.SendHvacMessages = (data & 0x01) == 0x01;
                    // The fade time ignores bit 0 (HVAC) and any bits above bit 2.
                    _generalDataReadBuffer.FadeTime = (data & 0x06) >> 1;
                    break;
                }
            case IR_GROUP_ADDR:
                _generalDataReadBuffer.IrGroupAddr = message.Data[0];
                break;
            case OCCUPANCY_SHARING:
                _generalDataReadBuffer.OccupancySharing = message.Data[0];
                break;
            case DALI_PORT_CONFIGURATION:
                {
                    var data = message.Data[0];
                    // Splits the byte packed by WriteGeneralData: 0x06 gives DaliConfig 2, BurnIn
                    // true and WalkTest false.
                    _generalDataReadBuffer.DaliConfig = data & 0x03;
                    _generalDataReadBuffer.BurnIn = (((data & 0x04) >> 2) == 0x01);
                    _generalDataReadBuffer.WalkTest = (((data & 0x08) >> 3) == 0x01);
                    // This is the only place a row is added, so this reply completes a read.
                    AddGeneralDataRow(_generalDataReadBuffer);
                    break;
                }
        }
    }

    /// <summary>
    /// Reduced mode needs only the fade bits, so just the output configuration byte is read, and
    /// its reply goes to ReceiveFadeTime.
    /// </summary>
    private void ReadGeneralData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, OUTPUT_CONFIGURATION, 0x01, ReceiveFadeTime, node);
    }
}
