using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the dynadim scenes and modes in the device's memory bank.
/// </summary>
internal class DynadimSceneFeature : DynadimOverrideHandler
{
    /// <summary>
    /// The number of scenes, and the time-based and override flags of the mode byte as last read.
    /// </summary>
    private int _shift;
    private bool _timeBasedBuffer;
    private bool _overrideModeBuffer;

    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimSceneFeature"/> class.
    /// </summary>
    /// <param name="commManager">
    /// The comm manager.
    /// </param>
    internal DynadimSceneFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gets or sets the number of scenes.
    /// </summary>
    protected int SceneCount
    {
        get
        {
            return _shift;
        }
        set
        {
            _shift = value;
        }
    }

    /// <summary>
    /// Queues writing the specified scenes to the device's scene bank.
    /// </summary>
    /// <param name="scenes">
    /// The scenes.
    /// </param>
    /// <param name="node">
    /// The network node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    public override void ApplySceneLevels(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        base.QueueAction(delegate
        {
            SyncScenes(scenes, node, maxNumberOfScenes);
        }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Writting, node);
    }

    /// <summary>
    /// Queues setting the time based mode.
    /// </summary>
    /// <param name="timeBased">
    /// true = Time Based Mode.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    public override void SetTimeBased(bool timeBased, NetworkNode node)
    {
        // Old rows are cleared so only the result of this write is reported.
        base.FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
        List<Action> actions = new List<Action>();
        // Time-based and override share one mode byte. The current byte is read first so the
        // buffers hold the stored override flag, which is then written back unchanged.
        actions.Add(delegate
        {
            SetModeInternal(node);
        });
        actions.Add(delegate
        {
            // Runs after the read above, so _overrideModeBuffer reflects the device and not an
            // older value.
            SetModeInternal(node, timeBased, _overrideModeBuffer);
        });
        base.QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Writting, node);
    }

    /// <summary>
    /// Writes an individual scene to the given scene number.
    /// </summary>
    /// <param name="scene">
    /// The scene.
    /// </param>
    /// <param name="sceneNumber">
    /// The scene number.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    public override void ApplySceneLevel(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // The address is the scene area's start plus the scene number times the entry size, so
        // entries sit back to back. The result is cast to byte, so a large scene number wraps
        // around.
        byte sceneAddress = (byte)(ConfigValues.vc(18) + sceneNumber * ConfigValues.vc(4));
        byte[] data = new byte[ConfigValues.vc(4)];
        data[ConfigValues.vc(1)] = (byte)(scene.Hour & ConfigValues.vc(90));
        data[ConfigValues.vc(0)] = (byte)(scene.Minute & ConfigValues.vc(90));
        data[ConfigValues.vc(2)] = (byte)(scene.DimLevel & ConfigValues.vc(90));
        // Fade is split into a high part (shifted down) and a low part, each masked to fit one
        // byte. HandleSceneMessage rebuilds it with the same shift.
        data[ConfigValues.vc(6)] = (byte)(scene.Fade >> ConfigValues.vc(14) & ConfigValues.vc(90));
        data[ConfigValues.vc(3)] = (byte)(scene.Fade & ConfigValues.vc(90));
        base.WriteMemoryBank((ushort)ConfigValues.vc(99), sceneAddress, data, node);
    }

    /// <summary>
    /// Queues setting the override mode.
    /// </summary>
    /// <param name="overrideEnabled">
    /// true = Override enabled.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    internal override void SetOverrideState(bool overrideEnabled, NetworkNode node)
    {
        // Old rows are cleared so only the result of this write is reported.
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
        List<Action> actions = new List<Action>();
        // The mode byte is read first so _timeBasedBuffer holds the stored time-based flag, which
        // is written back unchanged.
        actions.Add(delegate
        {
            SetModeInternal(node);
        });
        actions.Add(delegate
        {
            SetModeInternal(node, _timeBasedBuffer, overrideEnabled);
        });
        base.QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Writting, node);
    }

    /// <summary>
    /// Writes the enabled flag to the memory bank.
    /// </summary>
    /// <param name="enabled">
    /// The enabled.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The write is bracketed by unlock and lock. Reordering them would leave the write outside
        // the unlocked window or leave the bank unlocked.
        base.UnlockMemoryBank((ushort)ConfigValues.vc(99), node);
        byte[] data = new byte[ConfigValues.vc(0)];
        data[ConfigValues.vc(1)] = Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(3), data, node);
        base.LockMemoryBank((ushort)ConfigValues.vc(99), node);
    }

    /// <summary>
    /// Reads the enabled flag.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadEnabledStatus(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(3), (byte)ConfigValues.vc(0), HandleEnabledStatus, node);
    }

    /// <summary>
    /// Reads the minimum dim level.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ApplyMinDimLevel(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(110), (byte)ConfigValues.vc(3), (byte)ConfigValues.vc(0), delegate(CommunicationMessage message)
        {
            HandleNodeMessage(message, node);
        }, node);
    }

    /// <summary>
    /// Starts reading all scenes, beginning with the number of scenes stored in the device.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    protected override void ApplyScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The list and count are reset before the count is read, so scenes from an earlier read
        // never mix with the new ones.
        _scenes = new List<DynadimScriptScene>();
        SceneCount = ConfigValues.vc(1);
        // Reading the entries is chained from the count reply in ParseSceneRecords, because the
        // read length depends on that count.
        ReadSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Writes the midnight line to the device.
    /// </summary>
    /// <param name="midnightLine">
    /// The midnight Line.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // Same unlock, write, lock bracket as the enabled flag.
        base.UnlockMemoryBank((ushort)ConfigValues.vc(99), node);
        base.WriteMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(4), SetDeviceTime((short)midnightLine), node);
        base.LockMemoryBank((ushort)ConfigValues.vc(99), node);
    }

    /// <summary>
    /// Reads the scene entries stored in the device.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length is the entry size times SceneCount, cast to byte. It therefore depends
        // on ParseSceneRecords having stored the count first.
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(18), (byte)(ConfigValues.vc(4) * SceneCount), delegate(CommunicationMessage message)
        {
            HandleSceneMessage(message, maxNumberOfScenes);
        }, node);
    }

    /// <summary>
    /// Reads the override mode.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ReadOverrideCommand(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(15), (byte)ConfigValues.vc(0), OnOverrideReadCompleted, node);
    }

    /// <summary>
    /// Reads the time based mode.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ApplyTimeBased(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(15), (byte)ConfigValues.vc(0), HandleReplyMessage, node);
    }

    /// <summary>
    /// Handles the received enabled flag.
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    protected override void HandleEnabledStatus(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[ConfigValues.vc(1)]));
    }

    /// <summary>
    /// Reads the midnight line from the device.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    protected override void ApplyMidnightLine(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(4), (byte)ConfigValues.vc(2), HandleStatusMessage, node);
    }

    /// <summary>
    /// Requests the number of scenes stored in the device.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    protected override void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(14), (byte)ConfigValues.vc(0), delegate(CommunicationMessage message)
        {
            ParseSceneRecords(message, maxNumberOfScenes);
        }, node);
    }

    /// <summary>
    /// Gets the time mode value from the message sent by the device and
    /// handles it.
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    protected override void HandleReplyMessage(CommunicationMessage message)
    {
        // Only the masked bit of the mode byte decides the time-based flag. Other bits are
        // ignored.
        AddTimeBasedRow(Convert.ToBoolean(message.Data[ConfigValues.vc(1)] & ConfigValues.vc(0)));
    }

    /// <summary>
    /// Gets the override value from the message sent by the device and
    /// handles it.
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    protected override void OnOverrideReadCompleted(CommunicationMessage message)
    {
        // The override flag comes from a different mask on the same mode byte that SetModeInternal
        // writes.
        StoreOverrideValue(Convert.ToBoolean((message.Data[ConfigValues.vc(1)] & ConfigValues.vc(2)) == ConfigValues.vc(1)));
    }

    /// <summary>
    /// Stores the received number of scenes and queues reading the scene entries.
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// Max Number Of Scenes.
    /// </param>
    protected void ParseSceneRecords(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count must be stored before ReadSceneEntries runs, since that read sizes itself from
        // SceneCount.
        SceneCount = message.Data[ConfigValues.vc(1)];
        AddNumberOfScenesRow(SceneCount);
        List<Action> actions = new List<Action>();
        actions.Add(delegate
        {
            ReadSceneEntries(message.Node, maxNumberOfScenes);
        });
        // Added to the existing scenes sub-queue so the entry read follows the count read within
        // the same reading operation.
        base.QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Reading, message.Node);
    }

    /// <summary>
    /// Converts the received scene entries into scenes and stores them in the _scenes list.
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// Max Number Of Scenes.
    /// </param>
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The loop below runs only when this comparison holds. AddSceneRows receives the same flag
        // either way.
        bool sceneCountValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConfigValues.vc(1);
        int offset = ConfigValues.vc(1);
        if (sceneCountValid)
        {
            for (int sceneNumber = ConfigValues.vc(1); sceneNumber < SceneCount; sceneNumber += ConfigValues.vc(0))
            {
                // Each entry is laid out in the same byte order ApplySceneLevel uses, and offset
                // advances by the same entry size.
                int hour = message.Data[offset];
                int minute = message.Data[ConfigValues.vc(0) + offset];
                int dimLevel = message.Data[ConfigValues.vc(2) + offset];
                int fadeTime = (message.Data[ConfigValues.vc(6) + offset] << ConfigValues.vc(14)) + message.Data[ConfigValues.vc(3) + offset];
                // Entries whose hour or minute equals the filler value used when padding in
                // SyncScenes and PadScenes are skipped. Padding slots therefore never show up as
                // scenes.
                if (hour != ConfigValues.vc(105) && minute != ConfigValues.vc(105))
                {
                    // The scene keeps its slot number. After skipped entries, the numbers in
                    // _scenes can have gaps.
                    _scenes.Add(new DynadimScriptScene(fadeTime, dimLevel, hour, minute, sceneNumber));
                }

                offset += ConfigValues.vc(4);
            }
        }

        AddSceneRows(_scenes, sceneCountValid);
    }

    /// <summary>
    /// Converts the value to byte array.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>
    /// The bytes.
    /// </returns>
    private static byte[] SetDeviceTime(short value)
    {
        byte[] bytes = new byte[ConfigValues.vc(2)];
        // High byte first, then low byte. The caller casts the midnight line to short, so values
        // outside the short range are truncated before the split.
        bytes[ConfigValues.vc(1)] = (byte)(value >> ConfigValues.vc(14));
        bytes[ConfigValues.vc(0)] = (byte)value;
        return bytes;
    }

    /// <summary>
    /// Stores the time and override modes in the memory bank.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="timeReference">
    /// Time based mode.
    /// </param>
    /// <param name="overrideEnabled">
    /// Override.
    /// </param>
    private void SetModeInternal(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Both flags are packed into one value and written in a single byte. That is why callers
        // must supply the stored value of whichever flag they are not changing.
        int mode = (timeReference ? ConfigValues.vc(0) : ConfigValues.vc(1)) + (overrideEnabled ? ConfigValues.vc(1) : ConfigValues.vc(2));
        base.UnlockMemoryBank((ushort)ConfigValues.vc(99), node);
        byte[] data = new byte[ConfigValues.vc(0)];
        data[ConfigValues.vc(1)] = (byte)mode;
        base.WriteMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(15), data, node);
        base.LockMemoryBank((ushort)ConfigValues.vc(99), node);
    }

    /// <summary>
    /// Reads the time and override modes stored in the memory bank into the buffers.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    private void SetModeInternal(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(15), (byte)ConfigValues.vc(0), SetModeBuffers, node);
    }

    /// <summary>
    /// Sets the buffered boolean values (time based and overridden).
    /// </summary>
    /// <param name="message">
    /// The received message.
    /// </param>
    private void SetModeBuffers(CommunicationMessage message)
    {
        // Only replies for the mode address update the buffers. Other replies routed here leave
        // them untouched.
        if (message.Addr == ConfigValues.vc(15))
        {
            _timeBasedBuffer = (message.Data[ConfigValues.vc(1)] & ConfigValues.vc(0)) == ConfigValues.vc(0);
            _overrideModeBuffer = (message.Data[ConfigValues.vc(1)] & ConfigValues.vc(2)) == ConfigValues.vc(1);
        }
    }

    /// <summary>
    /// Writes the number of scenes to the device.
    /// </summary>
    /// <param name="scenesCount">
    /// The scenes Count.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    private void WriteNumberOfScenesFoundForMidnight(int scenesCount, NetworkNode node)
    {
        // A single byte holds the count, so counts are stored modulo 256.
        byte[] data = new byte[ConfigValues.vc(0)];
        data[ConfigValues.vc(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(14), data, node);
    }

    /// <summary>
    /// Validates the scenes, writes their number, pads them with default scenes
    /// and writes them sorted by time to the device.
    /// </summary>
    /// <param name="scenes">
    /// The scenes.
    /// </param>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <param name="maxNumberOfScenes">
    /// The max Number Of Scenes.
    /// </param>
    protected virtual void SyncScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            // Every scene is validated before the bank is unlocked or anything is written.
            ValidateScene(scene);
        }

        base.UnlockMemoryBank((ushort)ConfigValues.vc(99), node);
        int sceneCount = scenes.Count;
        // The real count is written before padding. A later read then reports only the caller's
        // scenes, while the padded slots are still written.
        WriteNumberOfScenesFoundForMidnight(sceneCount, node);
        // The slots are filled up to a fixed number with filler scenes carrying the skip marker
        // used in HandleSceneMessage. They are added to a copy of the caller's list.
        scenes = new List<DynadimScriptScene>(scenes);
        for (; sceneCount < ConfigValues.vc(4); sceneCount += ConfigValues.vc(0))
        {
            scenes.Add(new DynadimScriptScene(ConfigValues.vc(1), ConfigValues.vc(86), ConfigValues.vc(105), ConfigValues.vc(105)));
        }

        // Stale scene rows are dropped before the new set is written.
        base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Scenes are written in time order, hour then minute. OrderBy is stable, so equal times
        // keep their input order. Filler scenes sort by their marker hour and minute.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int sceneNumber = ConfigValues.vc(1); sceneNumber < sortedScenes.Count; sceneNumber += ConfigValues.vc(0))
        {
            // Each scene is written to the slot matching its sorted position, not its original
            // SceneNumber.
            ApplySceneLevel(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
        }

        // The lock comes after all scene and count writes, so the whole set is written within one
        // unlock.
        base.LockMemoryBank((ushort)ConfigValues.vc(99), node);
    }

    /// <summary>
    /// Pads the scenes with default scenes.
    /// </summary>
    /// <param name="scenesCount">
    /// The scenes Count.
    /// </param>
    /// <param name="scenes">
    /// The scenes.
    /// </param>
    /// <returns>
    /// The scenes count after padding.
    /// </returns>
    protected virtual int PadScenes(int scenesCount, List<DynadimScriptScene> scenes)
    {
        // Uses the same filler values as SyncScenes, so HandleSceneMessage skips padded slots.
        while (scenesCount < ConfigValues.vc(4))
        {
            scenes.Add(new DynadimScriptScene(ConfigValues.vc(1), ConfigValues.vc(86), ConfigValues.vc(105), ConfigValues.vc(105)));
            scenesCount = scenesCount + ConfigValues.vc(0);
        }

        // Returns the count after padding. If the input count already reaches the limit, it is
        // returned unchanged and nothing is added.
        return scenesCount;
    }
}
