/*
 * Reads and writes a node's dimming settings: a timed scene table, a midnight line, a time-based
 * flag, an override flag and a minimum dim level. Each write builds a byte array at fixed offsets
 * and wraps the memory-bank write in an unlock and a lock. Each read passes a callback that
 * decodes the reply bytes and adds a row to the feature's data table. Scenes are written as queued
 * per-slot actions and read back slot by slot, with HandleSceneMessage collecting replies in the
 * shared _scenes list and _numberOfScenesRead counter until every slot has answered.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;
using FeatureDynadimmer;
using Utility;

internal partial class DynadimmerLedFeature : DynadimScript
{
    #region Overrides
    /// <summary>
    /// The scene bank, the midnight-line bank, and the bank holding the time-based and override
    /// flags, as used by the methods below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConfigValues.vc(95), (ushort)ConfigValues.vc(96), (ushort)ConfigValues.vc(97) };
    }

    public override void ApplySceneLevels(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is range-checked inside the loop before QueueActions runs, so a single bad
        // scene throws and nothing from this call is queued.
        List<Action> actions = new List<Action>();

        // Sorting by hour, then minute, puts the scenes into the slots in ascending time of day.
        List<DynadimScriptScene> scenesSorted = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        int sceneIndex = ConfigValues.vc(1);
        foreach (var scene in scenesSorted)
        {
            if (scene.Hour < ConfigValues.vc(1) || scene.Hour > ConfigValues.vc(35))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(7024), StringTableLoader.LookupString(7037)));
            }
            if (scene.Minute < ConfigValues.vc(1) || scene.Minute > ConfigValues.vc(78))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(7034), StringTableLoader.LookupString(7009)));
            }
            if (scene.DimLevel < ConfigValues.vc(1) || scene.DimLevel > ConfigValues.vc(86))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(7022), StringTableLoader.LookupString(7063)));
            }

            var temp = scene;
            // The dim level is scaled by the abu factor before writing. HandleSceneMessage divides
            // by the same factor and rounds, so a round trip gives back about the level written.
            temp.DimLevel = (int)Math.Round(scene.DimLevel * ConfigValues.abu(1));

            // The lambda captures a copy of the index. Capturing sceneIndex itself would give
            // every queued action the final value after the loops.
            var index = sceneIndex;
            actions.Add(() => ApplySceneLevel(temp, index, node, maxNumberOfScenes));
            sceneIndex += ConfigValues.vc(0);
        }

        // Unused slots are filled with the last scene so the device holds no stale entries after
        // it. Reading back drops these repeats again. An empty list has no last scene: nothing is
        // queued, and QueueActions refuses the empty set with an ArgumentException, as a scene
        // out of range is refused above.
        while (scenesSorted.Count > 0 && sceneIndex < ConfigValues.vc(4))
        {
            var lastScene = scenesSorted.Last();
            var lastIndex = sceneIndex;
            // The last scene is captured unscaled, even though the copy queued in the loop was
            // scaled.
            actions.Add(() => ApplySceneLevel(lastScene, lastIndex, node, maxNumberOfScenes));
            sceneIndex += ConfigValues.vc(0);
        }

        // The actions only run once they are queued under the Scenes feature with writing status.
        QueueActions(actions, Utility.FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Writting, node);
    }

    /// <summary>
    /// Writes one scene slot at the address _sceneAddr holds for that slot. Slot 0 unlocks the bank
    /// and the last slot locks it, so the slots must be written in order for the bank to stay
    /// unlocked between those two calls. Slot numbers past the last slot write nothing.
    /// </summary>
    public override void ApplySceneLevel(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // The buffer length matches the read length ApplyScenes uses for each slot.
        var data = new Byte[ConfigValues.vc(6)];
        data[ConfigValues.vc(1)] = (Byte)scene.Hour;
        data[ConfigValues.vc(0)] = (Byte)scene.Minute;
        data[ConfigValues.vc(2)] = (Byte)scene.DimLevel;
        if (sceneNumber == 0)
        {
            UnlockMemoryBank((ushort)ConfigValues.vc(95), node);
        }
        if (sceneNumber <= ConfigValues.vc(3))
        {
           WriteMemoryBank((ushort)ConfigValues.vc(95), _sceneAddr[sceneNumber], data, node);
           if (sceneNumber == ConfigValues.vc(3))
           {
               LockMemoryBank((ushort)ConfigValues.vc(95), node);
           }
        }
    }

    /// <summary>
    /// The override table is emptied and then refilled by the queued read, through
    /// HandleOverrideMessage.
    /// </summary>
    internal void ClearOverride(NetworkNode node)
    {
        // First clear the feature values
        FeatureData[Utility.FeatureSet.DynadimLed.Override].Clear();
        // Then read the override from the device
        QueueAction(() => { ReadOverrideFromDevice(node); }, Utility.FeatureSet.DynadimLed.Override, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// The write path adds no row, so the override table stays empty until ClearOverride reads the
    /// value back.
    /// </summary>
    internal void SetOverride(bool enabled, NetworkNode node)
    {
        // First clear the feature values
        FeatureData[Utility.FeatureSet.DynadimLed.Override].Clear();
        // Then write the value of the manual override
        QueueAction(() => { WriteOverrideToDevice(enabled, node); }, Utility.FeatureSet.DynadimLed.Override, ReadWriteStatus.Writting, node);
    }

    protected override void ApplyMinDimLevel(NetworkNode node)
    {
        ReadCommand(ConfigValues.vc(98), message => HandleNodeMessage(message, node), node);
    }

    protected override void ApplyMidnightLine(NetworkNode node)
    {
        // Reads from the same offset that WriteMidnightLine writes to, and HandleStatusMessage
        // decodes the reply.
        ReadMemoryBank((ushort)ConfigValues.vc(96), (byte)ConfigValues.vc(26), (byte)ConfigValues.vc(2), HandleStatusMessage, node);
    }

    protected override void ApplyTimeBased(NetworkNode node)
    {
        // Reads the flag byte at the same offset WriteTimeBased writes to.
        ReadMemoryBank((ushort)ConfigValues.vc(97), (byte)ConfigValues.vc(48), (byte)ConfigValues.vc(0), HandleReplyMessage, node);
    }

    protected override void ApplyScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The counter and list are reset before the reads, because HandleSceneMessage appends
        // replies in the order they arrive and counts them against the same bound as this loop.
        _numberOfScenesRead = ConfigValues.vc(1);
        _scenes = new List<DynadimScriptScene>();
        for (var i = ConfigValues.vc(1); i < ConfigValues.vc(4); i += ConfigValues.vc(0))
        {
            ReadMemoryBank((ushort)ConfigValues.vc(95), _sceneAddr[i], (byte)ConfigValues.vc(6), message => { HandleSceneMessage(message, maxNumberOfScenes); }, node);
        }
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // The value is split into two bytes. The plain cast keeps only the lowest eight bits, for
        // example 300 gives 44.
        var lowByte = (Byte)((midnightLine >> ConfigValues.vc(14)) & ConfigValues.vc(90));
        var highByte = (Byte)(midnightLine);
        Byte[] input = new Byte[ConfigValues.vc(2)];
        input[ConfigValues.vc(1)] = lowByte;
        input[ConfigValues.vc(0)] = highByte;

        // The write is wrapped in an unlock and a lock of the midnight-line bank.
        UnlockMemoryBank((ushort)ConfigValues.vc(96), node);
        WriteMemoryBank((ushort)ConfigValues.vc(96), (byte)ConfigValues.vc(26), input, node);
        LockMemoryBank((ushort)ConfigValues.vc(96), node);
    }

    protected override void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        var data = new Byte[ConfigValues.vc(0)];
        // True and false map to two byte values, and HandleReplyMessage turns the stored byte back
        // into true only for the value written for true.
        data[ConfigValues.vc(1)] = (timeBased) ? (Byte)ConfigValues.vc(0) : (Byte)ConfigValues.vc(1);

        UnlockMemoryBank((ushort)ConfigValues.vc(97), node);
        WriteMemoryBank((ushort)ConfigValues.vc(97), (byte)ConfigValues.vc(48), data, node);
        LockMemoryBank((ushort)ConfigValues.vc(97), node);
    }

    protected override void HandleNodeMessage(CommunicationMessage message, NetworkNode node)
    {
        // The first data byte of the command reply is taken as the minimum dim level.
        AddMinDimLevelRow((int)message.Data[ConfigValues.vc(1)]);
    }

    protected override void HandleStatusMessage(CommunicationMessage message)
    {
        byte[] auxBytes = new byte[ConfigValues.vc(2)];
        // The bytes are swapped into the order BitConverter reads, so ToInt16 rebuilds the value
        // written by WriteMidnightLine.
        auxBytes[ConfigValues.vc(1)] = message.Data[ConfigValues.vc(0)];
        auxBytes[ConfigValues.vc(0)] = message.Data[ConfigValues.vc(1)];
        // ToInt16 is signed, so a reassembled value with its top bit set comes back negative.
        AddMidnightLineRow(BitConverter.ToInt16(auxBytes, ConfigValues.vc(1)));
    }

    protected override void HandleReplyMessage(CommunicationMessage message)
    {
        AddTimeBasedRow(message.Data[ConfigValues.vc(1)] == ConfigValues.vc(0));
    }

    /// <summary>
    /// Runs once per slot reply. Once the count reaches the same bound ApplyScenes loops to, the
    /// collected list is published. If any reply never arrives, no scene rows are added.
    /// </summary>
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Convert dim level
        Int32 dimLevel = (Int32)Math.Round(message.Data[ConfigValues.vc(2)] / ConfigValues.abu(1));

        // Hour and minute come from the same byte positions ApplySceneLevel uses.
        DynadimScriptScene scene = new DynadimScriptScene(ConfigValues.vc(1), dimLevel, (Int32)message.Data[ConfigValues.vc(1)], (Int32)message.Data[ConfigValues.vc(0)]);

        // The first reply has no earlier scene to compare with, so it is always kept.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(scene);
        }
        else
        {
            // A scene equal to the one before it is dropped. This removes the padding added by
            // ApplySceneLevels, and it also removes any real scene identical to its predecessor.
            if (!_scenes[_scenes.Count - ConfigValues.vc(0)].Equals(scene))
            {
                _scenes.Add(scene);
            }
        }

        _numberOfScenesRead += ConfigValues.vc(0);

        if (_numberOfScenesRead == ConfigValues.vc(4))
        {
            AddSceneRows(_scenes, ConfigValues.vc(0) != 0);
        }
    }

    #endregion

    #region Private methods

    private void ReadOverrideFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConfigValues.vc(97), (byte)ConfigValues.vc(23), (byte)ConfigValues.vc(0), HandleOverrideMessage, node);
    }

    /// <summary>
    /// Enabled and disabled use the opposite byte values from WriteTimeBased. HandleOverrideMessage
    /// reads back as enabled only the byte written for true.
    /// </summary>
    private void WriteOverrideToDevice(bool enabled, NetworkNode node)
    {
        var data = new Byte[ConfigValues.vc(0)];
        data[ConfigValues.vc(1)] = (enabled) ? (Byte)ConfigValues.vc(1) : (Byte)ConfigValues.vc(0);

        UnlockMemoryBank((ushort)ConfigValues.vc(97), node);
        WriteMemoryBank((ushort)ConfigValues.vc(97), (byte)ConfigValues.vc(23), data, node);
        LockMemoryBank((ushort)ConfigValues.vc(97), node);
    }

    private void HandleOverrideMessage(CommunicationMessage message)
    {
        AddOverrideRow(message.Data[ConfigValues.vc(1)] == ConfigValues.vc(1));
    }

    private void AddOverrideRow(bool enabled)
    {
        // Rows are only appended here. The clearing happens earlier, in ClearOverride and
        // SetOverride.
        DataRowCollection rows = FeatureData[Utility.FeatureSet.DynadimLed.Override].Rows;
        object[] values = new object[ConfigValues.vc(0)];
        values[ConfigValues.vc(1)] = enabled;
        rows.Add(values);
    }
    #endregion
}
