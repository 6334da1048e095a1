/*
 * Reads and writes a node's scheduled dimming scenes through the communication manager. Reads go
 * through memory-bank reads whose callbacks fill scene rows, and writes go through queued
 * command-entry writes. A scene read starts in ApplyNodeScenes, which resets the shared counters
 * and status and then asks for the scene count; that response queues status reads plus one script
 * read per scene, and the last script response passes the collected list to FillSceneRows. The
 * status callbacks AND their results into StatusOk, so one failing read marks the whole set.
 * Writing checks every built scene first, then queues override, time-based, midnight and per-scene
 * writes in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class SceneScheduleFeature : LumiStepScript
{
    internal SceneScheduleFeature(ICommunicationManager commManager) : base(commManager)
    {
        SceneList = new List<DynadimScriptScene>();
    }

    #region members
    protected List<DynadimScriptScene> SceneList { get; set; }
    /// <summary>
    /// Set from the first byte of the scene-count response and compared with ReceivedSceneCount to
    /// detect the last script response.
    /// </summary>
    protected int ExpectedSceneCount { get; set; }
    protected int ReceivedSceneCount { get; set; }
    /// <summary>
    /// Starts true for each read and is only ever cleared, never set back, by the status callbacks.
    /// </summary>
    protected bool StatusOk { get; set; }
    #endregion
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.oo(8) };
    }

    protected override void ApplyNodeState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.oo(9), (byte)ConstantProvider.oo(10), 0x00, ScriptSceneNumber, node);
    }

    protected override void ApplyNodeScenes(NetworkNode node)
    {
        // All four must be reset before a new read, or counts from an earlier read would stop the
        // completion check from matching and a cleared StatusOk would carry over.
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        StatusOk = true;
        SceneList.Clear();
        ReadScriptSceneNumbers(node);
    }

    protected override void ApplyDimming(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<Action> commands;
        List<DynadimScriptScene> scenes = BuildDynadimScenes(dimPeriod, dimLevel);

        commands = new List<Action>();

        // Validate
        foreach (var item in scenes)
        {
            if (item.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade", "no timed transition"));
            }

            if (item.DimLevel > ConstantProvider.oo(5) || item.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", StringTable.ok(4948)));
            }

            // Hour must equal one of three values: 0 or one of the two provider constants.
            if (item.Hour != ConstantProvider.oo(11) && item.Hour != 0 && item.Hour != ConstantProvider.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "StartTime", StringTable.ok(4965)));
            }

            if (item.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "no timed transition"));
            }
        }

        commands.Add(() => WriteOverride(false, node));
        commands.Add(() => WriteTimeBased(false, node));

        // Write the midnight timings
        commands.Add(() => LumiStepPropertiesResponse(0, node));

        // Sorting by hour and then minute makes the index written as the scene number follow time
        // order.
        scenes = scenes.OrderBy(
                                x => x.Hour).ThenBy(
                                x => x.Minute).ToList();

        for (var scene = 0; scene < scenes.Count; scene++)
        {
            // All the lambdas share the loop variable, so copying it gives each queued write its
            // own index; without the copy every write would run with scenes.Count as its index.
            var tempj = scene;

            // Write the scene timings
            commands.Add(() => LumiStepPropertiesResponse(scenes[tempj], tempj, node));
        }

        QueueActions(commands, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
    }

    protected override void ApplyNodeEnabled(bool enabled, NetworkNode node)
    {
        // The first byte is 1 to enable and 0 to disable, and the second is a fixed provider
        // constant.
        byte entryValue = (byte)(enabled ? 1 : 0);

        byte[] data = new byte[2] { entryValue,
            (byte)ConstantProvider.oo(12) };

        WriteCommandEntry((ushort)ConstantProvider.oo(13), 0x01, data, node, true);
    }

    /// <summary>
    /// Combines the first two bytes big-endian; for Data {0x00, 0x01} the value is 1, which is
    /// non-zero, so StatusOk becomes false.
    /// </summary>
    protected void UpdateEnabledFromMessage(CommunicationMessage message)
    {
        StatusOk &= ((message.Data[0] << 8 | message.Data[1]) == 0);
    }

    protected void setScriptDimmerStatus(CommunicationMessage message)
    {
        // Any non-zero first byte is treated as a failure here.
        bool returnVal = Convert.ToBoolean(message.Data[0]);
        StatusOk &= (returnVal == false);
    }

    protected void UpdateEnabledFromFlag(CommunicationMessage message)
    {
        bool returnVal = Convert.ToBoolean(message.Data[0]) == false;
        StatusOk &= (returnVal == false);
    }

    private void LumiStepPropertiesResponse(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Fade is stored low byte first in [0] and [1]; DimLevel is multiplied by the provider
        // constant before being split into high and low bytes.
        var data = new byte[ConstantProvider.oo(15)];

        data[1] = (byte)((scene.Fade >> 8) & 0xFF);
        data[0] = (byte)(scene.Fade & 0xFF);
        data[2] = (byte)((scene.DimLevel * ConstantProvider.oo(5)) >> 8 & 0xFF);
        data[ConstantProvider.oo(7)] = (byte)(scene.DimLevel * ConstantProvider.oo(5) & 0xFF);
        data[ConstantProvider.oo(3)] = (byte)(scene.Minute & 0xFF);
        data[ConstantProvider.oo(17)] = (byte)(scene.Hour & 0xFF);
        data[ConstantProvider.oo(4)] = (byte)(sceneNumber & 0xFF);

        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(18), data, node, true);
    }

    private void LumiStepPropertiesResponse(int midnightLine, NetworkNode node)
    {
        byte secondByte;
        byte[] data;

        // The value is split big-endian; 0x0102 gives the payload {0x01, 0x02}, and the 0 passed
        // by ApplyDimming gives {0x00, 0x00}.
        byte firstByte = (byte)((midnightLine >> 8) & 0xFF);
        secondByte = (byte)midnightLine;

        data = new byte[2]
        {
            firstByte,
            secondByte
        };

        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(19), data, node, true);
    }

    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        // ApplyDimming only passes false, so that path writes the single byte 0x00.
        byte[] data = timeBased ? new byte[1] { 0x01 } : new byte[1] { 0x00 };

        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(20), data, node, true);
    }

    private void WriteOverride(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (overrideEnabled == true) ? (byte)0x00 : (byte)0x01;
        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(21), data, node, true);
    }

    private void ReadEnableStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(22), 0x00, UpdateEnabledFromFlag, node);
    }

    private void ReadScriptDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(23), 0x00, setScriptDimmerStatus, node);
    }

    private void ReadTimeBased(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(3), 0x02, UpdateEnabledFromMessage, node);
    }

    private void ScriptSceneNumber(CommunicationMessage message)
    {
        // Only the bits selected by the provider mask are tested, and any set bit marks the row
        // enabled.
        AddEnabledRow((message.Data[0] & ConstantProvider.oo(24)) > 0);
    }

    private void ScriptSceneNumbersResponse(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[0];

        // Follow-up reads are queued only when the node reports exactly two scenes; for any other
        // count no further reads are queued and FillSceneRows is not reached from this path.
        if (message.Data[0] == 2)
        {
            List<Action> returnCommand = new List<Action>();

            returnCommand.Add(() => ReadEnableStatus(node));
            returnCommand.Add(() => ReadScriptDimmerStatus(node));
            returnCommand.Add(() => ReadTimeBased(node));

            int j = 0;

            // Queues one ReadScript per expected scene, and each response adds one to
            // ReceivedSceneCount.
            while (j < ExpectedSceneCount)
            {
                returnCommand.Add(() => ReadScript(node));
                ++j;
            }

            QueueActionsToExistingSubQueue(returnCommand, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
        }
    }

    private void DynadimScriptScenesResponse(CommunicationMessage message)
    {
        ReceivedSceneCount++;

        int dimLevelMap = message.Data[0];
        int scenesFade = message.Data[1];
        int scenesHour = message.Data[2];
        // The dim level is rebuilt big-endian from two bytes and divided by the same constant used
        // when writing.
        int scenesDimLevel = ((message.Data[ConstantProvider.oo(7)] << 8) + message.Data[ConstantProvider.oo(3)]) / ConstantProvider.oo(5);
        int minute = (message.Data[ConstantProvider.oo(17)] << 8) + message.Data[ConstantProvider.oo(4)];

        // A scene whose fade or hour equals the provider constant is left out of the list, but it
        // has already been counted, so completion still fires.
        if (scenesFade != ConstantProvider.oo(25) && scenesHour != ConstantProvider.oo(25))
        {
            SceneList.Add(new DynadimScriptScene(minute, scenesDimLevel, scenesFade, scenesHour, dimLevelMap));
        }

        // Equality is reached once, on the response that brings the count up to
        // ExpectedSceneCount, which then hands over the list with the combined status.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            FillSceneRows(SceneList, StatusOk);
        }
    }

    private void ReadScript(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), 0x08, (byte)ConstantProvider.oo(15), DynadimScriptScenesResponse, node);
    }

    private void ReadScriptSceneNumbers(NetworkNode node)
    {
        // The lambda carries the node into the response handler, which needs it to queue the
        // follow-up reads.
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(15), 0x00, message => ScriptSceneNumbersResponse(message, node), node);
    }
}
