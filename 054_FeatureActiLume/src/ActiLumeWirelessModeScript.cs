using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using FeatureSet = Utility.FeatureSet;

/// <summary>
/// Script for setting ActiLume wireless mode settings
/// </summary>
internal class ActiLumeWirelessModeScript : FeatureScript
{
    //Memory Bank Addresses
    internal const UInt16 CONTROLS_APPLICATION_MODE_SETTINGS_MB = 0x6440; //Memory Bank for ActiLume Wireless Mode Values

    //Memory Bank Register Addresses
    private const Byte HOLD_TIME = 0x04; //Hold timer memory bank register address
    private const Byte PROLONG_TIME = 0x07; //Prolong timer memory bank register address
    private const Byte POWER_UP = 0x09; //Power up level memory bank register address
    private const Byte BACKGROUND_LEVEL = 0x0a; //Background level memory bank register address
    private const Byte TASK_LEVEL = 0x0e; //Task level memory bank register address

    /// <summary>
    /// Sets how many group entries QueueGroupModeWrite expects and how many times its loops run.
    /// </summary>
    private const int NUMBER_OF_CHANNELS = 1; //Number of channels per ActiLume device

    //Memory Bank Addresses
    private const int CHANNEL = 1; //Channel number
    /// <summary>
    /// The group settings are kept in a separate bank from the general settings; this one is
    /// selected per mode and channel.
    /// </summary>
    private const UInt16 CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB = 0x6441; //Memory Bank for ActiLume Wireless Mode Group Settings
    private const byte BASIC_CONTROL_CONFIGURATION = 0x04; //Basic control profile configuration

    //Memory Bank Addresses
    private const UInt16 CONTROLS_COMMAND_ENTRY_MB = 0x643D; //Memory bank for command entry

    //Memory Bank Register Addresses
    private const Byte APPLICATION_MODE_SETTINGS_CMD = 0x70; //Command entry register for selecting the mode
    private const Byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 0x71; //Command entry register for selecting the mode channel

    //Global Variables
    internal ActiLumeWirelessModeGeneralData GeneralDataReadBuffer = null;
    private ActiLumeWirelessModeGroupData _groupDataReadBuffer = null;

    /// <summary>
    /// Initialize a new instance of the ActiLumeWirelessModeScript class.
    /// </summary>
    /// <param name="commManager">The communication manager</param>
    internal ActiLumeWirelessModeScript(ICommunicationManager commManager) : base(commManager)
    {
        // The column order must match the argument order of rows.Add in AddGeneralValuesRow,
        // because values are placed by position.
        var actiLumeModeGeneralData = new DataTable(FeatureSet.ActiLumeWirelessMode.GeneralValues);
        actiLumeModeGeneralData.Columns.Add(FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(Int32));
        actiLumeModeGeneralData.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(Int32));
        actiLumeModeGeneralData.Columns.Add(FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(Int32));
        actiLumeModeGeneralData.Columns.Add(FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(Int32));
        actiLumeModeGeneralData.Columns.Add(FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(Int32));
        base.FeatureData.Add(FeatureSet.ActiLumeWirelessMode.GeneralValues, actiLumeModeGeneralData);

        // This table has a single column, filled by position in AddGroupValuesRow.
        var actiLumeModeGroupData = new DataTable();
        actiLumeModeGroupData.Columns.Add(FeatureSet.ActiLumeWirelessMode.GroupOccupancyMode, typeof(Int32));
        base.FeatureData.Add(FeatureSet.ActiLumeWirelessMode.GroupValues, actiLumeModeGroupData);
    }

    /// <summary>
    /// Returns the list of memory banks required by this script.
    /// </summary>
    /// <returns>A list of memory banks required by this script.</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // These are the two banks this script reads and writes. The command entry bank is not
        // included in this list.
        return new List<UInt16> { CONTROLS_APPLICATION_MODE_SETTINGS_MB, CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB };
    }

    /// <summary>
    /// Queues a command to change to the user defined mode and then read the latest values for that mode.
    /// </summary>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">Network node to communicate with</param>
    internal void QueueGeneralModeReads(int modeNumber, NetworkNode node)
    {
        string table = FeatureSet.ActiLumeWirelessMode.GeneralValues;
        // The old rows are removed so the table holds only the values for the mode being read.
        base.FeatureData[table].Clear();//Clear table of all existing data before reading new values
        // The buffer must exist before the queued reads reply, because OnGeneralBankMessage writes
        // into it without a null check.
        GeneralDataReadBuffer = new ActiLumeWirelessModeGeneralData();//Clear data buffer to prepare for reading

        var tasks = new List<Action>
        {
            () => WriteCommandChangeSelectedMode(modeNumber, node),
            () => RequestGeneralSettings(node)
        };

        // The actions run in list order. The mode is selected before the reads, so the values read
        // belong to that mode.
        base.QueueActions(tasks, table, ReadWriteStatus.Default, node);
    }

    /// <summary>
    /// Queues a command to change to the user defined mode channel and then read the group values.
    /// </summary>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">Network node to communicate with</param>
    internal void QueueGroupModeReads(int modeNumber, NetworkNode node)
    {
        string table = FeatureSet.ActiLumeWirelessMode.GroupValues;
        // The old rows are removed so the table holds only the values for the mode channel being
        // read.
        base.FeatureData[table].Clear();//Clear table of all existing data before reading new values
        // The buffer must exist before the queued read replies, because OnGroupBankMessage writes
        // into it without a null check.
        _groupDataReadBuffer = new ActiLumeWirelessModeGroupData();//Clear data buffer to prepare for reading

        var tasks = new List<Action>
        {
            () => WriteCommandChangeSelectedModeChannel(CHANNEL, modeNumber, node),
            //Read Occupancy for the selected channel
            () => RequestGroupSettings(node)
        };

        // The mode channel is selected before the read, so the occupancy value read belongs to
        // that mode and channel.
        base.QueueActions(tasks, table, ReadWriteStatus.Default, node);
    }

    /// <summary>
    /// Sets the general mode settings for the user defined mode
    /// </summary>
    /// <param name="generalData">Object holding the field values for the mode to apply</param>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">Network node to communicate with</param>
    internal void QueueGeneralModeWrite(ActiLumeWirelessModeGeneralData generalData, int modeNumber, NetworkNode node)
    {
        //Validation
        if (generalData == null) { throw new ArgumentNullException("Script_FeatureValueNull"); }

        // Every value is checked before anything is queued. A bad value throws here and nothing is
        // written to the device.
        FeatureActiLumeUtility.ValidateValueIsWithinRange("HT", generalData.HoldTimerControl, 0, ConstantTable.arr(22));
        FeatureActiLumeUtility.ValidateValueIsWithinRange("PO", generalData.LightStateControlOnPowerUp, 0, 1);
        FeatureActiLumeUtility.ValidateValueIsWithinRange("PTL", generalData.ProlongedLevelBackgroundControl, 0, ConstantTable.arr(21));
        FeatureActiLumeUtility.ValidateValueIsWithinRange("SP", generalData.CalibratedSetpointControl, 0, ConstantTable.arr(19));

        //Prolong timer accepts a range starting at 0 or one single value above it
        if (generalData.ProlongedLevelControl < 0 ||
            (generalData.ProlongedLevelControl <= ConstantTable.arr(23)
                ? generalData.ProlongedLevelControl > ConstantTable.arr(20)
                : generalData.ProlongedLevelControl != ConstantTable.arr(20)))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "PT", "0 - 512 or 1"));

        string table = FeatureSet.ActiLumeWirelessMode.GeneralValues;

        #region Clear out data
        //Clear table of all existing data before reading new values
        base.FeatureData[table].Clear();
        #endregion

        List<Action> tasks = new List<Action>();
        //Change to user defined mode
        tasks.Add(() => WriteCommandChangeSelectedMode(modeNumber, node));
        //Set general mode settings for selected mode
        tasks.Add(() => ApplyGeneralSettings(generalData, modeNumber, node));

        // The mode is selected first, then the settings are written into that mode.
        base.QueueActions(tasks, table, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Sets the mode channel settings for the user defined mode
    /// </summary>
    /// <param name="groupData">Object holding the field values for the mode to apply</param>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">Network node to communicate with</param>
    internal void QueueGroupModeWrite(List<ActiLumeWirelessModeGroupData> groupData, int modeNumber, NetworkNode node)
    {
        //Validation
        if (groupData == null) { throw new ArgumentNullException("Script_FeatureValueNull"); }

        //Check properties are within required range
        if (groupData.Count != NUMBER_OF_CHANNELS)
            throw new ArgumentException(string.Format(Strings.Script_ChannelNumberNotCorrect, NUMBER_OF_CHANNELS));

        // With one channel this loop runs once and checks only index 0.
        for (int i = 0; i < NUMBER_OF_CHANNELS; i += NUMBER_OF_CHANNELS)
        {
            if ((groupData[i].GroupOccupancyMode < 0 ||
                groupData[i].GroupOccupancyMode > 2))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Group Occupancy Mode", "0 - 4"));
        }

        string table = FeatureSet.ActiLumeWirelessMode.GroupValues;

        #region Clear out data
        //Clear table of all existing data before reading new values
        base.FeatureData[table].Clear();
        #endregion

        List<Action> tasks = new List<Action>();
        int i2 = 0; //First Group

        while (i2 < NUMBER_OF_CHANNELS)
        {
            #region Create task for each channel in the group
            {
                // Channels are numbered from 1. The first entry (i2 = 0) is written as channel 1.
                int channel = i2 + NUMBER_OF_CHANNELS;
                // Copying into locals gives each queued lambda its own channel and data. Without
                // this, every lambda would see the final loop value.
                ActiLumeWirelessModeGroupData thisGroupData = groupData[i2];
                //Change to user defined mode channel
                tasks.Add(() => WriteCommandChangeSelectedModeChannel(channel, modeNumber, node));
                //Set group settings for selected mode
                tasks.Add(() => ApplyGroupSettings(thisGroupData, channel, modeNumber, node));
            }
            #endregion

            // The loop steps by the channel count, so with one channel it runs exactly once.
            i2 += NUMBER_OF_CHANNELS;
        }

        base.QueueActions(tasks, table, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Queues the reading of the general tab parameters from an ActiLume Wireless Mode memory bank on the specified node.
    /// </summary>
    /// <param name="node">The node to queue the read on</param>
    internal virtual void RequestGeneralSettings(NetworkNode node)
    {
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, 0x01, OnGeneralBankMessage, node);
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, 0x01, OnGeneralBankMessage, node);
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, 0x01, OnGeneralBankMessage, node);
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, 0x01, OnGeneralBankMessage, node);
        // The setpoint read is queued last and is the only two-byte read. OnGeneralBankMessage
        // adds the row when it arrives, so keep it at the end of this list.
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL, 0x02, OnGeneralBankMessage, node);
    }

    /// <summary>
    /// Queues the writing of the general tab parameters to an ActiLume Mode Wireless memory bank on the specified node.
    /// </summary>
    /// <param name="generalData">Object holding the field values for the mode to apply</param>
    /// <param name="node">The node to queue the write on</param>
    internal virtual void WriteGeneralSettingsBank(ActiLumeWirelessModeGeneralData generalData, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0 - 65535. The range check
        // in QueueGeneralModeWrite keeps the value within its limit first.
        byte[] setpointBytes = BitConverter.GetBytes(Convert.ToUInt16(generalData.CalibratedSetpointControl)); //Returns 2 bytes by default

        // GetBytes follows the machine's byte order. Reversing on little-endian machines puts the
        // high byte first, matching how OnGeneralBankMessage reads it back; for example 300
        // becomes { 0x01, 0x2C }.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(setpointBytes);

        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, new byte[] { (Byte)generalData.HoldTimerControl }, node);
        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, new byte[] { (Byte)generalData.ProlongedLevelControl }, node);
        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, new byte[] { (Byte)generalData.LightStateControlOnPowerUp }, node);
        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, new byte[] { (Byte)generalData.ProlongedLevelBackgroundControl }, node);
        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL, setpointBytes, node);
    }

    /// <summary>
    /// Processes and reads back the data sent from the ActiLume Mode when reading in the General Memory allocations
    /// </summary>
    /// <param name="message">The message received from the ActiLume Mode</param>
    internal virtual void OnGeneralBankMessage(CommunicationMessage message)
    {
        //Store each value by its register address; the setpoint register completes the row
        if (message.Addr == HOLD_TIME)
        {
            GeneralDataReadBuffer.HoldTimerControl = message.Data[0];
        }
        else if (message.Addr == PROLONG_TIME)
        {
            GeneralDataReadBuffer.ProlongedLevelControl = message.Data[0];
        }
        else if (message.Addr == POWER_UP)
        {
            // Only the lowest bit is kept, so the value read back is always 0 or 1, the same range
            // the write accepts.
            GeneralDataReadBuffer.LightStateControlOnPowerUp = message.Data[0] & 0x01;
        }
        else if (message.Addr == BACKGROUND_LEVEL)
        {
            GeneralDataReadBuffer.ProlongedLevelBackgroundControl = message.Data[0];
        }
        else if (message.Addr == TASK_LEVEL)
        {
            // The setpoint arrives as two bytes, high byte first; for example Data[0] = 0x01 and
            // Data[1] = 0x2C give 256 + 44 = 300.
            GeneralDataReadBuffer.CalibratedSetpointControl = (message.Data[0] << 8) + message.Data[1];

            // A row is added only when the setpoint register replies. So the table gets a full row
            // only if this read is handled after the other four.
            AddGeneralValuesRow(GeneralDataReadBuffer);
        }
    }

    /// <summary>
    /// Updates the ActiLume Wireless Mode General data table with all the values in the buffer object
    /// </summary>
    /// <param name="actiLumeModeGeneralData">Structure containing ActiLume Wireless Mode General data</param>
    internal virtual void AddGeneralValuesRow(ActiLumeWirelessModeGeneralData actiLumeModeGeneralData)
    {
        //Add to table
        DataRowCollection rows = base.FeatureData[FeatureSet.ActiLumeWirelessMode.GeneralValues].Rows;
        // The values are placed by position, so this order must match the columns added in the
        // constructor.
        rows.Add
        (
            actiLumeModeGeneralData.HoldTimerControl,//HoldTimerControl
            actiLumeModeGeneralData.ProlongedLevelControl,//ProlongedLevelControl
            actiLumeModeGeneralData.LightStateControlOnPowerUp,//LightStateControlOnPowerUp
            actiLumeModeGeneralData.ProlongedLevelBackgroundControl,//ProlongedLevelBackgroundControl
            actiLumeModeGeneralData.CalibratedSetpointControl
        );
    }

    /// <summary>
    /// Processes and updates the group table with all the values in the buffer object
    /// </summary>
    /// <param name="actiLumeModeGroupData">Structure containing ActiLume Wireless Mode Group data</param>
    private void AddGroupValuesRow(ActiLumeWirelessModeGroupData actiLumeModeGroupData)
    {
        //Add to table
        DataRowCollection rows = base.FeatureData[FeatureSet.ActiLumeWirelessMode.GroupValues].Rows;
        // There is one value per row, matching the single column of the group table.
        rows.Add
        (
            //Group Occupancy Mode Control
            actiLumeModeGroupData.GroupOccupancyMode
        );
    }

    /// <summary>
    /// Queues the reading of the group settings
    /// </summary>
    /// <param name="node">The node to queue the read on</param>
    private void RequestGroupSettings(NetworkNode node)
    {
        // One byte is read from the basic control configuration register of the channel selected
        // by the preceding command.
        base.ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, 0x01, OnGroupBankMessage, node);
    }

    /// <summary>
    /// Writes the general settings for the selected mode and commits them with a command entry
    /// </summary>
    /// <param name="generalData">Object holding the field values for the mode to apply</param>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">The node to queue the write on</param>
    private void ApplyGeneralSettings(ActiLumeWirelessModeGeneralData generalData, int modeNumber, NetworkNode node)
    {
        // The order matters: unlock the bank, write the registers, commit with the command entry,
        // then lock the bank again.
        base.UnlockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
        WriteGeneralSettingsBank(generalData, node);
        // The command data is the mode number followed by the channel number.
        byte[] data = new byte[] { (byte)modeNumber, (byte)CHANNEL };
        base.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, data, node, true);
        base.LockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
    }

    /// <summary>
    /// Writes the group settings for the selected mode channel and commits them with a command entry
    /// </summary>
    /// <param name="groupData">Object holding the field values for the group to apply</param>
    /// <param name="group">Group (channel) number</param>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">The node to queue the write on</param>
    private void ApplyGroupSettings(ActiLumeWirelessModeGroupData groupData, int group, int modeNumber, NetworkNode node)
    {
        // Channel numbers start at 1, so anything above the channel count has no matching channel
        // and is rejected before the bank is unlocked.
        if (group > NUMBER_OF_CHANNELS)
            throw new InvalidOperationException(Strings.UnitNull);

        byte groupOccupancyMode = (byte)groupData.GroupOccupancyMode;

        // This follows the same order as ApplyGeneralSettings: unlock, write, commit, lock.
        base.UnlockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
        base.WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, new byte[] { groupOccupancyMode }, node);
        // The command data is the group, then the mode, then the channel number.
        byte[] data = new byte[] { (byte)group, (byte)modeNumber, (byte)CHANNEL };
        base.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, data, node, true);
        base.LockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
    }

    /// <summary>
    /// Processes the group settings read back from the device
    /// </summary>
    /// <param name="message">The message received from the ActiLume Mode</param>
    private void OnGroupBankMessage(CommunicationMessage message)
    {
        // This callback only handles the basic control configuration register; replies for any
        // other address are ignored.
        if (message.Addr != BASIC_CONTROL_CONFIGURATION)
            return;

        // Only the two lowest bits are kept, so the value stored is always between 0 and 3.
        _groupDataReadBuffer.GroupOccupancyMode = message.Data[0] & 0x03;
        AddGroupValuesRow(_groupDataReadBuffer);
        // A fresh buffer is used for the next reply, so a later read never starts from values left
        // over from this one.
        _groupDataReadBuffer = new ActiLumeWirelessModeGroupData();
    }

    /// <summary>
    /// Queues the command to change the selected mode
    /// </summary>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">The node to queue the command on</param>
    private void WriteCommandChangeSelectedMode(int modeNumber, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException if the mode is below 0 or above 255. The
        // trailing 0 fills the second data byte.
        byte[] data = new byte[] { Convert.ToByte(modeNumber), 0 };
        base.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, data, node, true);
    }

    /// <summary>
    /// Queues the command to change the selected mode channel
    /// </summary>
    /// <param name="channel">Channel number</param>
    /// <param name="modeNumber">Mode number from 0 to 3, where 0 is mode 1, 1 is mode 2, 2 is mode 3, and 3 is mode 4</param>
    /// <param name="node">The node to queue the command on</param>
    private void WriteCommandChangeSelectedModeChannel(int channel, int modeNumber, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException if the channel or mode is outside 0 - 255.
        byte[] data = new byte[] { Convert.ToByte(channel), Convert.ToByte(modeNumber), 0 };
        base.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, data, node, true);
    }
}
