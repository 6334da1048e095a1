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
using System.Linq;
using Utility;

/// <summary>
///     Feature script for ActiLume Wired, Mode Configuration
/// </summary>
internal class ActiLumeWiredModeFeature : FeatureScript
{
    /// <summary>
    ///     Bank number of the Application Mode Settings Memory Bank.
    /// </summary>
    private const ushort CONTROLS_APPLICATION_MODE_SETTINGS_MB = 0x6440;

    /// <summary>
    ///     Address for reading/writing Hold Timeout in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte HOLD_TIME = 4;

    /// <summary>
    ///     Address for reading/writing Smart Timeout in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte SMART_TIME = 5;

    /// <summary>
    ///     Address for reading/writing Dwell Timeout in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte DWELL_TIME = 6;

    /// <summary>
    ///     Address for reading/writing Prolong Timeout in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte PROLONG_TIME = 7;

    /// <summary>
    ///     Address for reading/writing Power Up level in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte POWER_UP = 9;

    /// <summary>
    ///     Address for reading/writing Background level in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte BACKGROUND_LEVEL = 10;

    /// <summary>
    ///     Address for reading/writing Task level in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte TASK_LEVEL = 14;

    /// <summary>
    ///     Address for reading/writing Grace Behavior in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte GRACE = 8;

    /// <summary>
    ///     Address for reading/writing Manual Override behaviour in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte MAN_OVERRIDE_BEHAVIOUR = 13;

    /// <summary>
    ///     Address for reading/writing Daylight regulation cutoff behaviour in the Application Mode Settings Memory Bank.
    /// </summary>
    private const byte DAYLIGHT_REG_CUTOFF = 19;

    /// <summary>
    ///     Bank number of the Application Mode Channel Settings Memory Bank.
    /// </summary>
    private const ushort CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB = 0x6441;

    /// <summary>
    ///     Address for reading/writing The selected Basic control configuration in the Channel Settings Memory Bank.
    /// </summary>
    private const byte BASIC_CONTROL_CONFIGURATION = 4;

    /// <summary>
    ///     Address for reading/writing The selected Extended control configuration in the Channel Settings Memory Bank.
    /// </summary>
    private const byte EXTENDED_CONTROL_CONFIGURATION = 5;

    /// <summary>
    ///     Address for reading/writing Local occupancy on level in the Channel Settings Memory Bank.
    /// </summary>
    private const byte LOCAL_OCCUPANCY_SWITCH_ON_LEVEL = 6;

    /// <summary>
    ///     Bank number of the Group Based Linking Memory Bank.
    /// </summary>
    private const ushort GROUP_BASED_LINKING_MB = 0x6443;

    /// <summary>
    ///     Address for reading/writing the Group Based Linking data.
    /// </summary>
    private const byte GROUP_BASED_LINKING_ADDR = 4;

    /// <summary>
    ///     Bank number of the Mode Based Linking Memory Bank.
    /// </summary>
    private const ushort MODE_BASED_LINKING_MB = 0x6442;

    /// <summary>
    ///     Address for reading/writing the Mode Based Linking data.
    /// </summary>
    private const byte MODE_BASED_LINKING_ADDR = 4;

    /// <summary>
    ///     Bank number for performing command functions to the Controls Command Entry Memory Bank.
    /// </summary>
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;

    /// <summary>
    ///     Command entry address to apply the values as Application Mode Settings
    /// </summary>
    private const byte APPLICATION_MODE_SETTINGS_CMD = 112;

    /// <summary>
    ///     Command entry address to apply the values as Application Mode Channel Settings
    /// </summary>
    private const byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 113;

    /// <summary>
    ///     Command entry address to apply the values to the Group Based Linking
    /// </summary>
    private const byte APPLICATION_MODE_GROUPBASED_LINKING_CMD = 115;

    /// <summary>
    ///     Command entry address to apply the values to the Mode Based Linking
    /// </summary>
    private const byte APPLICATION_MODE_MODEBASED_LINKING_CMD = 114;

    #region Private Members

    /// <summary>
    ///     Boolean to determine whether full functionality should be enabled or not
    /// </summary>
    private readonly bool _fullFunctionality;

    /// <summary>
    ///     Temp Holder for one mode General value read in the Application Mode Settings Memory Bank.
    /// </summary>
    private ActiLumeWiredModeGeneralData _generalDataReadBuffer;

    /// <summary>
    ///     Temp Holder for one group value read in the Channel Settings Memory Bank.
    /// </summary>
    private ActiLumeWiredModeGroupData _groupDataReadBuffer;

    #endregion

    /// <summary>
    ///     Constructor for ActiLumeWiredModeFeature class.
    /// </summary>
    /// <param name="commManager"></param>
    /// <param name="fullFunctionality"></param>
    internal ActiLumeWiredModeFeature(ICommunicationManager commManager, bool fullFunctionality)
        : base(commManager)
    {
        // When false, grace and retention values are neither validated nor written, and channel
        // writes stop after channel 4.
        _fullFunctionality = fullFunctionality;

        // Create data tables that will be used to hold data:
        var generalValues =
            new DataTable(FeatureSet.ActiLumeWiredMode.GeneralValues)
                {
                    Columns = { { FeatureSet.ActiLumeWiredMode.HoldTimer, typeof(int) } }
                };
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.ProlongTimer, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.SmartTimer, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.LightStatusOnPowerUp, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.BackgroundLevel, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.DwellTime, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.CalibratedSetpoint, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.DaylightRegulationCutoff, typeof(byte));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceTimer, typeof(int));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GraceFading, typeof(bool));
        generalValues.Columns.Add(FeatureSet.ActiLumeWiredMode.RetentionTime, typeof(int));
        var groupValues =
            new DataTable();
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupOccupancyMode, typeof(int));
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOverride, typeof(bool));
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightSwitching, typeof(bool));
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightRegulation, typeof(bool));
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupDaylightOffset, typeof(int));
        groupValues.Columns.Add(FeatureSet.ActiLumeWiredMode.GroupLocalOccupancySwitchOnLevel, typeof(int));

        var groupBasedLinking =
            new DataTable();
        // The linking tables hold one int per row, one per two-bit linking value.
        groupBasedLinking.Columns.Add(ResourceStrings.GetString(26467), typeof (int));

        var modeBasedLinking =
            new DataTable();
        modeBasedLinking.Columns.Add(ResourceStrings.GetString(26467), typeof (int));
        // Add data tables to feature data:
        FeatureData.Add(FeatureSet.ActiLumeWiredMode.GeneralValues, generalValues);
        FeatureData.Add(FeatureSet.ActiLumeWiredMode.GroupValues, groupValues);
        FeatureData.Add(FeatureSet.ActiLumeWiredMode.GroupBasedLinking, groupBasedLinking);
        FeatureData.Add(FeatureSet.ActiLumeWiredMode.ModeBasedLinking, modeBasedLinking);
    }

    /// <summary>
    ///     Return a list of the memory banks this script uses.
    /// </summary>
    /// <returns>A list of the memory banks used by this script.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            CONTROLS_APPLICATION_MODE_SETTINGS_MB,
            CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB,
            GROUP_BASED_LINKING_MB,
            MODE_BASED_LINKING_MB
        };
    }

    /// <summary>
    ///     Retrieves the General Application Mode Settings for ActiLume Wired.
    /// </summary>
    /// <param name="modeNumber">Application Mode number to read.</param>
    /// <param name="node">Driver being addressed.</param>
    internal void QueueModeSettingsRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GeneralValues;
        FeatureData[sectionName].Clear();
        // The buffer is reset because the daylight cutoff response adds whatever the buffer holds
        // as a row.
        _generalDataReadBuffer = new ActiLumeWiredModeGeneralData();
        // The command entry selects the mode before the bank is read, so the read returns that
        // mode's values. The order must not be swapped.
        var actions = new List<Action>
        {
            () => WriteCommandEntryOfModeSettingsCommand(modeNumber, node),
            () => ReadMemoryBankInternal(node)
        };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    ///     Retrieves the Application Mode Settings for each channel specified by the <paramref name="numberOfChannels" />
    ///     argument.
    /// </summary>
    /// <param name="modeNumber">Application Mode number to read.</param>
    /// <param name="numberOfChannels">The total number of channels in the network layout.</param>
    /// <param name="node">Driver being addressed.</param>
    internal void QueueChannelSettingsWrites(int modeNumber, int numberOfChannels, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GroupValues;
        FeatureData[sectionName].Clear();
        // The buffer is reset so the first channel's row holds no values from an earlier read.
        _groupDataReadBuffer = new ActiLumeWiredModeGroupData();
        var actions = new List<Action>();
        for (int channelIndex = 0; channelIndex < numberOfChannels; channelIndex++)
        {
            // A per-iteration copy is needed so each deferred lambda keeps its own 1-based channel
            // number.
            int tempChannelNumber = channelIndex + 1;
            // Each channel gets a select-command then a read, so responses arrive in channel order
            // and the table rows follow it.
            actions.Add(() => WriteCommandEntryOfModeSettingsByChannelCommand(tempChannelNumber, modeNumber, node));
            actions.Add(() => ReadMemoryBankFromModeAndChannelInternal(node));
        }
        QueueActions(actions, sectionName, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    ///     Retrieves the Group Based Linking Settings.
    /// </summary>
    /// <param name="modeNumber">Application Mode number to read.</param>
    /// <param name="node">Driver being addressed.</param>
    internal void QueueGroupLinkingRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        FeatureData[sectionName].Clear();
        var actions = new List<Action>
        {
            () => WriteCommandEntryOfGroupBasedLinkingCommand(modeNumber, node),
            () => ReadGroupBasedLinkingMemoryBank(node)
        };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadOnly, node);
    }
    
    /// <summary>
    ///     Retrieves the Mode Based Linking Settings.
    /// </summary>
    /// <param name="modeNumber">Application Mode number to read.</param>
    /// <param name="node">Driver being addressed.</param>
    internal void QueueModeLinkingRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        FeatureData[sectionName].Clear();
        var actions = new List<Action>
        {
            () => WriteCommandEntryOfModeBasedLinkingCommand(modeNumber, node),
            () => ReadModeBasedLinkingMemoryBank(node)
        };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadOnly, node);
    }

    /// <summary>
    ///     Writes the General Application Mode Settings for ActiLume Wired.
    /// </summary>
    /// <param name="generalData">The values to be written to the controller.</param>
    /// <param name="modeNumber">Application Mode number to write to.</param>
    /// <param name="node">Driver being addressed.</param>
    internal void QueueGeneralValuesWrite(ActiLumeWiredModeGeneralData generalData, int modeNumber,
        NetworkNode node)
    {
        if (generalData == null)
            throw new ArgumentNullException(ResourceStrings.GetString(25752));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25748), generalData.HoldTimer, 0, ConstantTable.arr(22));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25822), generalData.SmartTimer, 0, ConstantTable.arr(22));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25844), generalData.BackgroundLevel, 0, ConstantTable.arr(21));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25813), generalData.DwellTime, 0, 15);
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25730), generalData.CalibratedSetpoint, 0, ConstantTable.arr(19));
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25795), generalData.LightStatusOnPowerUp, 0, 1);
        FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25777), generalData.DaylightRegulationCutoff, 0, ConstantTable.arr(24));
        if (_fullFunctionality)
        {
            FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25828), generalData.GraceTimer, 0, 7);
            FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(25619), generalData.RetentionTime, 0, 7);
        }
        // Valid prolong values are 0 through arr(23), plus the single value arr(20). Anything in
        // the gap between them, and anything above arr(20), is rejected.
        if (generalData.ProlongTimer < 0 ||
            (generalData.ProlongTimer > ConstantTable.arr(23) && generalData.ProlongTimer < ConstantTable.arr(20)) ||
            generalData.ProlongTimer > ConstantTable.arr(20))
        {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceStrings.GetString(25613), ResourceStrings.GetString(25662)));
        }

        string sectionName = FeatureSet.ActiLumeWiredMode.GeneralValues;
        FeatureData[sectionName].Clear();
        var actions = new List<Action>
        {
            () => WriteCommandEntryOfModeSettingsCommand(modeNumber, node),
            () => WriteMemoryBankInternal(generalData, modeNumber, node)
        };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadWrite, node);
    }

    /// <summary>
    ///     Writes the Application Mode Settings for each channel specified by the <paramref name="numberOfChannels" />
    ///     argument.
    /// </summary>
    /// <param name="groupData">The values to be written to each channel.</param>
    /// <param name="modeNumber">Application Mode number to write to.</param>
    /// <param name="numberOfChannels">The total number of channels in the network layout.</param>
    /// <param name="node">Driver being addressed</param>
    internal void QueueGroupValuesWrite(List<ActiLumeWiredModeGroupData> groupData, int modeNumber, int numberOfChannels,
        NetworkNode node)
    {
        ValidateGroupData(groupData, numberOfChannels);
        FeatureData[FeatureSet.ActiLumeWiredMode.GroupValues].Clear();

        var actions = new List<Action>();
        for (int channelIndex = 0; channelIndex < numberOfChannels; channelIndex++)
        {
            // Without full functionality only the first four channels are written. Later channels
            // are still validated, however, so groupData must hold valid entries for all
            // numberOfChannels.
            if (channelIndex > 3 && !_fullFunctionality)
                continue;
            // The loop index is copied into a local inside the body so each queued lambda captures
            // its own channel number, not the shared loop variable. Channels are 1-based on the
            // device.
            int tempChannelNumber = channelIndex + 1;
            ActiLumeWiredModeGroupData thisGroupData = groupData[channelIndex];
            actions.Add(() => WriteCommandEntryOfModeSettingsByChannelCommand(tempChannelNumber, modeNumber, node));
            actions.Add(
                () =>
                    WriteMemoryBankFromModeAndChannelInternal(thisGroupData, tempChannelNumber, modeNumber,
                        node));
        }
        QueueActions(actions, FeatureSet.ActiLumeWiredMode.GroupValues, ReadWriteStatus.ReadWrite, node);
    }

    /// <summary>
    ///     Writes the Group Based Linking Settings.
    /// </summary>
    /// <param name="groupBasedLinkingData">The values to be written</param>
    /// <param name="modeNumber">Application Mode number to write to.</param>
    /// <param name="node">Driver being addressed</param>
    internal void QueueGroupBasedLinkingWrite(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        if (groupBasedLinkingData == null)
            throw new ArgumentNullException(ResourceStrings.GetString(25653));
        // Group-based linking is exactly two two-bit entries, packed into one byte.
        if (groupBasedLinkingData.Count!=2)
            throw new ArgumentException(Strings.avp);
        // Each entry must fit in two bits with 3 unused, since the packing ORs entries together
        // without masking.
        if (groupBasedLinkingData.Any(d => (d > 2) || (d < 0)))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceStrings.GetString(25695), ResourceStrings.GetString(25665)));
        }
        string sectionName = FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        FeatureData[sectionName].Clear();
        var actions = new List<Action>
        {
            () => WriteCommandEntryOfGroupBasedLinkingCommand(modeNumber, node),
            () => WriteGroupBasedLinkingMemoryBank(groupBasedLinkingData, modeNumber, node)
        };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadWrite, node);
    }

    /// <summary>
    ///     Writes the Mode Based Linking Settings.
    /// </summary>
    /// <param name="modeBasedLinkingData">The values to be written</param>
    /// <param name="modeNumber">Application Mode number to write to.</param>
    /// <param name="node">Driver being addressed</param>
    internal void QueueModeBasedLinkingWrite(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
    {
        if (modeBasedLinkingData == null)
            throw new ArgumentNullException(ResourceStrings.GetString(25669));

        // The count is not checked here, yet the writer indexes entries 0..15. Each value must be
        // 0..2 so that it fits its two-bit slot.
        if (modeBasedLinkingData.Any(d => (d > 2) || (d < 0)))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceStrings.GetString(25710), ResourceStrings.GetString(26003)));
        }
        string sectionName = FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        FeatureData[sectionName].Clear();
        var actions = new List<Action>
                          {
                              () => WriteCommandEntryOfModeBasedLinkingCommand(modeNumber, node),
                              () => WriteModeBasedLinkingMemoryBank(modeBasedLinkingData, modeNumber, node)
                          };
        QueueActions(actions, sectionName, ReadWriteStatus.ReadWrite, node);
    }

    /// <summary>
    ///     Queues the Application Mode Settings command for the given mode number.
    /// </summary>
    /// <param name="modeNumber">Application Mode number.</param>
    /// <param name="node">The driver being addressed</param>
    internal void QueueGeneralSettingsRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GeneralValues;
        // Parameter 1 = 2 is sent here, unlike 0 for the read select and 1 for apply after a
        // write.
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, parameters, node, true),
            sectionName, ReadWriteStatus.WriteOnly, node);
    }

    /// <summary>
    ///     Queues the Application Mode Channel Settings command for the given mode number.
    /// </summary>
    /// <param name="modeNumber">Application Mode number.</param>
    /// <param name="node">The driver being addressed</param>
    internal void QueueBasicControlRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GroupValues;
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, parameters, node, true),
            sectionName, ReadWriteStatus.WriteOnly, node);
    }

    /// <summary>
    ///     Queues the Mode Based Linking command for the given mode number.
    /// </summary>
    /// <param name="modeNumber">Application Mode number.</param>
    /// <param name="node">The driver being addressed</param>
    internal void QueueExtendedControlRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.ModeBasedLinking;
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, parameters, node, true),
            sectionName, ReadWriteStatus.WriteOnly, node);
    }

    /// <summary>
    ///     Queues the Group Based Linking command for the given mode number.
    /// </summary>
    /// <param name="modeNumber">Application Mode number.</param>
    /// <param name="node">The driver being addressed</param>
    internal void QueueGroupedModeRequests(int modeNumber, NetworkNode node)
    {
        string sectionName = FeatureSet.ActiLumeWiredMode.GroupBasedLinking;
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 2;
        QueueAction(
            () => WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, parameters, node, true),
            sectionName, ReadWriteStatus.WriteOnly, node);
    }

    #region Private Methods

    /// <summary>
    ///     Reads the Application Mode General Settings; the responses populate the General Values data table.
    /// </summary>
    /// <param name="node">The driver to have it's settings read</param>
    private void ReadMemoryBankInternal(NetworkNode node)
    {
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, SMART_TIME, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DWELL_TIME, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, GRACE, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR, 1, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL, 2, ReadGeneralApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DAYLIGHT_REG_CUTOFF, 1, ReadGeneralApplicationModeSettings, node);
    }

    /// <summary>
    ///     Reads the Application Mode Settings of the currently selected channel; the responses populate the
    ///     Group Values data table.
    /// </summary>
    /// <param name="node">The driver to have it's settings read.</param>
    private void ReadMemoryBankFromModeAndChannelInternal(NetworkNode node)
    {
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, 1,
            ReadGroupApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, 1,
            ReadGroupApplicationModeSettings, node);
        ReadMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, LOCAL_OCCUPANCY_SWITCH_ON_LEVEL, 1,
            ReadGroupApplicationModeSettings, node);
    }

    /// <summary>
    ///         Reads the Group Based Linking of each channel
    /// </summary>
    /// <param name="node">The driver to have it's settings read.</param>
    private void ReadGroupBasedLinkingMemoryBank(NetworkNode node)
    {
        // A single byte is read, giving the two two-bit group links.
        ReadMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, 1,
            ReadGroupBasedLinkingApplicationModeSettings, node);
    }

    /// <summary>
    ///         Reads the Mode Based Linking of each channel
    /// </summary>
    /// <param name="node">The driver to have it's settings read.</param>
    private void ReadModeBasedLinkingMemoryBank(NetworkNode node)
    {
        // Four bytes are read, giving the 16 two-bit mode links.
        ReadMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, 4,
            ReadModeBasedLinkingApplicationModeSettings, node);
    }

    /// <summary>
    ///     Writes the general mode settings of the specified ActiLumeWired mode.
    ///     As this writes the controller it may take some time to accomplish.
    /// </summary>
    /// <param name="actiLumeWiredModeGeneralData">The mode settings to use when writing to the controller.</param>
    /// <param name="modeNumber">The mode that should be written to the controller.</param>
    /// <param name="node">The controller that is being written.</param>
    private void WriteMemoryBankInternal(ActiLumeWiredModeGeneralData actiLumeWiredModeGeneralData, int modeNumber,
        NetworkNode node)
    {
        // Without full functionality the grace byte is never written, so it stays at 0 and is
        // unused. With it, bit 3 holds fading and bits 0-2 the timer. Example: fading on with
        // timer 5 gives (1 << 3) | 5 = 0x0D.
        byte graceSettings = 0;
        if (_fullFunctionality)
        {
            byte graceFading = (byte)(actiLumeWiredModeGeneralData.GraceFading ? 1 : 0);
            graceSettings = (byte)((byte)(graceFading << 3) | (byte)actiLumeWiredModeGeneralData.GraceTimer);
        }

        // The bank is unlocked before any write and locked again only after the apply command, so
        // all field writes land in one unlocked session.
        UnlockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, HOLD_TIME,
            new[] { (byte)actiLumeWiredModeGeneralData.HoldTimer }, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, SMART_TIME,
            new[] { (byte)actiLumeWiredModeGeneralData.SmartTimer }, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DWELL_TIME,
            new[] { (byte)actiLumeWiredModeGeneralData.DwellTime }, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME,
            new[] { (byte)actiLumeWiredModeGeneralData.ProlongTimer }, node);
        // The grace and manual override bytes are written only with full functionality, matching
        // the validation that range-checks GraceTimer and RetentionTime only in that case.
        if (_fullFunctionality)
        {
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, GRACE, new[] { graceSettings }, node);
        }
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, POWER_UP,
            new[] { (byte)actiLumeWiredModeGeneralData.LightStatusOnPowerUp }, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, BACKGROUND_LEVEL,
            new[] { (byte)actiLumeWiredModeGeneralData.BackgroundLevel }, node);
        if (_fullFunctionality)
        {
            // RetentionTime is stored at the manual override behaviour address, and read back from
            // that same address into RetentionTime.
            WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR,
                new[] { (byte)actiLumeWiredModeGeneralData.RetentionTime }, node);
        }
        // The setpoint is written as two bytes, high first, at TASK_LEVEL, and read back as a
        // two-byte value.
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, TASK_LEVEL,
            Conversion.ToBigEndianByteArray((ushort)actiLumeWiredModeGeneralData.CalibratedSetpoint), node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, DAYLIGHT_REG_CUTOFF,
            new[] { actiLumeWiredModeGeneralData.DaylightRegulationCutoff }, node);

        // The second parameter is 1 after the writes, to apply them. The read path sends 0 in this
        // slot (default array value), and the standalone queue methods send 2.
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        parameters[1] = 1;
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, parameters, node, true);
        LockMemoryBank(CONTROLS_APPLICATION_MODE_SETTINGS_MB, node);
    }

    /// <summary>
    ///     Writes mode settings to a specified channel of the specified ActiLumeWired mode.
    ///     As this writes the controller it may take some time to accomplish.
    /// </summary>
    /// <param name="groupData">The mode settings to use when writing to the controller.</param>
    /// <param name="group">Group number whose data needs to be written</param>
    /// <param name="modeNumber">The mode that should be written to the controller.</param>
    /// <param name="node">The controller that is being written.</param>
    private void WriteMemoryBankFromModeAndChannelInternal(ActiLumeWiredModeGroupData groupData, int group, int modeNumber, NetworkNode node)
    {
        // Channel 1 never carries a daylight offset: for group 1 the bits above the occupancy mode
        // stay zero, matching ValidateGroupData, which only range-checks the offset from the
        // second channel on.
        byte offsetData = 0;
        if (group > 1)
            offsetData = (byte)(groupData.GroupDaylightOffset << 2);
        // Basic control byte layout: bits 0-1 hold the occupancy mode (0..2) and bits 2-4 the
        // daylight offset (0..7). Example: mode 2 with offset 5 on channel 3 gives 2 | (5 << 2) =
        // 0x16.
        byte linkedData = (byte)(groupData.GroupOccupancyMode | offsetData);

        // Extended control byte layout: bit 0 is daylight override, bit 1 daylight switching and
        // bit 2 daylight regulation. Example: switching and regulation set with no override give
        // 0x06.
        var controlConfiguration = (byte)(
                 (groupData.GroupDaylightOverride ? 1 : 0)
               | (groupData.GroupDaylightSwitching ? 1 : 0) << 1
               | (groupData.GroupDaylightRegulation ? 1 : 0) << 2);

        UnlockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, new[]
            {
                linkedData
            }, node);

        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, new[]
            {
                controlConfiguration
            }, node);

        WriteMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, LOCAL_OCCUPANCY_SWITCH_ON_LEVEL, new[]
            {
                (byte)groupData.LocalOccSwitchOnLevel
            }, node);

        byte[] parameters =
            {
                Convert.ToByte((group)),
                Convert.ToByte((modeNumber)),
                1
            };
        // The parameters are channel, mode and 1, following the same apply pattern as the general
        // settings but with the channel prepended.
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, parameters, node, true);
        LockMemoryBank(CONTROLS_APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
    }

    /// <summary>
    ///     Writes Group Based Linking settings of the current mode of the ActiLume.
    ///     As this writes the controller it may take some time to accomplish.
    /// </summary>
    /// <param name="groupBasedLinkingData">
    ///     the group based linking settings to use when writing to the controller.
    /// </param>
    /// <param name="modeNumber">The mode that should be written to the controller.</param>
    /// <param name="node">The controller that is being written.</param>
    private void WriteGroupBasedLinkingMemoryBank(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
    {
        // Both two-bit linking values share one byte: entry 0 goes in bits 0-1 and entry 1 in bits
        // 2-3. Example: [2, 1] gives 2 | (1 << 2) = 0x06. The caller guarantees exactly two
        // entries, each in 0..2.
        byte linkedData = (byte)((groupBasedLinkingData[0])|(groupBasedLinkingData[1]<<2));
        UnlockMemoryBank(GROUP_BASED_LINKING_MB, node);
        WriteMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, new[]
        {
            linkedData
        }, node);

        byte[] groupBasedLinkingParameter =
            {
                Convert.ToByte((modeNumber)),
                1
            };
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, groupBasedLinkingParameter, node, true);
        LockMemoryBank(GROUP_BASED_LINKING_MB, node);
    }
    
    /// <summary>
    ///     Writes Mode Based Linking settings of the current mode of the ActiLume.
    ///     As this writes the controller it may take some time to accomplish.
    /// </summary>
    /// <param name="modeBasedLinkingData">
    ///     the mode based linking settings to use when writing to the controller.
    /// </param>
    /// <param name="modeNumber">The mode that should be written to the controller.</param>
    /// <param name="node">The controller that is being written.</param>
    private void WriteModeBasedLinkingMemoryBank(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
    {
        // Sixteen two-bit values are packed into four bytes, four values per byte, with the lowest
        // index in the lowest bits. Example: entries 0..3 = [1, 0, 2, 1] give byte 0 = 1 | 0 | (2
        // << 4) | (1 << 6) = 0x61. The list must hold at least 16 entries, or the indexing throws.
        byte[] modeBasedLinkingParameter = new byte[4];
        modeBasedLinkingParameter[0] = (byte)(modeBasedLinkingData[0] | (modeBasedLinkingData[1] << 2) | modeBasedLinkingData[2] << 4 | (modeBasedLinkingData[3] << 6));
        modeBasedLinkingParameter[1] = (byte)(modeBasedLinkingData[4] | (modeBasedLinkingData[5] << 2) | modeBasedLinkingData[6] << 4 | (modeBasedLinkingData[7] << 6));
        modeBasedLinkingParameter[2] = (byte)(modeBasedLinkingData[8] | (modeBasedLinkingData[9] << 2) | modeBasedLinkingData[10] << 4 | (modeBasedLinkingData[11] << 6));
        modeBasedLinkingParameter[3] = (byte)(modeBasedLinkingData[12] | (modeBasedLinkingData[13] << 2) | modeBasedLinkingData[14] << 4 | (modeBasedLinkingData[15] << 6));

        UnlockMemoryBank(MODE_BASED_LINKING_MB, node);
        WriteMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, modeBasedLinkingParameter, node);
        byte[] parameters =
            {
                Convert.ToByte((modeNumber)),
                1
            };
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, parameters, node, true);
        LockMemoryBank(MODE_BASED_LINKING_MB, node);
    }

    /// <summary>
    ///     Writes the Command Entry for Application Mode Settings.
    /// </summary>
    /// <param name="modeNumber">The ActiLumeWired application mode to be switched.</param>
    /// <param name="node"></param>
    private void WriteCommandEntryOfModeSettingsCommand(int modeNumber, NetworkNode node)
    {
        // Parameter 1 is left at 0 on the read path, as opposed to 1 when applying writes.
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, parameters, node, true);
    }

    /// <summary>
    ///     Writes the Command Entry for Application Mode Settings of each channel
    /// </summary>
    /// <param name="channel">The channel to be written</param>
    /// <param name="modeNumber">The application mode to be switched to</param>
    /// <param name="node"></param>
    private void WriteCommandEntryOfModeSettingsByChannelCommand(int channel, int modeNumber, NetworkNode node)
    {
        // The third parameter stays 0 for reads; it is 1 on the channel write path.
        byte[] parameters = new byte[3];
        parameters[0] = Convert.ToByte(channel);
        parameters[1] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, parameters, node, true);
    }

    /// <summary>
    ///     Writes the command parameters for Group Based Linking.
    /// </summary>
    /// <param name="modeNumber"></param>
    /// <param name="node"></param>
    private void WriteCommandEntryOfGroupBasedLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, parameters, node, true);
    }
    
    /// <summary>
    ///     Writes the command parameters for Mode Based Linking.
    /// </summary>
    /// <param name="modeNumber"></param>
    /// <param name="node"></param>
    private void WriteCommandEntryOfModeBasedLinkingCommand(int modeNumber, NetworkNode node)
    {
        byte[] parameters = new byte[2];
        parameters[0] = Convert.ToByte(modeNumber);
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, parameters, node, true);
    }

    /// <summary>
    ///     Adds the read general mode settings to the General Values data table.
    /// </summary>
    /// <param name="actiLumeWiredModeGeneralData">The mode settings read from the controller.</param>
    private void VerifyMemoryBankInternal(ActiLumeWiredModeGeneralData actiLumeWiredModeGeneralData)
    {
        DataRowCollection rows = FeatureData[FeatureSet.ActiLumeWiredMode.GeneralValues].Rows;
        rows.Add(new object[]
        {
            actiLumeWiredModeGeneralData.HoldTimer,
            actiLumeWiredModeGeneralData.ProlongTimer,
            actiLumeWiredModeGeneralData.SmartTimer,
            actiLumeWiredModeGeneralData.LightStatusOnPowerUp,
            actiLumeWiredModeGeneralData.BackgroundLevel,
            actiLumeWiredModeGeneralData.DwellTime,
            actiLumeWiredModeGeneralData.CalibratedSetpoint,
            actiLumeWiredModeGeneralData.DaylightRegulationCutoff,
            actiLumeWiredModeGeneralData.GraceTimer,
            actiLumeWiredModeGeneralData.GraceFading,
            actiLumeWiredModeGeneralData.RetentionTime
        });
    }
  
    /// <summary>
    ///     Adds the read channel mode settings to the Group Values data table.
    /// </summary>
    /// <param name="actiLumeWiredModeGroupData">The channel settings read from the controller.</param>
    private void VerifyMemoryBankInternal(ActiLumeWiredModeGroupData actiLumeWiredModeGroupData)
    {
        DataRowCollection rows = FeatureData[FeatureSet.ActiLumeWiredMode.GroupValues].Rows;
        rows.Add(new object[]
        {
            actiLumeWiredModeGroupData.GroupOccupancyMode,
            actiLumeWiredModeGroupData.GroupDaylightOverride,
            actiLumeWiredModeGroupData.GroupDaylightSwitching,
            actiLumeWiredModeGroupData.GroupDaylightRegulation,
            actiLumeWiredModeGroupData.GroupDaylightOffset,
            actiLumeWiredModeGroupData.LocalOccSwitchOnLevel
        });
    }
  
    /// <summary>
    ///     Adds the read group based linking values to the Group Based Linking data table.
    /// </summary>
    /// <param name="groupBasedLinkingData">The values read from the controller</param>
    private void VerifyGroupBasedLinkingInternal(IEnumerable<int> groupBasedLinkingData)
    {
        foreach (var item in groupBasedLinkingData)
            FeatureData[FeatureSet.ActiLumeWiredMode.GroupBasedLinking].Rows.Add(new object[]
            {
                item
            });
    }

    /// <summary>
    ///     Adds the read mode based linking values to the Mode Based Linking data table.
    /// </summary>
    /// <param name="modeBasedLinkingData">The values read from the controller</param>
    private void VerifyModeBasedLinkingInternal(IEnumerable<int> modeBasedLinkingData)
    {
        foreach (var item in modeBasedLinkingData)
            FeatureData[FeatureSet.ActiLumeWiredMode.ModeBasedLinking].Rows.Add(new object[]
            {
                item
            });
    }

    /// <summary>
    ///     Reads the specified application mode's general settings.
    /// </summary>
    /// <param name="message">The response to the ReadMemoryBank call.</param>
    private void ReadGeneralApplicationModeSettings(CommunicationMessage message)
    {
        // The reads are queued in a fixed order ending at DAYLIGHT_REG_CUTOFF. Only that last
        // response pushes the accumulated buffer into the table, so the table gets one row per
        // mode read, and it must stay the last read queued.
        switch (message.Addr)
        {
            case HOLD_TIME:
                _generalDataReadBuffer.HoldTimer = message.Data[0]; // Exposed data
                break;
            case SMART_TIME:
                _generalDataReadBuffer.SmartTimer = message.Data[0]; // Exposed data
                break;
            case DWELL_TIME:
                _generalDataReadBuffer.DwellTime = message.Data[0]; // Exposed data
                break;
            case PROLONG_TIME:
                _generalDataReadBuffer.ProlongTimer = message.Data[0]; // Exposed data
                break;
            // Grace byte layout: bits 0-2 hold the grace timer (0..7) and bit 3 the fading flag,
            // the inverse of the packing in WriteMemoryBankInternal.
            case GRACE:
                var graceSettings = message.Data[0];
                _generalDataReadBuffer.GraceTimer = graceSettings & 0x07; // Exposed data
                _generalDataReadBuffer.GraceFading = ((graceSettings & 0x08) >> 3) == 1; // Exposed data
                break;
            case POWER_UP:
                _generalDataReadBuffer.LightStatusOnPowerUp = message.Data[0]; // Exposed data
                break;
            case BACKGROUND_LEVEL:
                _generalDataReadBuffer.BackgroundLevel = message.Data[0]; // Exposed data
                break;
            case MAN_OVERRIDE_BEHAVIOUR:
                _generalDataReadBuffer.RetentionTime = message.Data[0]; // Exposed data
                break;
            case TASK_LEVEL:
                // The task level is two bytes, high byte first, mirroring the big-endian write.
                // Example: bytes 0x01, 0x2C give 300.
                _generalDataReadBuffer.CalibratedSetpoint = ((message.Data[0] << 8) | message.Data[1]); // Exposed data
                break;
            case DAYLIGHT_REG_CUTOFF:
                _generalDataReadBuffer.DaylightRegulationCutoff = message.Data[0]; // Exposed data
                VerifyMemoryBankInternal(_generalDataReadBuffer); // Write exposed data to table
                break;
        }
    }

    /// <summary>
    ///     Reads the specified application mode's group values.
    /// </summary>
    /// <param name="message">The response to the ReadMemoryBank call.</param>
    private void ReadGroupApplicationModeSettings(CommunicationMessage message)
    {
        // The local occupancy switch-on level is read last for each channel. That response adds
        // the row and resets the buffer, so each channel starts from fresh values and gives one
        // table row, in channel order.
        switch (message.Addr)
        {
            case BASIC_CONTROL_CONFIGURATION:
                var basicConfiguration = message.Data[0];
                _groupDataReadBuffer.GroupOccupancyMode = basicConfiguration & 0x03;
                // The offset is taken from the bits above the two occupancy-mode bits and shifted
                // down by 2, the inverse of the << 2 on write.
                _groupDataReadBuffer.GroupDaylightOffset = (basicConfiguration & ConstantTable.arr(58)) >> 2;
                break;
            case EXTENDED_CONTROL_CONFIGURATION:
                var extendedConfiguration = message.Data[0];
                _groupDataReadBuffer.GroupDaylightOverride = (extendedConfiguration & 0x01) == 1;
                _groupDataReadBuffer.GroupDaylightSwitching = ((extendedConfiguration & 0x02) >> 1) == 1;
                _groupDataReadBuffer.GroupDaylightRegulation = ((extendedConfiguration & 0x04) >> 2) == 1;
                break;
            case LOCAL_OCCUPANCY_SWITCH_ON_LEVEL:
                _groupDataReadBuffer.LocalOccSwitchOnLevel = message.Data[0];
                VerifyMemoryBankInternal(_groupDataReadBuffer); // Write exposed data to table
                // A fresh buffer is needed here, otherwise the next channel's row would carry
                // values left over from this one.
                _groupDataReadBuffer = new ActiLumeWiredModeGroupData();
                break;
        }
    }

    /// <summary>
    ///     Reads the specified application mode's group linking values.
    /// </summary>
    /// <param name="message">The response to the ReadMemoryBank call.</param>
    private void ReadGroupBasedLinkingApplicationModeSettings(CommunicationMessage message)
    {
        // Unpacks the two two-bit linking values from bits 0-1 and 2-3 of the single byte read.
        // This always yields exactly two table rows.
        var groupBasedLinkingData = new List<int>();
        var dataByte = message.Data[0];
        groupBasedLinkingData.Add(dataByte & 0x03);
        groupBasedLinkingData.Add((dataByte & 0x0c) >> 2);
        VerifyGroupBasedLinkingInternal(groupBasedLinkingData);
    }
    
    /// <summary>
    ///     Reads the specified application mode's mode based linking values.
    /// </summary>
    /// <param name="message">The response to the ReadMemoryBank call.</param>
    private void ReadModeBasedLinkingApplicationModeSettings(CommunicationMessage message)
    {
        // Each byte yields four two-bit values, lowest bits first, so the four-byte read gives 16
        // rows in the same order as the write packing.
        var modeBasedLinkingData = new List<int>();
        foreach (var dataByte in message.Data)
        {
            modeBasedLinkingData.Add(dataByte & 0x03);
            modeBasedLinkingData.Add((dataByte & 0x0c) >> 2);
            modeBasedLinkingData.Add((dataByte & 0x30) >> 4);
            modeBasedLinkingData.Add((dataByte & 0xc0) >> 6);
        }
        VerifyModeBasedLinkingInternal(modeBasedLinkingData);
    }

    /// <summary>
    ///     Validates the channel values that are to be written.
    /// </summary>
    /// <param name="groupData">The values to be written to each channel.</param>
    /// <param name="numberOfChannels">The total number of channels in the network layout.</param>
    private void ValidateGroupData(List<ActiLumeWiredModeGroupData> groupData, int numberOfChannels)
    {
        if (groupData == null)
            throw new ArgumentNullException(ResourceStrings.GetString(26007));

        // The loop indexes groupData for each channel, so a list shorter than numberOfChannels
        // throws ArgumentOutOfRangeException instead of the range error.
        for (int channel = 0; channel < numberOfChannels; channel++)
        {
            if (groupData[channel].GroupOccupancyMode < 0 || groupData[channel].GroupOccupancyMode > 2)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        ResourceStrings.GetString(25997), ResourceStrings.GetString(26047)));
            }
            // Only channels after the first are checked for offset, because the write ignores the
            // offset for group 1.
            if (channel + 1 > 1)
            {
                if (groupData[channel].GroupDaylightOffset < 0 || groupData[channel].GroupDaylightOffset > 7)
                {
                    throw new ArgumentException(
                        string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                            ResourceStrings.GetString(26035), ResourceStrings.GetString(26018)));
                }
            }
            if (groupData[channel].LocalOccSwitchOnLevel < 0 ||
                groupData[channel].LocalOccSwitchOnLevel > ConstantTable.arr(21))
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        ResourceStrings.GetString(26022), ResourceStrings.GetString(26050)));
            }
        }
    }
    #endregion
}
