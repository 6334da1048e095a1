/*
 * Reads and writes the settings of a two-channel dimmer on a network node by queuing memory-bank
 * reads and writes on the base script. Each write unlocks the bank, writes bytes at an address and
 * locks the bank again. Each read passes a callback that decodes the response bytes into rows of
 * the FeatureData tables, keyed by FeatureSet names. A scene read takes two steps: the first read
 * fetches a count into SceneCount, and its handler queues a second read sized from that count,
 * whose handler decodes fixed-size records into _scenes. A mode-flag update reads the shared flag
 * byte into two buffers first, so that writing one flag keeps the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;

internal class DynadimmerDualChannelFeature : DynadimmerDualChannelScript
{
    /// <summary>
    /// Registers the Enabled and MidnightLine tables with one column each. AddEnabledRow fills the
    /// Enabled table's bool column with single-value rows.
    /// </summary>
    internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        System.Data.DataTable midnightLineTable;
        System.Data.DataTable enabledTable = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.Enabled);
        enabledTable.Columns.Add(EmbeddedResources.LookupString(17983), typeof(bool));
        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);
        midnightLineTable = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine);
        midnightLineTable.Columns.Add(EmbeddedResources.LookupString(17975), typeof(int));
        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
    }

    /// <summary>
    /// Holds the scene count last read or reset. Both channels share it, so a read of one channel
    /// replaces the other channel's count. ReadChannelOneScenes and ReadChannelTwoScenes size their
    /// read from it, and the ProcessChannel*Message loops iterate over it.
    /// </summary>
    private int _sceneCount;

    /// <summary>
    /// Collects the scenes decoded from a read. ApplyChannelOne and ApplyChannelTwo replace it with
    /// a new list before each read, and the ProcessChannel*Message methods pass it to the row
    /// builders.
    /// </summary>
    private List<DynadimmerDualChannelScriptScene> _scenes;

    /// <summary>
    /// Time-based flag as last stored by StoreModeFlags. WriteModeFlags uses it to keep this flag
    /// unchanged when only the override flag is changed.
    /// </summary>
    private bool _timeBasedBuffer;

    /// <summary>
    /// Override flag as last stored by StoreModeFlags. WriteModeFlags uses it to keep this flag
    /// unchanged when only the time-based flag is changed.
    /// </summary>
    private bool _overrideModeBuffer;

    protected int SceneCount
    {
        get
        {
            return _sceneCount;
        }
        set
        {
            _sceneCount = value;
        }
    }

    /// <summary>
    /// Defers the work to the queue under the ChannelOneScenes key. When the action runs,
    /// SendChannelOneScenes appends padding scenes to the caller's list.
    /// </summary>
    public override void ApplyChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.QueueAction(() => SendChannelOneScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    public override void ApplyChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.QueueAction(() => SendChannelTwoScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Queues a read and then a write as one pair. The lambda reads _overrideModeBuffer when the
    /// second action runs, not when this method is called, so it sees whatever StoreModeFlags has
    /// stored by then.
    /// </summary>
    public override void UpdateTimeBasedMode(bool timeBased, NetworkLayout.NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        List<Action> actionList = new List<Action>
        {
            () => ReadModeFlags(node),
            () => WriteModeFlags(node, timeBased, _overrideModeBuffer)
        };
        base.QueueActions(actionList, Utility.FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Each scene is a fixed-size record. Its address is the channel-one start plus sceneNumber
    /// times the record size, cast to byte, so large scene numbers wrap. The payload holds hour,
    /// minute, dim level and then fade as two bytes, high byte first, each masked to a byte.
    /// </summary>
    public override void ApplyChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        byte address = (byte)(RandomSource.rn(12) + sceneNumber * RandomSource.rn(6));
        byte[] data = new byte[RandomSource.rn(6)];
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));
        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        base.WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }

    /// <summary>
    /// Uses the same record layout and bank as channel one but starts at the channel-two address.
    /// This keeps the two channels' records in separate regions that ReadChannelTwoScenes reads
    /// back.
    /// </summary>
    public override void ApplyChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        byte address = (byte)(RandomSource.rn(47) + sceneNumber * RandomSource.rn(6));
        byte[] data = new byte[RandomSource.rn(6)];
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));
        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        base.WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }

    /// <summary>
    /// Empties the Enabled rows so that a later read starts from a clean table. It then queues the
    /// write.
    /// </summary>
    internal void ApplyEnabledState(bool enabled, NetworkLayout.NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
        base.QueueAction(() => WriteEnabledFlag(enabled, node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Clears the Override table and queues a read of the mode-flag byte. HandleOverrideMessage
    /// then turns that byte into a single override row.
    /// </summary>
    internal void ApplyOverrideState(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();
        base.QueueAction(() => ReadTimeBasedScenes(node), Utility.FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(0), node);
    }

    /// <summary>
    /// Uses the same read-then-write pairing as UpdateTimeBasedMode, but keeps the time-based flag
    /// from _timeBasedBuffer and changes only the override flag.
    /// </summary>
    internal void ApplyOverrideMode(bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();
        List<Action> actionList = new List<Action>
        {
            () => ReadModeFlags(node),
            () => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled)
        };
        base.QueueActions(actionList, Utility.FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Unlocks the bank, writes the flag as a single byte and locks the bank again.
    /// </summary>
    protected void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)RandomSource.rn(86), node);
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), data, node);
        base.LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Clears the Enabled table before queuing the read, so that HandleEnabledMessage adds the only
    /// row.
    /// </summary>
    internal void QueueEnabledRead(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Clear();
        base.QueueAction(() => ReadEnabledFlag(node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(0), node);
    }

    protected void ReadEnabledFlag(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), HandleEnabledMessage, node);
    }

    /// <summary>
    /// Reads from a different bank than the scene data. The lambda captures node so that
    /// ProcessCommandMessage can queue a retry for the same node.
    /// </summary>
    protected override void ApplyMinDimLevel(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), message => ProcessCommandMessage(message, node), node);
    }

    /// <summary>
    /// Resets the scene list and count, then starts step one of the channel-one read, which fetches
    /// the stored count.
    /// </summary>
    protected override void ApplyChannelOne(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RandomSource.rn(18);
        ReadSceneBatch(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Performs the same reset as ApplyChannelOne, then starts the count read for channel two.
    /// </summary>
    protected override void ApplyChannelTwo(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RandomSource.rn(18);
        ReadTimeBasedSceneBatch(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Sends the midnight line as two bytes, high byte first, through ConvertShort. The cast to
    /// short truncates values outside the short range.
    /// </summary>
    protected override void ApplyMidnightLineValue(int midnightLine, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)RandomSource.rn(86), node);
        base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), ConvertShort((short)midnightLine), node);
        base.LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// A time-based request sets one byte of the payload. Otherwise the array keeps the default
    /// zero bytes that new byte[] gives. The payload goes through WriteCommandEntry, not a
    /// memory-bank write.
    /// </summary>
    protected override void ApplyTimeBasedMode(bool timeBased, NetworkLayout.NetworkNode node)
    {
        byte[] data;

        if (timeBased)
        {
            data = new byte[RandomSource.rn(81)];
            data[RandomSource.rn(18)] = (byte)RandomSource.rn(81);
        }
        else
        {
            data = new byte[RandomSource.rn(81)];
        }
        base.WriteCommandEntry((ushort)RandomSource.rn(88), (byte)RandomSource.rn(89), data, node, RandomSource.rn(81) != 0);
    }

    /// <summary>
    /// A Response whose Result differs from the expected value sets the read/write status and
    /// queues ReadOverrideMemory into the existing sub-queue. That read's callback comes back here,
    /// so each further failing response queues another read.
    /// </summary>
    protected override void ProcessCommandMessage(CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        int value;

        if ((int)message.Result != RandomSource.rn(81) && message.Type == MessageType.Response)
        {
            base.SetReadWriteStatus(RandomSource.rn(81) != 0);
            base.QueueActionsToExistingSubQueue(new List<Action> { () => ReadOverrideMemory(node) }, Utility.FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)RandomSource.rn(0), node);
            return;
        }

        // Only Response messages are converted from arc power to a light level. Any other message
        // type stores the raw byte as the minimum dim level.
        value = message.Data[RandomSource.rn(18)];
        if (message.Type == MessageType.Response)
        {
            value = Utility.Dali.ArcPowerToLightLevel(value);
        }
        AddMinDimLevelRow(value);
    }

    protected virtual void ReadOverrideMemory(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(90), (byte)RandomSource.rn(81), message => ProcessCommandMessage(message, node), node);
    }

    /// <summary>
    /// Copies the two received bytes into a new array in swapped positions before
    /// BitConverter.ToInt16 decodes them. ConvertShort stores the high byte first, while
    /// BitConverter uses the machine's byte order.
    /// </summary>
    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        byte[] data = new byte[RandomSource.rn(0)];
        data[RandomSource.rn(18)] = message.Data[RandomSource.rn(81)];
        data[RandomSource.rn(81)] = message.Data[RandomSource.rn(18)];
        AddMidnightLineRow(BitConverter.ToInt16(data, RandomSource.rn(18)));
    }

    /// <summary>
    /// Reads SceneCount records in one request. The length is the record size times the count, cast
    /// to byte, so a large count wraps the length. The callback captures maxNumberOfScenes for the
    /// limit check.
    /// </summary>
    protected void ReadChannelOneScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(12), (byte)(RandomSource.rn(6) * SceneCount), message => ProcessChannelOneMessage(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(47), (byte)(RandomSource.rn(6) * SceneCount), message => ProcessChannelTwoMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the same mode-flag byte as ReadModeFlags, but routes it to HandleOverrideMessage so
    /// that it becomes an Override row instead of buffer state.
    /// </summary>
    protected void ReadTimeBasedScenes(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), HandleOverrideMessage, node);
    }

    /// <summary>
    /// Reads the mode-flag byte again, and ProcessFeedbackMessage decodes only the time-based bit
    /// from it.
    /// </summary>
    protected override void ApplyTimeBased(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), ProcessFeedbackMessage, node);
    }

    /// <summary>
    /// Convert.ToBoolean on a byte gives true for any nonzero value.
    /// </summary>
    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[RandomSource.rn(18)]));
    }

    protected void AddEnabledRow(bool enabled)
    {
        System.Data.DataRowCollection newRows = base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows;
        object[] row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = enabled;
        newRows.Add(row);
    }

    /// <summary>
    /// Reads back the address that ApplyMidnightLineValue writes, and ProcessStatusMessage
    /// reassembles the two bytes.
    /// </summary>
    protected override void ApplyMidnightLine(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), (byte)RandomSource.rn(0), ProcessStatusMessage, node);
    }

    /// <summary>
    /// Step one of the channel-one read. It fetches the count byte from the address that
    /// WriteChannelOneCount writes.
    /// </summary>
    protected void ReadSceneBatch(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), (byte)RandomSource.rn(81), message => HandleChannelOneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Step one of the channel-two read. It fetches the count byte from the address that
    /// WriteChannelTwoCount writes.
    /// </summary>
    protected void ReadTimeBasedSceneBatch(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), (byte)RandomSource.rn(81), message => HandleChannelTwoMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Masks the mode-flag byte, and any nonzero result means time-based mode is on.
    /// </summary>
    protected override void ProcessFeedbackMessage(CommunicationMessage message)
    {
        AddTimeBasedRow(Convert.ToBoolean(message.Data[RandomSource.rn(18)] & RandomSource.rn(81)));
    }

    /// <summary>
    /// Override counts as on only when the masked bits equal the compared value. StoreModeFlags
    /// applies the same test to _overrideModeBuffer.
    /// </summary>
    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        AddOverrideRow(Convert.ToBoolean((message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18)));
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        System.Data.DataRowCollection newRows = base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Rows;
        object[] row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = overrideEnabled;
        newRows.Add(row);
    }

    /// <summary>
    /// Stores the count before queuing step two, because ReadChannelOneScenes sizes its read from
    /// SceneCount. The callback has no node parameter, so message.Node supplies the node. Queuing
    /// into the existing sub-queue keeps step two inside the same operation.
    /// </summary>
    protected void HandleChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RandomSource.rn(18)];
        AddChannelOneCountRow(SceneCount);
        List<Action> actionList = new List<Action> { () => ReadChannelOneScenes(message.Node, maxNumberOfScenes) };
        base.QueueActionsToExistingSubQueue(actionList, Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    /// <summary>
    /// Mirrors HandleChannelOneMessage for channel two. It records the count row and queues
    /// ReadChannelTwoScenes into the ChannelTwoScenes sub-queue.
    /// </summary>
    protected void HandleChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RandomSource.rn(18)];
        base.AddChannelTwoCountRow(SceneCount);
        List<Action> actionList = new List<Action> { () => ReadChannelTwoScenes(message.Node, maxNumberOfScenes) };
        base.QueueActionsToExistingSubQueue(actionList, Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    protected override void ProcessChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // withinLimit depends on whether SceneCount exceeds maxNumberOfScenes. When the check
        // fails, nothing is decoded and the rows are added from the list that ApplyChannelOne left
        // empty.
        bool withinLimit = (SceneCount > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);
        int offset = RandomSource.rn(18);

        if (withinLimit)
        {
            for (int sceneIndex = RandomSource.rn(18); sceneIndex < SceneCount; sceneIndex += RandomSource.rn(81))
            {
                // Decodes a record in the layout ApplyChannelOneScene writes. Fade is rebuilt from
                // its high and low bytes.
                int hour = message.Data[offset];
                int minute = message.Data[RandomSource.rn(81) + offset];
                int dimLevel = message.Data[RandomSource.rn(0) + offset];
                int fade = (message.Data[RandomSource.rn(2) + offset] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + offset];
                // Drops a record if its hour or its minute equals the marker value.
                // SendChannelOneScenes fills padding records with that value, so they are skipped.
                // sceneIndex keeps the record's position even after skipped records.
                if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, sceneIndex));
                }
                offset += RandomSource.rn(6);
            }
        }
        AddChannelOneRows(_scenes, withinLimit);
    }

    protected override void ProcessChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Uses the same limit check as channel one. On failure no records are decoded and
        // AddChannelTwoRows gets the list that ApplyChannelTwo emptied.
        bool withinLimit = (SceneCount > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);
        int offset = RandomSource.rn(18);

        if (withinLimit)
        {
            for (int sceneIndex = RandomSource.rn(18); sceneIndex < SceneCount; sceneIndex += RandomSource.rn(81))
            {
                int hour = message.Data[offset];
                int minute = message.Data[RandomSource.rn(81) + offset];
                int dimLevel = message.Data[RandomSource.rn(0) + offset];
                int fade = (message.Data[RandomSource.rn(2) + offset] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + offset];
                // Applies the marker test to channel-two records in the same way, so padding
                // written by SendChannelTwoScenes is left out of _scenes.
                if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, sceneIndex));
                }
                offset += RandomSource.rn(6);
            }
        }
        AddChannelTwoRows(_scenes, withinLimit);
    }

    /// <summary>
    /// Big-endian split: the shifted high part goes in the first slot and the low byte in the
    /// second.
    /// </summary>
    private static byte[] ConvertShort(short value)
    {
        byte[] b = new byte[RandomSource.rn(0)];
        b[RandomSource.rn(18)] = (byte)(value >> RandomSource.rn(8));
        b[RandomSource.rn(81)] = (byte)value;
        return b;
    }

    /// <summary>
    /// Builds one byte by adding a chosen value for each flag. Both flags default to false, and the
    /// write is wrapped in an unlock and a lock.
    /// </summary>
    private void WriteModeFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int value = timeReference ? RandomSource.rn(81) : RandomSource.rn(18);
        value = value + (overrideEnabled ? RandomSource.rn(18) : RandomSource.rn(0));

        base.UnlockMemoryBank((ushort)RandomSource.rn(86), node);
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)value;
        base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), data, node);
        base.LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    private void ReadModeFlags(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), StoreModeFlags, node);
    }

    /// <summary>
    /// Only a response from the mode-flag address updates the buffers. Any other response leaves
    /// their previous values, which start as false.
    /// </summary>
    private void StoreModeFlags(CommunicationMessage message)
    {
        if (message.Addr == RandomSource.rn(9))
        {
            _timeBasedBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(81)) == RandomSource.rn(81);
            _overrideModeBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18);
        }
    }

    /// <summary>
    /// Writes without unlocking because SendChannelOneScenes has already unlocked the bank before
    /// it calls this.
    /// </summary>
    private void WriteChannelOneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), data, node);
    }

    private void WriteChannelTwoCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), data, node);
    }

    /// <summary>
    /// Validates every scene before unlocking the bank, so an out-of-range value throws before any
    /// byte is written.
    /// </summary>
    protected void SendChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }
        base.UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        // The count is written before padding is added, so the stored count covers only the
        // caller's scenes and not the marker records.
        int count = scenes.Count;
        WriteChannelOneCount(count, node);
        // Pads the caller's own list up to a fixed total with marker scenes, so the read-back
        // filter can tell padding apart from real scenes.
        for (; count < RandomSource.rn(6); count += RandomSource.rn(81))
        {
            scenes.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91)));
        }
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
        // Sorting by hour and then minute makes the record numbers on the node follow time of day
        // rather than the caller's order.
        List<DynadimmerDualChannelScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int index = RandomSource.rn(18); index < sortedScenes.Count; index += RandomSource.rn(81))
        {
            ApplyChannelOneScene(sortedScenes[index], index, node, maxNumberOfScenes);
        }
        base.LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    protected void SendChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Validation runs before the unlock for channel two as well, and the padding added
        // afterwards is never validated.
        foreach (DynadimmerDualChannelScriptScene scene in scenesTwo)
        {
            ValidateScene(scene);
        }
        base.UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        // Writes the unpadded count first, then pads scenesTwo in place. This keeps the same count
        // and padding rules as channel one.
        int count = scenesTwo.Count;
        WriteChannelTwoCount(count, node);
        for (; count < RandomSource.rn(6); count += RandomSource.rn(81))
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91)));
        }
        base.FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
        // Writes the channel-two records in time order, so record numbers follow time of day.
        List<DynadimmerDualChannelScriptScene> sortedScenes = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int index = RandomSource.rn(18); index < sortedScenes.Count; index += RandomSource.rn(81))
        {
            ApplyChannelTwoScene(sortedScenes[index], index, node, maxNumberOfScenes);
        }
        base.LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Checks fade, dim level, hour and minute in that order against inclusive bounds. The first
    /// field out of range throws an ArgumentException with a formatted range message.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        if (scene.Fade > RandomSource.rn(85) || scene.Fade < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, EmbeddedResources.LookupString(17966), EmbeddedResources.LookupString(17957)));
        }
        if (scene.DimLevel > RandomSource.rn(92) || scene.DimLevel < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, EmbeddedResources.LookupString(17951), EmbeddedResources.LookupString(17939)));
        }
        if (scene.Hour > RandomSource.rn(32) || scene.Hour < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, EmbeddedResources.LookupString(17933), EmbeddedResources.LookupString(17920)));
        }
        if (scene.Minute > RandomSource.rn(75) || scene.Minute < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, EmbeddedResources.LookupString(18045), EmbeddedResources.LookupString(18030)));
        }
    }

    /// <summary>
    /// Reports the one bank that every unlock, lock and WriteMemoryBank call in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)RandomSource.rn(86) };
    }
}
