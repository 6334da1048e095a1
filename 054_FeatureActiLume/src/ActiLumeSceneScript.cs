using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;

using FeatureActiLume.Scripts;

using FeatureGenerics;
using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

using Scripts = FeatureActiLume.Scripts;

/// <summary>
/// Script that reads, writes and recalls scenes, one trigger-then-transfer pair per channel. Reads
/// rely on the queued actions running in order, because parsing fills a single shared buffer.
/// </summary>
internal class ActiLumeSceneScript : FeatureScript
{
  #region Statics and constants

  /// <summary>
  /// Channel count written when full functionality is off. It is the number of leading entries of
  /// the supplied list that reach the devices.
  /// </summary>
  private const int NUMBER_OF_CHANNELS = 5;
  private const UInt16 PRESET_CHANNEL_SETTINGS_MB = 0x6410;
  private const byte BASIC_PRESET_CONFIGURATION = 0x04;
  private const byte EXTENDED_PRESET_CONFIGURATION = 0x05;
  private const UInt16 CONTROLS_COMMAND_ENTRY_MB = 0x6402;
  private const byte PRESET_CHANNEL_SETTINGS_CMD = 0x74;

  #endregion

  #region Fields

  /// <summary>
  /// A flag to determine whether full functionality is present.
  /// </summary>
  private readonly bool _fullFunctionality;

  /// <summary>
  /// Temporary buffer to hold information read from devices.
  /// </summary>
  private ActiLumeSceneData _valuesReadBuffer;

  #endregion

  #region Constructor

  /// <summary>
  /// Constructor for the script class.
  /// </summary>
  /// <param name="commManager">The communication manager to be used for the script.</param>
  /// <param name="fullFunctionality">A flag to determine whether full functionality is present.</param>
  internal ActiLumeSceneScript(ICommunicationManager commManager, Boolean fullFunctionality)
      : base(commManager)
  {
    // Fixed at construction, so the number of channels written cannot change for this instance.
    _fullFunctionality = fullFunctionality;

    // Scene parameters
    var values = new DataTable();
    // Column order here must match the argument order in AddParsedValues, since rows are added
    // positionally.
    values.Columns.Add(FeatureSet.ActiLumeScene.GroupDimLevel, typeof(Int32));
    values.Columns.Add(FeatureSet.ActiLumeScene.GroupEnableDaylight, typeof(Boolean));
    values.Columns.Add(FeatureSet.ActiLumeScene.GroupOverrideDaylight, typeof(Boolean));
    FeatureData.Add(FeatureSet.ActiLumeScene.Values, values);
  }

  #endregion

  /// <summary>
  /// Gets a list of memory banks used.
  /// </summary>
  /// <returns>A list of numbers, each representing a memory bank containing feature data.</returns>
  public override List<UInt16> UsedMemoryBanks()
  {
    return new List<UInt16>
    {
      Scripts.FeatureConstants.SceneMB
    };
  }

  /// <summary>
  /// Triggers each channel of the given scene and reads its values from the devices.
  /// </summary>
  /// <param name="sceneNumber">The scene number indexed from 1.</param>
  /// <param name="node">The node that is used for device connection, or null if <see cref="NetworkElementCommunicator.SpecificConnection"/> is false.</param>
  internal void QueueChannelWrites(Int32 sceneNumber, NetworkNode node)
  {
    var actions = new List<Action>();
    string key = FeatureSet.ActiLumeScene.Values;

    // Reads always cover MaxGroups channels, whatever the functionality flag, so the table ends up
    // with one row per channel.
    for (Int32 group = 0;
      group < Scripts.FeatureConstants.MaxGroups;
      group++)
    {
      // Necessary to cache the channel number in local variable to prevent it from changing
      // within the planned for execution action
      var safeChannel = group + 1;
      // Trigger first so the device selects this channel and scene before its bytes are read.
      actions.Add(() => SendTriggerFeatureSet(safeChannel, sceneNumber, node));
      // Reads the dim/daylight byte and then the override byte. The second parse is what completes
      // a row.
      actions.Add(() => ReadGroupBySceneValues(node));
    }

    // Clear existing values for device and scene number
    FeatureData[key].Clear();
    // A fresh buffer stops a half-filled row from an earlier, interrupted read from leaking into
    // the first row.
    _valuesReadBuffer = new ActiLumeSceneData();
    QueueActions(actions, key, ReadWriteStatus.ScenesAll_Read_Begin, node);
  }

  /// <summary>
  /// Writes the given values to the devices.
  /// </summary>
  /// <param name="sceneData">A list of scene data to write for each of the groups.</param>
  /// <param name="sceneNumber">The scene number to write to.</param>
  /// <param name="node">The node that is used for device connection, or null if <see cref="NetworkElementCommunicator.SpecificConnection"/> is false.</param>
  internal void QueueSceneDataWrites(List<ActiLumeSceneData> sceneData, int sceneNumber, NetworkNode node)
  {
    if (sceneData == null)
    {
      throw new ArgumentNullException(nameof(sceneData));
    }

    // Exactly the maximum number of groups must be provided
    if (sceneData.Count != Scripts.FeatureConstants.MaxGroups)
    {
      // The full MaxGroups count is required even when only NUMBER_OF_CHANNELS entries will be
      // written.
      throw new ArgumentException(string.Format(FeatureActiLume.Strings.PROVIDE_EXACTLY_GROUP_DATA,
                                                Scripts.FeatureConstants.MaxGroups));
    }

    // Verify the dimming level data first
    if (sceneData.Any(d => (d.GroupDimLevel < 0) ||
                           (d.GroupDimLevel > Scripts.FeatureConstants.MaxLightDimLevel)))
    {
      // Specify that level is invalid
      throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                nameof(sceneData),
                                                "0 - 0xB4"));
    }

    // The table is cleared before writing, so after a write it holds no rows until the next read.
    string key = FeatureSet.ActiLumeScene.Values;

    // Clear existing values for device and scene number
    FeatureData[key].Clear();

    var actions = new List<Action>();

    // Without full functionality, only the first NUMBER_OF_CHANNELS entries of sceneData are sent
    // and the rest are ignored.
    Int32 groupCount = NUMBER_OF_CHANNELS;
    if (_fullFunctionality)
    {
      groupCount = Scripts.FeatureConstants.MaxGroups;
    }

    // Trigger each channel, then write its values
    for (Int32 group = 0;
      group < groupCount;
      group++)
    {
      // Captured per iteration so each queued lambda writes its own entry, not the last one.
      ActiLumeSceneData thisSceneData = sceneData[group];
      var safeChannel = group + 1;
      actions.Add(() => SendTriggerFeatureSet(safeChannel, sceneNumber, node));
      actions.Add(() => WriteGroupBySceneValues(thisSceneData, safeChannel, sceneNumber, node));
    }

    QueueActions(actions, key, ReadWriteStatus.ScenesAll_Write_Begin, node);
  }

  /// <summary>
  /// Recalls the stored scene on the devices. The scene number is truncated to a byte, and the
  /// trailing 2 selects recall, where writes use 1 and triggers use 0.
  /// </summary>
  internal void QueueSceneCommand(Int32 sceneNumber, NetworkNode node)
  {
    string key = FeatureSet.ActiLumeScene.Values;

    QueueAction(() =>
    {
      WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB,
                        PRESET_CHANNEL_SETTINGS_CMD,
                        new Byte[] { (Byte)sceneNumber, 2 },
                        node,
                        true);
    }, key, ReadWriteStatus.ScenesAll_Recall, node);
  }

  #region Read Feature Data

  /// <summary>
  /// Reads the scene feature data from the device.
  /// </summary>
  /// <param name="node">The node that is used for device connection, or null if <see cref="NetworkElementCommunicator.SpecificConnection"/> is false.</param>
  private void ReadGroupBySceneValues(NetworkNode node)
  {
    // The two reads must stay in this order. ParseValues only adds the row when the override byte
    // arrives.
    ReadMemoryBank(Scripts.FeatureConstants.SceneMB,
                   (byte)Scripts.FeatureConstants.PeertoPeerSysParamsOffset,
                   1,
                   ParseValues,
                   node);

    // Read the overrides as well
    ReadMemoryBank(Scripts.FeatureConstants.SceneMB,
                   (byte)Scripts.FeatureConstants.PeertoPeerControlOffset,
                   1,
                   ParseValues,
                   node);
  }

  /// <summary>
  /// Writes the given feature values and parameters to the devices.
  /// </summary>
  /// <param name="sceneData">Contains the feature values to write.</param>
  /// <param name="group">The group number to write to indexed from 1.</param>
  /// <param name="sceneNumber">The scene number to write to.</param>
  /// <param name="node">The node that is used for device connection, or null if <see cref="NetworkElementCommunicator.SpecificConnection"/> is false.</param>
  private void WriteGroupBySceneValues(ActiLumeSceneData sceneData, int group, int sceneNumber, NetworkNode node)
  {
    Boolean overrideEnabled = sceneData.GroupOverrideDaylight;

    // The dim level is shifted past the daylight flag bit
    Byte dimLevel = (Byte)(sceneData.GroupDimLevel << 1);
    // Bit 0 of the settings byte holds the daylight enable flag.
    Byte maskByteProtection = (Byte)(sceneData.GroupEnableDaylight
        ? 1
        : 0);
    Byte maskByteOverride = (Byte)(overrideEnabled
        ? 1
        : 0);

    // The bank is unlocked only around the writes and locked again at the end. If a step throws,
    // the relock is not reached.
    UnlockMemoryBank(Scripts.FeatureConstants.SceneMB, node);
    // Example: dim level 100 with daylight enabled gives (100 << 1) | 1 = 201. Because a byte is
    // cast after the shift, levels above 127 lose their top bit.
    WriteMemoryBank(Scripts.FeatureConstants.SceneMB,
                    (byte)Scripts.FeatureConstants.PeertoPeerSysParamsOffset,
                    new Byte[] { (Byte)((Int32)dimLevel | maskByteProtection) },
                    node);
    WriteMemoryBank(Scripts.FeatureConstants.SceneMB,
                    (byte)Scripts.FeatureConstants.PeertoPeerControlOffset,
                    new Byte[] { maskByteOverride },
                    node);

    // Just write the settings command
    Byte[] writeCommand =
    {
        (byte)group,
        (byte)sceneNumber,
        1
    };
    // Final byte 1 marks this as a store of the settings just written for this channel and scene.
    WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB,
        PRESET_CHANNEL_SETTINGS_CMD,
        writeCommand,
        node,
        true);
    LockMemoryBank(Scripts.FeatureConstants.SceneMB, node);
  }

  /// <summary>
  /// Parses feature values when a read is done.
  /// </summary>
  /// <param name="message">The communication message for the read completion.</param>
  private void ParseValues(CommunicationMessage message)
  {
    // The read address decides which half of the row this message fills.
    if (message.Addr == (Byte)Scripts.FeatureConstants.PeertoPeerSysParamsOffset)
    {
      Byte setting = message.Data[0];

      _valuesReadBuffer.GroupEnableDaylight = (setting & 1) == 1;
      // Reverses the write packing: the mask keeps the dim bits and the shift drops the daylight
      // bit. Example: 201 gives a level of 100 if the mask keeps bits 1 to 7.
      _valuesReadBuffer.GroupDimLevel = (setting & (byte)Scripts.FeatureConstants.MaskByteDimLevel)
          >> 1;
    }
    else if (message.Addr == (Byte)Scripts.FeatureConstants.PeertoPeerControlOffset)
    {
      Byte setting = message.Data[0];

      // Bit 0 of the control byte is the daylight override flag.
      _valuesReadBuffer.GroupOverrideDaylight = (setting & 1) == 1;

      // The row is complete only here, so a settings byte without a following override byte never
      // produces a row.
      AddParsedValues(_valuesReadBuffer);
      _valuesReadBuffer = new ActiLumeSceneData();
    }
  }

  #endregion

  #region Helpers

  /// <summary>
  /// Adds the given parsed group data to the feature's datatable for use by the application.
  /// </summary>
  /// <param name="actiLumeSceneData">The parsed data to add.</param>
  private void AddParsedValues(ActiLumeSceneData actiLumeSceneData)
  {
    string key = FeatureSet.ActiLumeScene.Values;
    // Add parsed data to the datatable
    FeatureData[key].Rows.Add(actiLumeSceneData.GroupDimLevel, actiLumeSceneData.GroupEnableDaylight, actiLumeSceneData.GroupOverrideDaylight);
  }

  /// <summary>
  /// Writes the send set feature triggering command to the device.
  /// </summary>
  /// <param name="channel">The channel the triggering command needs to use.</param>
  /// <param name="sceneNumber">The scene number to use.</param>
  /// <param name="node">The node that is used for device connection, or null if <see cref="NetworkElementCommunicator.SpecificConnection"/> is false.</param>
  private void SendTriggerFeatureSet(Int32 channel, Int32 sceneNumber, NetworkNode node)
  {
    // Final byte 0 marks a trigger only. Channel and scene are each truncated to a byte.
    var triggeringCommand = new[]
    {
        (byte)channel,
        (byte)sceneNumber,
        (byte)0
    };
    WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB,
                       PRESET_CHANNEL_SETTINGS_CMD,
                       triggeringCommand,
                       node,
                       true);
  }
  #endregion
}
