/*
 * Reads and writes a node's scene schedule in a single memory bank. ApplyDimming checks the scenes
 * built from a period and level, then queues WriteScenes. WriteScenes unlocks the bank, writes the
 * settings, the scene count and each scene sorted by time, and locks the bank again.
 * ApplyNodeScenes resets the shared counters and SceneList and then reads the scene count. That
 * callback queues a settings read and one record read per scene, and OnSceneRead decodes each
 * reply and fills the rows once the expected number has arrived. WriteScene and ReadSceneAtIndex
 * share one record layout of base offset plus index times stride, so the two must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Builds on SceneScheduleFeature, which supplies the memory-bank calls, the action queues and the
/// scene state (counters, SceneList, StatusOk) shared by the read path.
/// </summary>
internal class SceneScriptCache : SceneScheduleFeature
{
    internal SceneScriptCache(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    {
    }

    /// <summary>
    /// Every read and write below targets this same bank constant, so changing the bank here means
    /// changing it in every method.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return
            new List<ushort> {(ushort) ConstantProvider.oo(26)};
    }

    protected override void ApplyNodeScenes(NetworkNode node)
    {
        // These counters must be reset before ReadSceneCount starts, because OnSceneRead compares
        // them to decide when to fill rows; values left from an earlier read would make that
        // comparison fire early or never.
        ReceivedSceneCount = ConstantProvider.oo(1);
        ExpectedSceneCount = ConstantProvider.oo(1);
        StatusOk = ConstantProvider.oo(0) != 0;
        SceneList.Clear();
        ReadSceneCount(node);
    }

    protected override void ApplyDimming(int dimPeriod,
                                                        int dimLevel,
                                                        NetworkNode node)
    {
        var scenes = BuildDynadimScenes(dimPeriod, dimLevel);

        // Every scene is checked before anything is queued, so one invalid scene throws an
        // ArgumentException and nothing reaches the node.
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Scene Fade Time", "not equal to zero"));
            }
            // The light level must lie between the two bounds given by these constants, inclusive.
            if (scene.DimLevel > ConstantProvider.oo(5) ||
                scene.DimLevel < ConstantProvider.oo(1))
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Scene Light Level",
                        "an integer from 1 to 5"));
            }
            // The hour passes only when it equals one of three accepted values.
            if (scene.Hour != ConstantProvider.oo(11) &&
                (scene.Hour != 0 &&
                 scene.Hour != ConstantProvider.oo(4)))
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Scene Hour",
                        "an integer between 00-23 [24 hour clock]"));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Scene Minute", "not equal to zero"));
            }
        }

        // The write runs only when the queue executes this action, not during this call. It is
        // tagged with the LumiStep scenes feature and a write status.
        QueueAction(() => WriteScenes(scenes, node),
                    FeatureSet.LumiStep.Scenes,
                    (ReadWriteStatus) ConstantProvider.oo(3), node);
    }

    protected void WriteScenes(List<DynadimScriptScene> scenes,
                               NetworkNode node)
    {
        // Unlock comes before the first write and lock after the last, so the whole sequence of
        // writes below falls inside that window.
        UnlockMemoryBank((ushort) ConstantProvider.oo(26), node);

        // The settings are always written with fixed constant arguments, whatever the scenes
        // contain.
        WriteSettings(ConstantProvider.oo(1),
                      ConstantProvider.oo(1) != 0,
                      ConstantProvider.oo(1) != 0, node);

        var scenesCount = scenes.Count;
        // The count comes from the unsorted list, which holds the same number of items as the
        // sorted one.
        WriteSceneCount(scenesCount, node);

        // Sorting places the earliest time at the lowest record index. OrderBy is a stable sort,
        // so scenes with equal hour and minute keep the order in which they were built.
        var sortedScenes = scenes.OrderBy(scene => scene.Hour)
                                 .ThenBy(scene => scene.Minute)
                                 .ToList();

        var sceneIndex = ConstantProvider.oo(1);
        while (sceneIndex < sortedScenes.Count)
        {
            var sceneIndexCapture = sceneIndex;
            WriteScene(sortedScenes[sceneIndexCapture], sceneIndexCapture, node);
            sceneIndex += ConstantProvider.oo(0);
        }

        LockMemoryBank((ushort) ConstantProvider.oo(26), node);
    }

    /// <summary>
    /// Each setting is written separately at its own offset. midnightLine goes out as a big-endian
    /// ushort, and each flag as the byte 0 or 1 from Convert.ToByte.
    /// </summary>
    protected virtual void WriteSettings(int midnightLine,
                                         bool timeReference,
                                         bool overrideEnabled,
                                         NetworkNode node)
    {
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) ConstantProvider.oo(3),
                        Conversion.ToBigEndianByteArray((ushort) midnightLine), node);

        var timeReferenceData = new byte[ConstantProvider.oo(0)];
        timeReferenceData[ConstantProvider.oo(1)] = Convert.ToByte(timeReference);
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) ConstantProvider.oo(4),
                        timeReferenceData, node);

        var overrideData = new byte[ConstantProvider.oo(0)];
        overrideData[ConstantProvider.oo(1)] = Convert.ToByte(overrideEnabled);
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) ConstantProvider.oo(14),
                        overrideData, node);
    }

    /// <summary>
    /// The count is cast to a byte, so a count above 255 wraps around.
    /// </summary>
    protected virtual void WriteSceneCount(int scenesCount,
                                           NetworkNode node)
    {
        var data = new byte[ConstantProvider.oo(0)];
        data[ConstantProvider.oo(1)] = (byte) scenesCount;
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) ConstantProvider.oo(27),
                        data,
                        node);
    }

    /// <summary>
    /// A scene's record starts at base plus sceneNumber times stride. With base B and stride S,
    /// scene 2 starts at B + 2S. Hour sits at the record start, minute at the next offset, and
    /// level and fade at fixed offsets inside the record; fade is written as a big-endian uint.
    /// </summary>
    protected virtual void WriteScene(DynadimScriptScene scene,
                                      int sceneNumber, NetworkNode node)
    {
        var minutesHoursOffset = ConstantProvider.oo(28) +
                                 (sceneNumber *
                                  ConstantProvider.oo(17));
        var lightLevelOffset = minutesHoursOffset + ConstantProvider.oo(2);
        var fadeValueOffset = minutesHoursOffset + ConstantProvider.oo(7);

        var hourData = new byte[ConstantProvider.oo(0)];
        hourData[ConstantProvider.oo(1)] = (byte) scene.Hour;
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) minutesHoursOffset,
                        hourData, node);

        var minuteData = new byte[ConstantProvider.oo(0)];
        minuteData[ConstantProvider.oo(1)] = (byte) scene.Minute;
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) (minutesHoursOffset + ConstantProvider.oo(0)),
                        minuteData,
                        node);

        var lightLevelData = new byte[ConstantProvider.oo(0)];
        lightLevelData[ConstantProvider.oo(1)] = (byte) scene.DimLevel;
        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) lightLevelOffset,
                        lightLevelData,
                        node);

        WriteMemoryBank((ushort) ConstantProvider.oo(26),
                        (byte) fadeValueOffset,
                        Conversion.ToBigEndianByteArray((uint) scene.Fade), node);
    }

    /// <summary>
    /// The lambda carries node along so that OnSceneCountRead can queue the follow-up reads for the
    /// same node.
    /// </summary>
    protected virtual void ReadSceneCount(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.oo(26),
                       (byte) ConstantProvider.oo(27),
                       (byte) ConstantProvider.oo(0),
                       message => OnSceneCountRead(message, node),
                       node);
    }

    /// <summary>
    /// Each of the three settings is read separately and handed to its own handler.
    /// </summary>
    protected virtual void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.oo(26),
                       (byte) ConstantProvider.oo(14),
                       (byte) ConstantProvider.oo(0),
                       UpdateEnabledFromFlag, node);

        ReadMemoryBank((ushort) ConstantProvider.oo(26),
                       (byte) ConstantProvider.oo(4),
                       (byte) ConstantProvider.oo(0),
                       setScriptDimmerStatus, node);

        ReadMemoryBank((ushort) ConstantProvider.oo(26),
                       (byte) ConstantProvider.oo(3),
                       (byte) ConstantProvider.oo(2),
                       UpdateEnabledFromMessage, node);
    }

    /// <summary>
    /// The whole record, one stride long, is read in a single request so that OnSceneRead can
    /// decode every field from one reply.
    /// </summary>
    protected virtual void ReadSceneAtIndex(int sceneIndex, NetworkNode node)
    {
        var sceneOffset = ConstantProvider.oo(28) + sceneIndex * ConstantProvider.oo(17);
        ReadMemoryBank((ushort) ConstantProvider.oo(26),
                       (byte) sceneOffset,
                       (byte) ConstantProvider.oo(17),
                       OnSceneRead, node);
    }

    private void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[ConstantProvider.oo(1)];
        // A count above the limit returns here without queueing any reads, so no rows are filled
        // for that node.
        if (ExpectedSceneCount > ConstantProvider.oo(2))
        {
            return;
        }

        var actions = new List<Action>();
        // The settings read is queued ahead of the scene reads.
        actions.Add(() => ReadSettings(node));

        for (var sceneIndex = ConstantProvider.oo(1);
             sceneIndex < ExpectedSceneCount;
             sceneIndex += ConstantProvider.oo(0))
        {
            // The index is copied per iteration so each lambda reads its own scene rather than the
            // loop variable's final value.
            var sceneNumber = sceneIndex;
            actions.Add(() => ReadSceneAtIndex(sceneNumber, node));
        }

        // The reads are appended to the sub-queue that already exists for LumiStep scenes, tagged
        // with a read status.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes,
                                       (ReadWriteStatus) ConstantProvider.oo(2), node);
    }

    private void OnSceneRead(CommunicationMessage message)
    {
        ReceivedSceneCount += ConstantProvider.oo(0);

        // The scene index is recovered by inverting the offset formula. A reply addressed at B +
        // 2S gives (B + 2S - B) / S = 2.
        int sceneIndex = (message.Addr - ConstantProvider.oo(28)) / ConstantProvider.oo(17);
        int sceneHour = message.Data[ConstantProvider.oo(1)];
        int sceneMinute = message.Data[ConstantProvider.oo(0)];
        int sceneDimLevel = message.Data[ConstantProvider.oo(2)];
        // Fade is rebuilt from two record bytes, one shifted left and added to the other.
        int sceneFade = (message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) +
                        message.Data[ConstantProvider.oo(3)];

        SceneList.Add(new DynadimScriptScene(sceneFade,
                                             sceneDimLevel,
                                             sceneHour,
                                             sceneMinute,
                                             sceneIndex));

        // Rows are filled only when the reply count equals the expected count. SceneList holds
        // scenes in arrival order, and each scene carries its own index.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            FillSceneRows(SceneList, StatusOk);
        }
    }
}
