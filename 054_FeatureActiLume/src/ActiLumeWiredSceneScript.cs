using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureActiLume;
using FeatureActiLume.Scripts;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Each channel is handled by first loading its preset into a shared register with a command entry,
/// then reading or writing that register.
/// </summary>
internal class ActiLumeWiredSceneScript : FeatureScript
{
    /// <summary>
    /// Number of dimming channels supported on the device
    /// </summary>
    private const int NUMBER_OF_CHANNELS = 5;

    /// <summary>
    /// Number of dimming channels configured when the script does not run the complete feature
    /// </summary>
    private const int LIMITED_NUMBER_OF_CHANNELS = 4;

    /// <summary>
    /// Memory bank that holds the preset channel settings
    /// </summary>
    private const ushort PRESET_CHANNEL_SETTINGS_MB = 0x6444;

    /// <summary>
    /// Register containing the contents of the start-up preset value
    /// </summary>
    private const byte PRESET_CONFIGURATION = 0x04;

    /// <summary>
    /// The memory bank address of the command entry
    /// </summary>
    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;

    /// <summary>
    /// Command used to write or read a single channel's settings
    /// </summary>
    private const byte PRESET_CHANNEL_SETTINGS_CMD = 0x74;

    /// <summary>
    /// Implies that the channel is dimmed automatically
    /// </summary>
    private const int VM_DIM_BEHAVIOR_AUTO = 0;

    /// <summary>
    /// Implies that the device has been configured not to be controlled by any external influence
    /// </summary>
    private const int VM_DIM_BEHAVIOR_IGNORE = 1;

    /// <summary>
    /// Implies that the device has been configured to be manually controlled by some external influence
    /// </summary>
    private const int VM_DIM_BEHAVIOR_MANUAL = 2;

    /// <summary>
    /// The automatic dim behavior value to send to the device
    /// </summary>
    private const int MB_DIM_BEHAVIOR_AUTO = 0xFE;

    /// <summary>
    /// The ignore dim behavior value to send to the device
    /// </summary>
    private const int MB_DIM_BEHAVIOR_IGNORE = 0xFF;

    /// <summary>
    /// Whether the script is used to run the complete feature
    /// </summary>
    private readonly bool _fullFunctionality;

    /// <summary>
    /// Used to store the scene data read back from the device
    /// </summary>
    private ActiLumeWiredSceneData _valuesReadBuffer;

    /// <summary>
    /// The table columns are in the same order as the values added by StoreSceneData; changing one
    /// requires changing the other.
    /// </summary>
    internal ActiLumeWiredSceneScript(ICommunicationManager commManager, bool fullFunctionality) : base(commManager)
    {
        // Set full functionality status
        _fullFunctionality = fullFunctionality;

        // Create a table to hold the control data
        DataTable valuesTable = new DataTable();

        // Define columns
        valuesTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimBehavior, typeof(int));
        // Both columns hold the view-model values, not the raw device bytes.
        valuesTable.Columns.Add(FeatureSet.ActiLumeWiredScene.GroupDimLevel, typeof(int));

        // Add tables to the feature data collection
        FeatureData.Add(FeatureSet.ActiLumeWiredScene.Values, valuesTable);
    }

    /// <inheritdoc />
    public override List<ushort> UsedMemoryBanks()
    {
        // Return list of memory banks used
        return new List<ushort> { ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_MB };
    }

    /// <summary>
    /// Get scene values
    /// </summary>
    /// <param name="sceneNumber">The scene to read</param>
    /// <param name="node">The node on the network to read the data from</param>
    internal void QueueSceneActions(int sceneNumber, NetworkNode node)
    {
        // Get table of scene values
        string valueName = FeatureSet.ActiLumeWiredScene.Values;

        // Wipe what is in the table currently
        FeatureData[valueName].Clear();

        // Reset the read buffer
        _valuesReadBuffer = new ActiLumeWiredSceneData();

        // List to store actions
        List<Action> actions = new List<Action>();

        // Iterate across the channels
        for (int k = 0; k < ActiLumeWiredSceneScript.NUMBER_OF_CHANNELS; k++)
        {
            // Capture the channel number
            int channel = k + 1;

            // Add to queue
            actions.Add(() => LoadChannelSettings(channel, sceneNumber, node));

            // Add the read of the loaded settings to queue
            actions.Add(() => ReadSceneData(node));
        }

        // Queue all the actions
        QueueActions(actions, valueName, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Set the scene values
    /// </summary>
    /// <param name="sceneData">Scene data to configure</param>
    /// <param name="sceneNumber">Scene number to configure</param>
    /// <param name="node">Node to configure</param>
    internal void QueueSceneDataWrites(List<ActiLumeWiredSceneData> sceneData, int sceneNumber, NetworkNode node)
    {
        // Validation
        if (sceneData == null)
        {
            // Validation runs before anything is queued, so a rejected call leaves the table and
            // queue untouched.
            throw new ArgumentNullException(nameof(sceneData));
        }

        // Five entries are required even when only four channels will be written.
        if (sceneData.Count != ActiLumeWiredSceneScript.NUMBER_OF_CHANNELS)
        {
            // The count checked is always the full channel count, independent of the
            // full-functionality setting.
            throw new ArgumentException(string.Format(Strings.ActiLumeWiredScene_Channels_Number, ActiLumeWiredSceneScript.NUMBER_OF_CHANNELS));
        }

        // Behavior is validated here because any value other than 0 or 1 would otherwise be
        // written as a manual level.
        if (sceneData.Any(d => d.DimBehavior < VM_DIM_BEHAVIOR_AUTO || d.DimBehavior > VM_DIM_BEHAVIOR_MANUAL))
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(sceneData),
                nameof(ActiLumeWiredSceneData.DimBehavior)));
        }

        // The upper bound of 100 keeps manual levels clear of the reserved codes 0xFE and 0xFF.
        if (sceneData.Any(d => d.DimLevel < 0 || d.DimLevel > 100))
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                nameof(sceneData),
                nameof(ActiLumeWiredSceneData.DimLevel)));
        }

        // Get table of scene values
        string valueName = FeatureSet.ActiLumeWiredScene.Values;

        // List to store actions
        List<Action> actions = new List<Action>();

        // Wipe what is in the table currently
        FeatureData[valueName].Clear();

        // Set how many channels to configure
        int channelCount = _fullFunctionality ? ActiLumeWiredSceneScript.NUMBER_OF_CHANNELS : ActiLumeWiredSceneScript.LIMITED_NUMBER_OF_CHANNELS;

        // Iterate across the channels
        for (int k = 0; k < channelCount; k++)
        {
            // Capture the channel number
            int channel = k + 1;

            // Add the channel load to queue
            actions.Add(() => LoadChannelSettings(channel, sceneNumber, node));

            // Capture scene data
            ActiLumeWiredSceneData thisSceneData = sceneData[k];

            // Add the group set-up to queue
            actions.Add(() => WriteSceneData(thisSceneData, channel, sceneNumber, node));
        }

        // Queue all the actions
        QueueActions(actions, valueName, ReadWriteStatus.ReadAndWrite, node);
    }

    /// <summary>
    /// Store the settings currently held to one of the start-up preset values
    /// </summary>
    /// <param name="sceneNumber">The preset value to store it to</param>
    /// <param name="node">Node to configure</param>
    internal void QueueSceneCommand(int sceneNumber, NetworkNode node)
    {
        // Get table of scene values
        string valueName = FeatureSet.ActiLumeWiredScene.Values;

        // Queue the feature
        QueueAction(() =>
        {
            // Only two parameter bytes are sent; the channel is not selected, so the whole current
            // setting set is stored.
            byte[] entryParameters = new byte[2];
            // Scene numbers above 255 are truncated by this cast; the caller must keep them within
            // a byte.
            entryParameters[0x00] = (byte)sceneNumber;
            // The second entry parameter is 2, the third variant of the shared preset command next
            // to load (0) and store-channel (1).
            entryParameters[0x01] = 2;

            // Uses the same command code as the per-channel load and store; only the parameter
            // bytes select the operation.
            WriteCommandEntry(ActiLumeWiredSceneScript.CONTROLS_COMMAND_ENTRY_MB, ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_CMD, entryParameters, node, true);
        },
        valueName,
        ReadWriteStatus.Write,
        node);
    }

    /// <summary>
    /// Store scene setting in the data table
    /// </summary>
    /// <param name="actiLumeWiredSceneData">Data to store</param>
    private void StoreSceneData(ActiLumeWiredSceneData actiLumeWiredSceneData)
    {
        // Get data table
        DataRowCollection dataRows = FeatureData[FeatureSet.ActiLumeWiredScene.Values].Rows;

        // Convert to an object array
        object[] value = { actiLumeWiredSceneData.DimBehavior, actiLumeWiredSceneData.DimLevel };

        // Add to the data table
        dataRows.Add(value);
    }

    /// <summary>
    /// Read scene data from a group
    /// </summary>
    /// <param name="node">The node in their network to read the data from</param>
    private void ReadSceneData(NetworkNode node)
    {
        // Read the required data
        ReadMemoryBank(ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_MB, ActiLumeWiredSceneScript.PRESET_CONFIGURATION, 1, Notify, node);
    }

    /// <summary>
    /// Configure a scene on a unit
    /// </summary>
    /// <param name="actiLumeWiredSceneData">Scene settings to configure</param>
    /// <param name="group">The group to configure</param>
    /// <param name="sceneNumber">The scene number to configure</param>
    /// <param name="node">The unit on the network to configure</param>
    private void WriteSceneData(ActiLumeWiredSceneData actiLumeWiredSceneData, int group, int sceneNumber, NetworkNode node)
    {
        // Set the appropriate dim value
        byte value;

        // Ignoring DimLevel for auto and ignore means a stored level is lost when either is
        // chosen.
        if (actiLumeWiredSceneData.DimBehavior == ActiLumeWiredSceneScript.VM_DIM_BEHAVIOR_AUTO)
        {
            // Auto and ignore replace the level byte with a reserved code, so DimLevel is not sent
            // for them.
            value = (byte)ActiLumeWiredSceneScript.MB_DIM_BEHAVIOR_AUTO;
        }
        else if (actiLumeWiredSceneData.DimBehavior == ActiLumeWiredSceneScript.VM_DIM_BEHAVIOR_IGNORE)
        {
            // Ignore is sent as 0xFF, the highest byte, kept apart from every valid level.
            value = (byte)ActiLumeWiredSceneScript.MB_DIM_BEHAVIOR_IGNORE;
        }
        else
        {
            // Manual sends the level itself, so a level of 100 goes out as 0x64; levels stay below
            // 0xFE and cannot collide with the auto or ignore codes.
            value = (byte)actiLumeWiredSceneData.DimLevel;
        }

        // Unlock memory bank
        UnlockMemoryBank(ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_MB, node);

        // Write the value to the memory bank
        byte[] data = new byte[1];
        // A single byte is written, matching the one-byte read in ReadSceneData.
        data[0x00] = value;
        // The level is written to the shared register first, then the command entry copies it into
        // the selected channel and scene.
        WriteMemoryBank(ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_MB, ActiLumeWiredSceneScript.PRESET_CONFIGURATION, data, node);

        // Collate entry parameters
        byte[] entryParameters = new byte[3];
        // Group here is the 1-based channel number passed by the write loop.
        entryParameters[0x00] = (byte)group;
        // As with the channel, the scene number is cast to a byte and truncated above 255.
        entryParameters[0x01] = (byte)sceneNumber;
        // The third entry parameter is 1 here and left at 0 when loading, which is what separates
        // storing from loading a channel with the same command.
        entryParameters[0x02] = 1;

        // Write to the device
        WriteCommandEntry(ActiLumeWiredSceneScript.CONTROLS_COMMAND_ENTRY_MB, ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_CMD, entryParameters, node, true);

        // Lock memory bank
        LockMemoryBank(ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_MB, node);
    }

    /// <summary>
    /// Read data from a device
    /// </summary>
    /// <param name="message">Message containing read data</param>
    private void Notify(CommunicationMessage message)
    {
        // Check this is from our register
        if (message.Addr != ActiLumeWiredSceneScript.PRESET_CONFIGURATION)
        {
            // Messages for other registers are ignored so they do not add rows or consume the read
            // buffer.
            return;
        }

        // Get bytes from data
        byte channelStatus = message.Data[0x00];

        // Each accepted message adds exactly one row, so row order follows the queued channel
        // order 1 to 5.
        if (channelStatus == (byte)ActiLumeWiredSceneScript.MB_DIM_BEHAVIOR_AUTO)
        {
            _valuesReadBuffer.DimBehavior = ActiLumeWiredSceneScript.VM_DIM_BEHAVIOR_AUTO;

            // Auto and ignore carry no level on the device, so the level is reported as zero.
            _valuesReadBuffer.DimLevel = 0;
        }
        else if (channelStatus == (byte)ActiLumeWiredSceneScript.MB_DIM_BEHAVIOR_IGNORE)
        {
            _valuesReadBuffer.DimBehavior = ActiLumeWiredSceneScript.VM_DIM_BEHAVIOR_IGNORE;

            // As with auto, the level is reported as zero because the device stores only the
            // behavior code.
            _valuesReadBuffer.DimLevel = 0;
        }
        else
        {
            _valuesReadBuffer.DimBehavior = ActiLumeWiredSceneScript.VM_DIM_BEHAVIOR_MANUAL;

            // Any byte other than the two special codes reads back as a manual level, so an
            // out-of-range device value is stored unchecked.
            _valuesReadBuffer.DimLevel = channelStatus;
        }

        // Read and store data in table
        StoreSceneData(_valuesReadBuffer);

        // Reset values for next read
        _valuesReadBuffer = new ActiLumeWiredSceneData();
    }

    /// <summary>
    /// Load individual channel settings for a scene
    /// </summary>
    /// <param name="channel">The channel number to configure</param>
    /// <param name="sceneNumber">The scene number to configure</param>
    /// <param name="node">The node on the network to configure</param>
    private void LoadChannelSettings(int channel, int sceneNumber, NetworkNode node)
    {
        // Collate entry configuration
        byte[] entryParameters = new byte[3];
        // Channel numbers are 1-based, as produced by the callers' loops.
        entryParameters[0x00] = (byte)channel;
        entryParameters[0x01] = (byte)sceneNumber;

        // Write to the device
        WriteCommandEntry(ActiLumeWiredSceneScript.CONTROLS_COMMAND_ENTRY_MB, ActiLumeWiredSceneScript.PRESET_CHANNEL_SETTINGS_CMD, entryParameters, node, true);
    }
}
