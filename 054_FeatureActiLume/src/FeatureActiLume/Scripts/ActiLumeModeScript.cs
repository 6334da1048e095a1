using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// Feature Script for Mode configuration
    /// </summary>
    internal class ActiLumeModeScript : FeatureScript
    {
        /// <summary>
        /// Number of Modes
        /// </summary>
        const int NUMBER_OF_MODES = 16;

        /// <summary>
        /// Number of Output Channels
        /// </summary>
        const int NUMBER_OF_CHANNELS = 5;

        /// <summary>
        /// Number of groups in the group based linking
        /// </summary>
        const int NUMBER_OF_LINKED_GROUPS = 2;

        /// <summary>
        /// ActiLume application mode settings - configuration memory bank
        /// </summary>
        const ushort APPLICATION_MODE_SETTINGS_MB = 25612;

        /// <summary>
        /// Mode general data setting.
        /// </summary>
        const byte DELAY_TIME = 4;
        const byte PROLONG_TIME = 5;
        const byte GRACE = 6;
        const byte DIM_LEVEL = 7;
        const byte MAN_OVERRIDE_BEHAVIOUR = 8;

        /// <summary>
        /// ActiLume application mode channel settings - configuration memory bank
        /// </summary>
        const ushort APPLICATION_MODE_CHANNEL_SETTINGS_MB = 25613;
        const byte BASIC_CONTROL_CONFIGURATION = 4;
        const byte EXTENDED_CONTROL_CONFIGURATION = 5;

        /// <summary>
        /// ActiLume mode based linking - configuration memory bank
        /// </summary>
        const ushort MODE_BASED_LINKING_MB = 25614;
        const byte MODE_BASED_LINKING_ADDR = 4;

        /// <summary>
        /// ActiLume group based linking - configuration memory bank
        /// </summary>
        const ushort GROUP_BASED_LINKING_MB = 25615;
        const byte GROUP_BASED_LINKING_ADDR = 4;

        /// <summary>
        /// ActiLume controls command entries memory bank
        /// </summary>
        const ushort CONTROLS_COMMAND_ENTRY_MB = 25602;
        
        // Command Entries
        const byte APPLICATION_MODE_SETTINGS_CMD = 0x70;
        const byte APPLICATION_MODE_CHANNEL_SETTINGS_CMD = 0x71;
        const byte APPLICATION_MODE_MODEBASED_LINKING_CMD = 0x72;
        const byte APPLICATION_MODE_GROUPBASED_LINKING_CMD = 0x73;

        // Command entry actions
        const byte COMMAND_ENTRY_READ = 0;
        const byte COMMAND_ENTRY_COMMIT = 1;
        const byte COMMAND_ENTRY_REFRESH = 2;

        private readonly bool _fullFunctionality;
        private ActiLumeModeGeneralData _generalDataReadBuffer;
        private ActiLumeModeGroupData _groupDataReadBuffer;
        private bool _activateDaylightRegulationBuffer;

        /// <summary>
        /// Script for the ActiLume Mode class
        /// </summary>
        /// <param name="commManager">The communication manager</param>
        /// <param name="fullFunctionality">true, if the full ActiLume functionality is required; false, if no daylight functionality is required</param>
        internal ActiLumeModeScript(ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
        {
            // This flag decides whether daylight related fields are validated and written, and
            // whether the fifth channel is handled.
            _fullFunctionality = fullFunctionality;

            // Create the general data table
            var generalValues = new DataTable(FeatureSet.ActiLumeMode.GeneralValues);
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.HoldTimer, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimer, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.SmartTimer, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.GraceTimer, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.GraceFading, typeof(bool));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.ProlongTimeBackgroundLevel, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.LightStatusOnPowerUp, typeof(int));
            generalValues.Columns.Add(FeatureSet.ActiLumeMode.RetentionTime, typeof(int));
            this.FeatureData.Add(FeatureSet.ActiLumeMode.GeneralValues, generalValues);

            // Create the group control data table
            var groupValues = new DataTable();
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupOccupancyMode, typeof(int));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOverride, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightSwitching, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightRegulation, typeof(bool));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupDaylightOffset, typeof(int));
            groupValues.Columns.Add(FeatureSet.ActiLumeMode.GroupActivateDaylightRegulation, typeof(bool));
            this.FeatureData.Add(FeatureSet.ActiLumeMode.GroupValues, groupValues);

            // Mode based linking table
            var modeBasedLinkingData = new DataTable();
            // Both linking tables have one int column. Each row holds one link value, in mode or
            // group order.
            modeBasedLinkingData.Columns.Add(ResourceStrings.GetString(26245), typeof(int));
            this.FeatureData.Add(FeatureSet.ActiLumeMode.ModeBasedLinking, modeBasedLinkingData);

            // Group based linking table
            var groupBasedLinkingData = new DataTable();
            groupBasedLinkingData.Columns.Add(ResourceStrings.GetString(26245), typeof(int));
            this.FeatureData.Add(FeatureSet.ActiLumeMode.GroupBasedLinking, groupBasedLinkingData);
        }

        /// <summary>
        /// Gets a list of all the memory banks used by this script.
        /// </summary>
        /// <returns>The Memory Banks used</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // Only the configuration banks are listed. The command entry bank is written but is
            // not part of this list.
            return new List<ushort> {
                APPLICATION_MODE_SETTINGS_MB,
                APPLICATION_MODE_CHANNEL_SETTINGS_MB,
                MODE_BASED_LINKING_MB,
                GROUP_BASED_LINKING_MB
            };
        }

        /// <summary>
        /// Reads the mode general config
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshModeSettings(int modeNumber, NetworkNode node)
        {
            var destinationTable = FeatureSet.ActiLumeMode.GeneralValues;
            // The command entry must be written before the bank read, because it selects which
            // mode's values the bank exposes.
            var actions = new List<Action>
            {
                // Write the command entry
                () => WriteModeGeneralConfigCommandEntry(modeNumber, node),

                // Read the actual values
                () => ReadModeGeneralData(node)
            };
            
            // The buffer is reset before queuing so that a refresh of another mode cannot carry
            // over fields from an earlier read.
            _generalDataReadBuffer = new ActiLumeModeGeneralData();
            // The table is cleared before queuing because the replies append rows rather than
            // replacing them.
            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Reads the mode channel config
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshModeChannelSettings(int modeNumber, NetworkNode node)
        {
            var destinationTable = FeatureSet.ActiLumeMode.GroupValues;
            // Each channel is queued as a pair: its command entry selects the channel, then its
            // two bytes are read. Five rows are expected when all replies arrive.
            var actions = new List<Action>();

            var channel = 0;
            while (channel < NUMBER_OF_CHANNELS)
            {
                // A fresh copy is taken on each pass because the lambdas run later from the queue.
                // If they captured the shared loop counter, all of them would see its final value.
                var channelNumber = channel + 1;

                // Write to the command entry table
                actions.Add(() => this.WriteModeChannelConfigCommandEntry(channelNumber, modeNumber, node));

                // Read the actual values
                actions.Add(() => this.ReadModeGroupData(node));

                channel++;
            }
            
            _groupDataReadBuffer = new ActiLumeModeGroupData();
            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Reads the mode based linking
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshModeLinking(int modeNumber, NetworkNode node)
        {
            var destinationTable = FeatureSet.ActiLumeMode.ModeBasedLinking;
            var actions = new List<Action>
            {
                // Write the command entry
                () => this.WriteModeBasedLinkingCommandEntry(modeNumber, node),

                // Read the actual values
                () => this.ReadModeBasedLinkingData(node)
            };

            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Reads the group based linking
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshGroupLinking(int modeNumber, NetworkNode node)
        {
            var destinationTable = FeatureSet.ActiLumeMode.GroupBasedLinking;
            var actions = new List<Action>
            {
                // Write the command entry
                () => this.WriteGroupBasedLinkingCommandEntry(modeNumber, node),

                // Read the actual values
                () => this.ReadGroupBasedLinkingData(node)
            };

            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Refreshes the mode general settings command entry
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshGroupSettings(int modeNumber, NetworkNode node)
        {
            // The refresh action uses the same command entry as the read and commit, differing
            // only in the action code 2.
            var parameters = new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_REFRESH };
            this.QueueAction(() => this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, parameters, node, true),
                FeatureSet.ActiLumeMode.GeneralValues, ReadWriteStatus.Refresh, node);
        }

        /// <summary>
        /// Refreshes the mode channel settings command entry
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshGroupChannelSettings(int modeNumber, NetworkNode node)
        {
            var parameters = new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_REFRESH };
            this.QueueAction(() => this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, parameters, node, true),
                FeatureSet.ActiLumeMode.GroupValues, ReadWriteStatus.Refresh, node);
        }

        /// <summary>
        /// Refreshes the mode based linking command entry
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshModeLinkingCommand(int modeNumber, NetworkNode node)
        {
            var parameters = new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_REFRESH };
            this.QueueAction(() => this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, parameters, node, true),
                FeatureSet.ActiLumeMode.ModeBasedLinking, ReadWriteStatus.Refresh, node);
        }

        /// <summary>
        /// Refreshes the group based linking command entry
        /// </summary>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void RefreshGroupLinkingCommand(int modeNumber, NetworkNode node)
        {
            var parameters = new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_REFRESH };
            this.QueueAction(() => this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, parameters, node, true),
                FeatureSet.ActiLumeMode.GroupBasedLinking, ReadWriteStatus.Refresh, node);
        }

        /// <summary>
        /// Writes the mode general config
        /// </summary>
        /// <param name="generalData">The mode general data</param>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void ApplyModeGeneralSettings(ActiLumeModeGeneralData generalData, int modeNumber, NetworkNode node)
        {
            // Validate
            if (generalData == null) { throw new ArgumentNullException(ResourceStrings.GetString(26290)); }
            // Mode and duration each occupy 3 bits in their bytes, which is why their upper limit
            // is 7.
            FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26286), generalData.Mode, 0, 7);
            FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26276), generalData.Duration, 0, 7);
            // The fade time upper limit of 3 keeps it within the bits read back above the mode.
            FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26307), generalData.FadeTime, 0, 3);
            // Delay and transition are checked only when they will be written, which happens only
            // with the full functionality.
            if (_fullFunctionality)
            {
                FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26366), generalData.Delay, 0, 7);
                FeatureActiLumeUtility.ValidateValueIsWithinRange(ResourceStrings.GetString(26357), generalData.Transition, 0, 7);
            }

            // The special level comes from the constant table, and only equality with it is
            // accepted.
            int specialLevel = ConstantTable.arr(20);
            // Only levels 0 to 6 or the single special level pass this check. Every value in
            // between, and anything above the special level, is rejected.
            if (generalData.Level < 0 || (generalData.Level > 6 && generalData.Level < specialLevel) || generalData.Level > specialLevel)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26343), ResourceStrings.GetString(26128)));
            }

            var destinationTable = FeatureSet.ActiLumeMode.GeneralValues;
            var actions = new List<Action>
            {
                // Load the command entry
                () => WriteModeGeneralConfigCommandEntry(modeNumber, node),

                // write general configuration values 
                () => WriteModeGeneralConfigData(generalData, modeNumber, node)
            };

            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Write, node);
        }
        
        /// <summary>
        /// Writes the group config of all channels
        /// </summary>
        /// <param name="groupData">The group data of each channel</param>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void ApplyGroupSettings(List<ActiLumeModeGroupData> groupData, int modeNumber, NetworkNode node)
        {
            // Validate
            ValidateGroupData(groupData);

            this.FeatureData[FeatureSet.ActiLumeMode.GroupValues].Clear();
            var actions = new List<Action>();

            for (int index = 0; index < NUMBER_OF_CHANNELS; index++)
            {
                // the fifth channel is only written with the full functionality
                if (index > 3 && !_fullFunctionality)
                {
                    continue;
                }

                var channel = index + 1;
                // Channel and group data are copied to loop-local variables so that each queued
                // lambda keeps its own channel rather than the final value of index.
                var thisGroupData = groupData[index];

                // Load the command entry
                actions.Add(() => WriteModeChannelConfigCommandEntry(channel, modeNumber, node));

                // without the full functionality the daylight regulation state is kept as stored in the device
                if (!_fullFunctionality)
                {
                    // This read is queued after the channel's command entry is loaded and before
                    // its write. The buffered flag therefore belongs to this channel when
                    // WriteModeGroupConfigData uses it. If the read moves after the write, the
                    // previous channel's flag is written instead.
                    actions.Add(() => ReadDaylightRegulationStatus(node));
                }

                actions.Add(() => WriteModeGroupConfigData(thisGroupData, channel, modeNumber, node));
            }

            this.QueueActions(actions, FeatureSet.ActiLumeMode.GroupValues, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Writes the mode based linking
        /// </summary>
        /// <param name="modeBasedLinkingData">Holds the link of each mode</param>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void ApplyModeBasedLinking(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
        {
            // Validate
            if (modeBasedLinkingData == null) { throw new ArgumentNullException(ResourceStrings.GetString(26121)); }
            // Exactly 16 entries are required because the packing indexes every mode from 0 to 15
            // directly. Each link must fit in 2 bits.
            if (modeBasedLinkingData.Count != NUMBER_OF_MODES) { throw new ArgumentException(string.Format(FeatureActiLume.Strings.avw, NUMBER_OF_MODES)); }
            if (modeBasedLinkingData.Any(d => d < 0 || d > 2)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26162), ResourceStrings.GetString(26151))); }

            var destinationTable = FeatureSet.ActiLumeMode.ModeBasedLinking;
            var actions = new List<Action>
            {
                // Load the command entry
                () => this.WriteModeBasedLinkingCommandEntry(modeNumber, node),

                // Write the actual values
                () => this.WriteModeBasedLinkingData(modeBasedLinkingData, modeNumber, node)
            };

            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Writes the group based linking
        /// </summary>
        /// <param name="groupBasedLinkingData">Holds the group data</param>
        /// <param name="modeNumber">Current mode</param>
        /// <param name="node">Current node</param>
        internal void ApplyGroupBasedLinking(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
        {
            // Validate
            if (groupBasedLinkingData == null) { throw new ArgumentNullException(ResourceStrings.GetString(26203)); }
            // Exactly two entries are required because WriteGroupBasedLinkingData indexes
            // positions 0 and 1.
            if (groupBasedLinkingData.Count != NUMBER_OF_LINKED_GROUPS) { throw new ArgumentException(FeatureActiLume.Strings.avp); }
            if (groupBasedLinkingData.Any(d => d < 0 || d > 2)) { throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26189), ResourceStrings.GetString(26231))); }

            var destinationTable = FeatureSet.ActiLumeMode.GroupBasedLinking;
            var actions = new List<Action>
            {
                // Load the command entry
                () => this.WriteGroupBasedLinkingCommandEntry(modeNumber, node),

                // Write the actual values
                () => this.WriteGroupBasedLinkingData(groupBasedLinkingData, modeNumber, node)
            };

            this.FeatureData[destinationTable].Clear();
            this.QueueActions(actions, destinationTable, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Keeps the daylight regulation state read from the device
        /// </summary>
        /// <param name="message">The communication message</param>
        protected void HandleDaylightRegulationMessage(CommunicationMessage message)
        {
            if (message.Addr == EXTENDED_CONTROL_CONFIGURATION)
            {
                // Bit 3 of the extended control byte is the daylight regulation activation flag.
                // Without the full functionality, WriteModeGroupConfigData writes this buffered
                // flag back unchanged, so the flag the device already holds survives the write.
                _activateDaylightRegulationBuffer = ((message.Data[0] & 0x08) >> 3) == 1;
            }
        }

        /// <summary>
        /// Reads the daylight regulation state of the current channel
        /// </summary>
        /// <param name="node">Current node</param>
        private void ReadDaylightRegulationStatus(NetworkNode node)
        {
            // A single byte is read, and only its bit 3 is kept by the handler.
            this.ReadMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, 1, this.HandleDaylightRegulationMessage, node);
        }

        /// <summary>
        /// Processes the mode general config events
        /// </summary>
        /// <param name="message">The communication message</param>
        private void ReadModeGeneralData(CommunicationMessage message)
        {
            byte data;
            switch (message.Addr)
            {
                case DELAY_TIME:
                    data = message.Data[0];
                    // Bits 0 to 2 hold the mode, and the bits from bit 3 upward hold the fade
                    // time. For example, byte 21 (binary 10101) gives mode 5 and fade time 2.
                    var mode = data & 0x07;
                    var fadeTime = (data & ConstantTable.arr(34)) >> 3;
                    _generalDataReadBuffer.Mode = mode;
                    _generalDataReadBuffer.FadeTime = fadeTime;
                    break;
                case PROLONG_TIME:
                    _generalDataReadBuffer.Level = message.Data[0];
                    break;
                case GRACE:
                    data = message.Data[0];
                    // Bits 0 to 2 hold the delay, and bit 3 holds the enabled flag. For example,
                    // byte 13 gives delay 5 and enabled true.
                    var delay = data & 0x07;
                    bool enabled = ((data & 0x08) >> 3) == 1;
                    _generalDataReadBuffer.Delay = delay;
                    _generalDataReadBuffer.Enabled = enabled;
                    break;
                case DIM_LEVEL:
                    data = message.Data[0];
                    // Bit 0 holds the brightness, and bits 1 to 3 hold the duration. For example,
                    // byte 7 gives brightness 1 and duration 3.
                    var brightness = data & 0x01;
                    var duration = (data & 0x0E) >> 1;
                    _generalDataReadBuffer.Brightness = brightness;
                    _generalDataReadBuffer.Duration = duration;
                    break;
                // This address is requested last in ReadModeGeneralData. The row is added only
                // when this reply arrives, which relies on the replies being handled in the order
                // they were requested. Each of the other four fields must have been filled by
                // then.
                case MAN_OVERRIDE_BEHAVIOUR:
                    _generalDataReadBuffer.Transition = message.Data[0];

                    // the last general value has been read
                    this.ProcessModeGeneralData(_generalDataReadBuffer);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Processes the mode channel config events
        /// </summary>
        /// <param name="message">The communication message</param>
        private void ReadModeGroupData(CommunicationMessage message)
        {
            byte data;
            switch (message.Addr)
            {
                case BASIC_CONTROL_CONFIGURATION:
                    data = message.Data[0];
                    // Bits 0 and 1 hold the group level, and the bits from bit 2 upward hold the
                    // group delay. For example, byte 22 gives level 2 and delay 5.
                    var groupLevel = data & 0x03;
                    var groupDelay = (data & ConstantTable.arr(58)) >> 2;
                    _groupDataReadBuffer.GroupLevel = groupLevel;
                    _groupDataReadBuffer.GroupDelay = groupDelay;
                    break;
                case EXTENDED_CONTROL_CONFIGURATION:
                    data = message.Data[0];
                    // Bits 0 to 3 hold, in order: enabled, override state, locked, and daylight
                    // regulation active. For example, byte 9 gives enabled true and active true,
                    // with the other two false.
                    _groupDataReadBuffer.GroupEnabled = (data & 0x01) == 1;
                    _groupDataReadBuffer.OverrideState = ((data & 0x02) >> 1) == 1;
                    _groupDataReadBuffer.Locked = ((data & 0x04) >> 2) == 1;
                    _groupDataReadBuffer.Active = ((data & 0x08) >> 3) == 1;

                    // the last value of the channel has been read
                    this.ProcessModeGroupData(_groupDataReadBuffer);
                    // The buffer is replaced after each channel's last value, so the next
                    // channel's reply never starts from the previous channel's fields.
                    _groupDataReadBuffer = new ActiLumeModeGroupData();
                    break;
                // Replies for other addresses are ignored, and the buffer is left untouched.
                default: return;
            }
        }

        /// <summary>
        /// Processes the mode based linking events
        /// </summary>
        /// <param name="message">The communication message</param>
        private void ReadModeBasedLinkingData(CommunicationMessage message)
        {
            var modeLinkData = new List<int>();
            var data = message.Data;
            var offset = 0;
            while (offset < data.Length)
            {
                byte modeLink = data[offset];
                // Each byte carries four 2-bit links, lowest bits first. The four bytes read in
                // ReadModeBasedLinkingData yield 16 values, one per mode. For example, byte 73
                // gives 1, 2, 0, 1.
                modeLinkData.Add(modeLink & 0x03);
                modeLinkData.Add((modeLink & 0x0C) >> 2);
                modeLinkData.Add((modeLink & 0x30) >> 4);
                modeLinkData.Add((modeLink & 0xC0) >> 6);

                offset++;
            }

            this.ProcessModeBasedLinkingData(modeLinkData);
        }

        /// <summary>
        /// Processes the group based linking events
        /// </summary>
        /// <param name="message">The communication message</param>
        private void ReadGroupBasedLinkingData(CommunicationMessage message)
        {
            var actiLumeLightGroups = new List<int>();
            byte data = message.Data[0];
            // The single byte carries the two linked groups in bits 0 and 1 and in bits 2 and 3.
            // For example, byte 9 gives 1 and 2.
            actiLumeLightGroups.Add(data & 0x03);
            actiLumeLightGroups.Add((data & 0x0C) >> 2);

            this.ProcessGroupBasedLinkingData(actiLumeLightGroups);
        }

        /// <summary>
        /// Writes the mode general config command entry
        /// </summary>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeGeneralConfigCommandEntry(int modeNumber, NetworkNode node)
        {
            // Convert.ToByte throws an OverflowException for a mode number outside 0 to 255, and
            // the exception is raised when the queued action runs.
            var commandData = new byte[]
            {
                Convert.ToByte(modeNumber),
                COMMAND_ENTRY_READ,
            };

            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, commandData, node, true);
        }

        /// <summary>
        /// Writes the mode channel config command entry
        /// </summary>
        /// <param name="channel">Current output channel</param>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeChannelConfigCommandEntry(int channel, int modeNumber, NetworkNode node)
        {
            var commandData = new byte[]
            {
                Convert.ToByte(channel),
                Convert.ToByte(modeNumber),
                COMMAND_ENTRY_READ,
            };

            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD, commandData, node, true);
        }

        /// <summary>
        /// Writes the mode based linking command entry
        /// </summary>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeBasedLinkingCommandEntry(int modeNumber, NetworkNode node)
        {
            var commandData = new byte[]
            {
                Convert.ToByte(modeNumber),
                COMMAND_ENTRY_READ,
            };

            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, commandData, node, true);
        }

        /// <summary>
        /// Writes the group based linking command entry
        /// </summary>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteGroupBasedLinkingCommandEntry(int modeNumber, NetworkNode node)
        {
            var commandData = new byte[]
            {
                Convert.ToByte(modeNumber),
                COMMAND_ENTRY_READ,
            };

            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, commandData, node, true);
        }

        /// <summary>
        /// Validates the group data of all channels
        /// </summary>
        /// <param name="groupData">The group data of each channel</param>
        private void ValidateGroupData(List<ActiLumeModeGroupData> groupData)
        {
            if (groupData == null) { throw new ArgumentNullException(ResourceStrings.GetString(26219)); }
            // Exactly five entries are required because the loops below and ApplyGroupSettings
            // index each channel directly.
            if (groupData.Count != NUMBER_OF_CHANNELS) { throw new ArgumentException(string.Format(FeatureActiLume.Strings.avt, NUMBER_OF_CHANNELS)); }

            for (int index = 0; index < NUMBER_OF_CHANNELS; index++)
            {
                if (groupData[index].GroupLevel < 0 || groupData[index].GroupLevel > 2)
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26209), ResourceStrings.GetString(26515)));
                }

                // the first channel has no delay
                if (index > 0 && (groupData[index].GroupDelay < 0 || groupData[index].GroupDelay > 7))
                {
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.GetString(26519), ResourceStrings.GetString(26502)));
                }
            }
        }

        /// <summary>
        /// Writes the mode general config data
        /// </summary>
        /// <param name="modeGeneralData">The mode general settings</param>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeGeneralConfigData(ActiLumeModeGeneralData modeGeneralData, int modeNumber, NetworkNode node)
        {
            // The fade time goes into bit 3 upward and the mode into bits 0 to 2, mirroring the
            // read side. For example, fade time 2 and mode 5 give 21. The validated ranges 0 to 3
            // and 0 to 7 keep the fields from overlapping.
            byte delayTime = (byte)((byte)(modeGeneralData.FadeTime << 3) | (byte)modeGeneralData.Mode);
            // The duration goes into bits 1 to 3 and the brightness into bit 0. For example,
            // duration 3 and brightness 1 give 7. Brightness is not range checked, so a value
            // above 1 would spill into the duration bits.
            byte dimLevel = (byte)(modeGeneralData.Duration << 1 | (byte)modeGeneralData.Brightness);
            byte grace = 0;
            if (_fullFunctionality)
            {
                byte enabled = (byte)(modeGeneralData.Enabled ? 1 : 0);
                // The enabled flag goes into bit 3 and the delay into bits 0 to 2. For example,
                // enabled with delay 5 gives 13. Without the full functionality the grace byte
                // stays 0 and is never written.
                grace = (byte)((byte)(enabled << 3) | (byte)modeGeneralData.Delay);
            }

            // The bank is unlocked before the writes, and the commit command entry is written
            // before the bank is locked again. This order holds for every write in this script.
            this.UnlockMemoryBank(APPLICATION_MODE_SETTINGS_MB, node);
            this.WriteMemoryBank(APPLICATION_MODE_SETTINGS_MB, DELAY_TIME, new byte[] { delayTime }, node);
            this.WriteMemoryBank(APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, new byte[] { (byte)modeGeneralData.Level }, node);

            // Without the full functionality, the grace and manual override bytes are left as the
            // device holds them.
            if (_fullFunctionality)
            {
                this.WriteMemoryBank(APPLICATION_MODE_SETTINGS_MB, GRACE, new byte[] { grace }, node);
            }

            this.WriteMemoryBank(APPLICATION_MODE_SETTINGS_MB, DIM_LEVEL, new byte[] { dimLevel }, node);

            if (_fullFunctionality)
            {
                this.WriteMemoryBank(APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR, new byte[] { (byte)modeGeneralData.Transition }, node);
            }

            // The commit command entry applies the written bytes to the given mode. Without it,
            // the bank writes are not committed for that mode.
            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_SETTINGS_CMD, new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_COMMIT }, node, true);
            this.LockMemoryBank(APPLICATION_MODE_SETTINGS_MB, node);
        }

        /// <summary>
        /// Writes the mode group config data of one channel
        /// </summary>
        /// <param name="groupData">The mode channel settings</param>
        /// <param name="group">The channel number in the mode</param>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeGroupConfigData(ActiLumeModeGroupData groupData, int group, int modeNumber, NetworkNode node)
        {
            // the first channel has no delay
            byte delay = 0;
            // The first channel's delay is never written. Its bits stay 0 whatever GroupDelay
            // holds, which matches ValidateGroupData skipping the delay check for index 0.
            if (group > 1)
            {
                delay = (byte)(groupData.GroupDelay << 2);
            }
            // The level takes bits 0 and 1 and the delay bits 2 to 4. For example, level 2 and
            // delay 5 give 22.
            byte levelSetting = (byte)(groupData.GroupLevel | delay);

            byte enabled = (byte)(groupData.GroupEnabled ? 1 : 0);
            byte overrideState = (byte)((groupData.OverrideState ? 1 : 0) << 1);
            byte locked = (byte)((groupData.Locked ? 1 : 0) << 2);

            // without the full functionality the daylight regulation state is taken as read from the device
            bool active = _fullFunctionality ? groupData.Active : _activateDaylightRegulationBuffer;
            byte activeSetting = (byte)((active ? 1 : 0) << 3);
            // The flags are combined into bits 0 to 3. For example, enabled and active with the
            // other two off give 9.
            byte controlSetting = (byte)(enabled | overrideState | locked | activeSetting);

            this.UnlockMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
            this.WriteMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, new byte[] { levelSetting }, node);
            this.WriteMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, new byte[] { controlSetting }, node);
            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_CHANNEL_SETTINGS_CMD,
                new byte[] { Convert.ToByte(group), Convert.ToByte(modeNumber), COMMAND_ENTRY_COMMIT }, node, true);
            this.LockMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, node);
        }

        /// <summary>
        /// Writes the mode based linking data
        /// </summary>
        /// <param name="modeBasedLinkingData">Holds the link of each mode</param>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteModeBasedLinkingData(List<int> modeBasedLinkingData, int modeNumber, NetworkNode node)
        {
            // Four modes per byte, two bits each
            byte[] data = new byte[4];
            // Four modes are packed per byte, lowest bits first. For example, links 1, 2, 0, 1
            // give 1 | 8 | 0 | 64 = 73. Indexes 0 to 15 rely on the exact count of 16 checked in
            // ApplyModeBasedLinking.
            data[0] = (byte)(modeBasedLinkingData[0] | (modeBasedLinkingData[1] << 2) | (modeBasedLinkingData[2] << 4) | (modeBasedLinkingData[3] << 6));
            data[1] = (byte)(modeBasedLinkingData[4] | (modeBasedLinkingData[5] << 2) | (modeBasedLinkingData[6] << 4) | (modeBasedLinkingData[7] << 6));
            data[2] = (byte)(modeBasedLinkingData[8] | (modeBasedLinkingData[9] << 2) | (modeBasedLinkingData[10] << 4) | (modeBasedLinkingData[11] << 6));
            data[3] = (byte)(modeBasedLinkingData[12] | (modeBasedLinkingData[13] << 2) | (modeBasedLinkingData[14] << 4) | (modeBasedLinkingData[15] << 6));

            this.UnlockMemoryBank(MODE_BASED_LINKING_MB, node);
            this.WriteMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, data, node);
            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_MODEBASED_LINKING_CMD, new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_COMMIT }, node, true);
            this.LockMemoryBank(MODE_BASED_LINKING_MB, node);
        }

        /// <summary>
        /// Writes the group based linking data
        /// </summary>
        /// <param name="groupBasedLinkingData">Holds the group data</param>
        /// <param name="modeNumber">Holds the mode number</param>
        /// <param name="node">Current node</param>
        private void WriteGroupBasedLinkingData(List<int> groupBasedLinkingData, int modeNumber, NetworkNode node)
        {
            // For example, groups 1 and 2 give 1 | 8 = 9. Values are limited to 0 to 2 by
            // ApplyGroupBasedLinking, so each fits in 2 bits.
            byte data = (byte)(groupBasedLinkingData[0] | (groupBasedLinkingData[1] << 2));

            this.UnlockMemoryBank(GROUP_BASED_LINKING_MB, node);
            this.WriteMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, new byte[] { data }, node);
            this.WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, APPLICATION_MODE_GROUPBASED_LINKING_CMD, new byte[] { Convert.ToByte(modeNumber), COMMAND_ENTRY_COMMIT }, node, true);
            this.LockMemoryBank(GROUP_BASED_LINKING_MB, node);
        }

        /// <summary>
        /// Processes the mode general data
        /// </summary>
        /// <param name="actiLumeModeGeneralData">The mode general settings</param>
        private void ProcessModeGeneralData(ActiLumeModeGeneralData actiLumeModeGeneralData)
        {
            // Constructs the actual table values
            var generalValues = this.FeatureData[FeatureSet.ActiLumeMode.GeneralValues].Rows;
            generalValues.Add(
                        actiLumeModeGeneralData.Mode,
                        actiLumeModeGeneralData.Level,
                        actiLumeModeGeneralData.FadeTime,
                        actiLumeModeGeneralData.Delay,
                        actiLumeModeGeneralData.Enabled,
                        actiLumeModeGeneralData.Duration,
                        actiLumeModeGeneralData.Brightness,
                        actiLumeModeGeneralData.Transition);
        }

        /// <summary>
        /// Processes the mode group data
        /// </summary>
        /// <param name="actiLumeModeGroupData">The mode group settings</param>
        private void ProcessModeGroupData(ActiLumeModeGroupData actiLumeModeGroupData)
        {
            var groupValues = this.FeatureData[FeatureSet.ActiLumeMode.GroupValues].Rows;
            groupValues.Add(
                        actiLumeModeGroupData.GroupLevel,
                        actiLumeModeGroupData.GroupEnabled,
                        actiLumeModeGroupData.OverrideState,
                        actiLumeModeGroupData.Locked,
                        actiLumeModeGroupData.GroupDelay,
                        actiLumeModeGroupData.Active);
        }

        /// <summary>
        /// Processes the mode based linking data
        /// </summary>
        /// <param name="modeBasedLinkingData">Holds the mode based linking data</param>
        private void ProcessModeBasedLinkingData(IEnumerable<int> modeBasedLinkingData)
        {
            foreach (var data in modeBasedLinkingData)
            {
                this.FeatureData[FeatureSet.ActiLumeMode.ModeBasedLinking].Rows.Add(data);
            }
        }

        /// <summary>
        /// Processes the group based linking data
        /// </summary>
        /// <param name="groupBasedLinkingData">Holds the group based linking data</param>
        private void ProcessGroupBasedLinkingData(IEnumerable<int> groupBasedLinkingData)
        {
            foreach (var data in groupBasedLinkingData)
            {
                this.FeatureData[FeatureSet.ActiLumeMode.GroupBasedLinking].Rows.Add(data);
            }
        }
        
        /// <summary>
        /// Read the mode general
        /// </summary>
        /// <param name="node">Current node</param>
        private void ReadModeGeneralData(NetworkNode node)
        {
            // Each byte is requested separately, and every reply goes to the same handler, which
            // switches on the address.
            this.ReadMemoryBank(APPLICATION_MODE_SETTINGS_MB, DELAY_TIME, 1, this.ReadModeGeneralData, node);
            this.ReadMemoryBank(APPLICATION_MODE_SETTINGS_MB, PROLONG_TIME, 1, this.ReadModeGeneralData, node);
            this.ReadMemoryBank(APPLICATION_MODE_SETTINGS_MB, GRACE, 1, this.ReadModeGeneralData, node);
            this.ReadMemoryBank(APPLICATION_MODE_SETTINGS_MB, DIM_LEVEL, 1, this.ReadModeGeneralData, node);
            this.ReadMemoryBank(APPLICATION_MODE_SETTINGS_MB, MAN_OVERRIDE_BEHAVIOUR, 1, this.ReadModeGeneralData, node);
        }
        
        /// <summary>
        /// Read the mode group control
        /// </summary>
        /// <param name="node">Current node</param>
        private void ReadModeGroupData(NetworkNode node)
        {
            this.ReadMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, BASIC_CONTROL_CONFIGURATION, 1, this.ReadModeGroupData, node);
            this.ReadMemoryBank(APPLICATION_MODE_CHANNEL_SETTINGS_MB, EXTENDED_CONTROL_CONFIGURATION, 1, this.ReadModeGroupData, node);
        }

        /// <summary>
        /// Read the mode based linking
        /// </summary>
        /// <param name="node">Current node</param>
        private void ReadModeBasedLinkingData(NetworkNode node)
        {
            // Four bytes cover the 16 modes at 2 bits each.
            this.ReadMemoryBank(MODE_BASED_LINKING_MB, MODE_BASED_LINKING_ADDR, 4, this.ReadModeBasedLinkingData, node);
        }

        /// <summary>
        /// Read the group based linking
        /// </summary>
        /// <param name="node">Current node</param>
        private void ReadGroupBasedLinkingData(NetworkNode node)
        {
            this.ReadMemoryBank(GROUP_BASED_LINKING_MB, GROUP_BASED_LINKING_ADDR, 1, this.ReadGroupBasedLinkingData, node);
        }
    }
}
