using CommLayer;
using CommLayerInterface;
using FeatureActiLume.Scripts;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using static FeatureActiLume.FeatureActiLumeUtility;
using static FeatureActiLume.Scripts.ActiLumeWirelessGeneralScripts;

internal class WirelessGeneralFeature : FeatureScript
{
    private const ushort CONTROLS_CAPABILITIES_MB = 25660;
    private const byte CONTROL_FEATURES_CONFIGURATION_3 = 9;
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 25661;
    private const byte SET_FEATURE_CMD = 0x01;
    private const byte HUNDRED_HOURS_BURN_IN_CMD_VALUE = 2;
    private const byte AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD = 111;
    private const ushort FEATURE_MB = 25663;
    private const byte REGION = 4;
    private const byte APPLICATION_MODE = 5;
    private const byte CALIBRATED_SETPOINT = 6;
    private const byte IR_GROUP_ADDR = 9;
    private const byte SETPOINT_CORRECTION_FACTOR = 24;
    private const byte OCCUPANCY_MODE_OVERRIDE = 25;

    /// <summary>
    /// This variable is the buffer we use during a read operation to hold the temporary data of the read as we
    /// coordinate with all devices.
    /// </summary>
    private ActiLumeWirelessGeneralData _generalDataReadBuffer;

    internal WirelessGeneralFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Each table is named after the key it is stored under in FeatureData, and the general
        // table's columns follow the order used in AddGeneralDataRow.
        var burnInTable = new DataTable(FeatureSet.ActiLumeWirelessGeneral.BurnIn);
        var generalDataTable = new DataTable(FeatureSet.ActiLumeWirelessGeneral.Values);

        burnInTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.BurnIn, typeof(bool));

        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.Region, typeof(int));
        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.Mode, typeof(int));
        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.CalibratedSetpoint, typeof(int));
        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.IrChannel, typeof(int));
        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.SetpointCorrectionFactor, typeof(int));
        generalDataTable.Columns.Add(FeatureSet.ActiLumeWirelessGeneral.OccupancyModeOverride, typeof(int));

        FeatureData.Add(FeatureSet.ActiLumeWirelessGeneral.Values, generalDataTable);
        FeatureData.Add(FeatureSet.ActiLumeWirelessGeneral.BurnIn, burnInTable);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {AREALIGHTING};
    }

    /// <summary>
    /// This function clears the general data table, prepares a fresh read buffer and queues the read of
    /// the general memory bank values for <paramref name="node"/>.
    /// </summary>
    /// <param name="node">The node the script is intending to be ran on.</param>
    internal void QueueGeneralRead(NetworkNode node)
    {
        // Clearing first means the table holds only the row from this read once the last value is
        // parsed.
        FeatureData[FeatureSet.ActiLumeWirelessGeneral.Values].Clear();

        // A fresh buffer keeps values from a previous read from appearing in the new row if a
        // value is not received.
        _generalDataReadBuffer = new ActiLumeWirelessGeneralData();

        QueueAction(() => ReadGeneralBanks(node), FeatureSet.ActiLumeWirelessGeneral.Values, ReadWriteStatus.Start, node);
    }

    /// <summary>
    /// This function clears the burn in data table and queues the read of the burn in state for <paramref name="node"/>.
    /// </summary>
    /// <param name="node">The node the script is intending to be ran on.</param>
    internal void QueueCommandRead(NetworkNode node)
    {
        // The burn-in table is emptied so that it holds only the single row added by
        // ParseBurnInMessage.
        FeatureData[FeatureSet.ActiLumeWirelessGeneral.BurnIn].Clear();

        QueueAction(() => ReadCommandBank(node), FeatureSet.ActiLumeWirelessGeneral.BurnIn, ReadWriteStatus.Start, node);
    }

    /// <summary>
    /// This function validates the values, clears the existing rows in the general data table
    /// then queues the script that writes the desired values to the device.
    /// </summary>
    /// <param name="generalData">The general data values variable, which is representative of the fields in the
    /// GeneralData data table.</param>
    /// <param name="node">The node the script is intending to be ran on.</param>
    internal void ValidateAndQueueSettings(ActiLumeWirelessGeneralData generalData, NetworkNode node)
    {
        // A null value is rejected here, before any table is cleared or any action is queued.
        if (generalData == null)
        {
            throw new ArgumentNullException("'GeneralData' cannot be empty, and must have a value to write.");
        }

        // The setpoint range check applies only when the calibrated setpoint override is not set.
        if (!generalData.CalibratedSetpointOverride)
        {
            ValidateValueIsWithinRange("targetSetpointFc", generalData.Mode, 1, ConstantTable.arr(33));
        }

        ValidateValueIsWithinRange("IrChannel",
            generalData.IrChannel,
            0,
            ConstantTable.arr(9));

        ValidateValueIsWithinRange("setpointCorrectionFactor",
            generalData.SetpointCorrectionFactor,
            ConstantTable.arr(25),
            ConstantTable.arr(21));

        // The occupancy response must be 0, 1 or 2, so it always fits in the single byte written
        // for it.
        ValidateValueIsWithinRange("occupancyMode",
            generalData.OccupancyModeOverride,
            0,
            2);

        // The table is emptied before the write is queued. Only a later read fills it again, so
        // the table never shows values that have not been read back.
        FeatureData[FeatureSet.ActiLumeWirelessGeneral.Values].Clear();

        QueueAction(() => WriteSettingsToBanks(generalData, node),
            FeatureSet.ActiLumeWirelessGeneral.Values,
            ReadWriteStatus.Complete,
            node);
    }

    /// <summary>
    /// This queues the set command to write the specified value to this device
    /// </summary>
    /// <param name="burnIn"> True = enabled, False = Not Enabled</param>
    /// <param name="node"></param>
    internal void QueueBurnInWrite(bool burnIn, NetworkNode node)
    {
        FeatureData[FeatureSet.ActiLumeWirelessGeneral.BurnIn].Clear();

        QueueAction(() => WriteBurnInCommand(burnIn, node),
            FeatureSet.ActiLumeWirelessGeneral.BurnIn,
            ReadWriteStatus.Complete,
            node);
    }

    /// <summary>
    /// This script will populate the data table in the feature to reflect
    /// the values that were just read in (i.e. from the remote device)
    /// </summary>
    /// <param name="generalData"></param>
    protected void AddGeneralDataRow(ActiLumeWirelessGeneralData generalData)
    {
        var generalDataTable = FeatureData[FeatureSet.ActiLumeWirelessGeneral.Values].Rows;

        // The values must be added in the same order as the columns were defined in the
        // constructor.
        generalDataTable.Add(generalData.Region,
            generalData.Mode,
            generalData.CalibratedSetpoint,
            generalData.IrChannel,
            generalData.SetpointCorrectionFactor,
            generalData.OccupancyModeOverride);
    }

    protected void AddBurnInRow(bool burnIn)
    {
        var generalDataTable = FeatureData[FeatureSet.ActiLumeWirelessGeneral.BurnIn].Rows;

        generalDataTable.Add(burnIn);
    }

    /// <summary>
    /// This script reads every general value from the area lighting memory bank of the device.
    /// The row is added once the last value has been received.
    /// </summary>
    /// <param name="node"></param>
    protected void ReadGeneralBanks(NetworkNode node)
    {
        ReadMemoryBank(AREALIGHTING, REGION, 1, ParseGeneralMessage, node);

        ReadMemoryBank(AREALIGHTING, APPLICATION_MODE, 1, ParseGeneralMessage, node);

        ReadMemoryBank(AREALIGHTING, CALIBRATED_SETPOINT, 2, ParseGeneralMessage, node);

        ReadMemoryBank(AREALIGHTING, IR_GROUP_ADDR, 1, ParseGeneralMessage, node);

        ReadMemoryBank(AREALIGHTING, SETPOINT_CORRECTION_FACTOR, 1, ParseGeneralMessage, node);

        // Keep this read last, because ParseGeneralMessage adds the table row when this value is
        // parsed. If it were moved earlier, later values would be missing from the row.
        ReadMemoryBank(AREALIGHTING, OCCUPANCY_MODE_OVERRIDE, 1, ParseGeneralMessage, node);
    }

    protected void ReadCommandBank(NetworkNode node)
    {
        // The burn-in state is read from one byte of the capabilities bank, at the features
        // configuration address.
        ReadMemoryBank(CONTROLS_CAPABILITIES_MB,
            CONTROL_FEATURES_CONFIGURATION_3,
            1,
            ParseBurnInMessage, node);
    }

    /// <summary>
    /// This function writes the populated <paramref name="actiLumeWirelessGeneralData"/> out to the
    /// memory bank of the device and then applies it with a command entry.
    /// </summary>
    /// <param name="actiLumeWirelessGeneralData">The data used to represent the values in a <see cref="DataTable"/>.</param>
    /// <param name="node"></param>
    protected void WriteSettingsToBanks(ActiLumeWirelessGeneralData actiLumeWirelessGeneralData, NetworkNode node)
    {
        // The bank is unlocked before any write and locked again before the command entry, so the
        // writes always happen while it is unlocked.
        UnlockMemoryBank(AREALIGHTING, node);

        //WRITE APP MODE
        WriteMemoryBank(AREALIGHTING, APPLICATION_MODE, new byte[] { (byte)actiLumeWirelessGeneralData.Mode }, node);

        //WRITE IR CHANNEL
        WriteMemoryBank(AREALIGHTING, IR_GROUP_ADDR, new byte[] { (byte)actiLumeWirelessGeneralData.IrChannel }, node);

        //WRITE SETPOINT CORRECTION FACTOR
        WriteMemoryBank(AREALIGHTING, SETPOINT_CORRECTION_FACTOR, new byte[] { (byte)actiLumeWirelessGeneralData.SetpointCorrectionFactor }, node);

        //WRITE OCCUPANCY RESPONSE
        WriteMemoryBank(AREALIGHTING, OCCUPANCY_MODE_OVERRIDE, new byte[] { (byte)actiLumeWirelessGeneralData.OccupancyModeOverride }, node);

        // This payload is sent with the area lighting settings command after the bank is locked,
        // so the device applies the values written above.
        byte[] commandEntry = new byte[] { 0x01 };

        LockMemoryBank(AREALIGHTING, node);

        WriteCommandEntry(FEATURE_MB, AREA_LIGHTING_CONTROL_SYSTEM_SETTINGS_CMD, commandEntry, node, true);
    }

    protected void WriteBurnInCommand(bool burnIn, NetworkNode node)
    {
        // The payload is the enable flag (1 or 0) followed by the burn-in feature value, in that
        // order.
        byte cmdValue = (byte) (burnIn ? 1 : 0);

        // The command is built from these two bytes in this order: the flag first, then
        // HUNDRED_HOURS_BURN_IN_CMD_VALUE.
        byte[] commandEntryBytes = {
            cmdValue,
            HUNDRED_HOURS_BURN_IN_CMD_VALUE
        };

        WriteCommandEntry(FEATURE_MB,
            SET_FEATURE_CMD,
            commandEntryBytes,
            node,
            true);
    }

    /// <summary>
    /// This function is used to process the data of a general memory bank read
    /// </summary>
    /// <param name="message"></param>
    protected void ParseGeneralMessage(CommunicationMessage message)
    {
        byte MB_Addr = message.Addr;

        // Parsed values go into the buffer created by the latest QueueGeneralRead. A read queued
        // later replaces it, so values from different reads never share one row.
        ActiLumeWirelessGeneralData generalData = _generalDataReadBuffer;

        const int LITTLE_ENDIAN_SHIFTING_VALUE = 0x08;

        #region BUILDING A MESSAGE OUT OF THE DATA READ IN

        switch (MB_Addr)
        {
            case REGION: // REGION
                generalData.Region = message.Data[0];
                return;

            case APPLICATION_MODE: //APP MODE
                generalData.Mode = message.Data[0];
                return;

            case CALIBRATED_SETPOINT: // CALIBRATED SETPOINT
                // The first byte is the high byte and the second the low byte. For example, data
                // 0x01, 0x2C gives (1 << 8) + 44 = 300.
                generalData.CalibratedSetpoint = (message.Data[0] << LITTLE_ENDIAN_SHIFTING_VALUE) + message.Data[1];
                return;

            case IR_GROUP_ADDR: // IR GROUP ADDRESS
                generalData.IrChannel = message.Data[0];
                return;

            case SETPOINT_CORRECTION_FACTOR: //SETPOINT CORRECTION FACTOR
                generalData.SetpointCorrectionFactor = message.Data[0];
                return;

            case OCCUPANCY_MODE_OVERRIDE: // OCCUPANCY MODE OVERRIDE
                generalData.OccupancyModeOverride = message.Data[0];
                break;

            default:
                return;
        }

        // The row is added only after the occupancy override value arrives. This relies on it
        // being the last read queued in ReadGeneralBanks; earlier values only fill the buffer.
        AddGeneralDataRow(generalData);
        #endregion
    }

    protected void ParseBurnInMessage(CommunicationMessage message)
    {
        const byte MEMORY_BANK = CONTROL_FEATURES_CONFIGURATION_3;

        byte MB_Addr = message.Addr;

        // Replies from other addresses are ignored, so no row is added for them.
        if (MB_Addr != MEMORY_BANK)
        {
            return;
        }

        const byte STARTINDEX = 0;

        const int BURNIN_BIT_INDEX = 0x4;
        const int BIT_SHIFT_DISTANCE = 2;

        // This masks bit 2 (0x04) and shifts it down to 0 or 1. For example, 0x05 gives 0x04, then
        // 1, so burn-in is true; 0x03 gives 0, so it is false.
        bool burnIn = ((message.Data[STARTINDEX] & BURNIN_BIT_INDEX) >> BIT_SHIFT_DISTANCE) == 0x1;

        AddBurnInRow(burnIn);
    }
}
