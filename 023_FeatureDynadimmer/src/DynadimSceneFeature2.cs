/*
 * Reads and writes a node's timed dimming scenes, which are stored as fixed-size entries in one
 * memory bank, and mirrors them in the feature's scenes DataTable. RequestScenes clears the table
 * and queues a read. ApplyScenes resets the scene list and reads the count, ReadSceneEntries
 * fetches that many entries, and HandleSceneMessage decodes them into _scenes before
 * FillSceneTable adds rows. ApplySceneLevels queues SyncScenes, which validates the scenes,
 * unlocks the bank, writes the count, pads and sorts the scenes, rewrites each slot through
 * ApplySceneLevel and locks the bank again. The encoder and decoder share one entry stride and the
 * same field positions.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;
using FeatureGenerics;
using FeatureDynadimmer;

class DynadimSceneFeature2 : DynadimSceneFeature
{
    /// <summary>
    /// Adds one extra int column, titled from the string table, to the scenes table that the base
    /// class builds, then stores the table back under the same key.
    /// </summary>
    internal DynadimSceneFeature2(ICommunicationManager commManager) : base(commManager)
    {
        DataTable scenesTable = FeatureData[FeatureSet.Dynadim.Scenes];
        scenesTable.Columns.Add(StringTableLoader.LookupString(7113), typeof(int));
        FeatureData[FeatureSet.Dynadim.Scenes] = scenesTable;
    }
    public void RequestScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Clears old rows before the read is queued, so rows from an earlier read do not mix with
        // the new result.
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();
        QueueAction(() => ApplyScenes(node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConfigValues.vc(2), node);
    }
    protected override void ApplyScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list is needed because HandleSceneMessage only appends to _scenes.
        _scenes = new List<DynadimScriptScene>();
        ReadSceneCount(node, maxNumberOfScenes);

    }
    protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads SceneCount entries in one request, starting at the first entry's address, so
        // SceneCount must already hold the node's count when this runs.
        ReadMemoryBank((ushort)ConfigValues.vc(99), (Byte)ConfigValues.vc(18), (Byte)(ConfigValues.vc(15) * SceneCount), message => HandleSceneMessage(message, maxNumberOfScenes), node);
    }
    public override void ApplySceneLevel(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        Byte[] valueArray;
        // Slot n sits at the base address plus n times the entry size, the same stride
        // HandleSceneMessage uses to step through a read.
        Byte addr = (Byte)(ConfigValues.vc(18) + (sceneNumber * ConfigValues.vc(15)));

        valueArray = new Byte[ConfigValues.vc(15)];
        valueArray[ConfigValues.vc(1)] = (Byte)(scene.Hour & ConfigValues.vc(90));
        valueArray[ConfigValues.vc(0)] = (Byte)(scene.Minute & ConfigValues.vc(90));
        valueArray[ConfigValues.vc(2)] = (Byte)(scene.DimLevel & ConfigValues.vc(90));
        // Fade and colour temperature each take two bytes: the shifted-and-masked high part and
        // the masked low part.
        valueArray[ConfigValues.vc(6)] = (Byte)((scene.Fade >> ConfigValues.vc(14)) & ConfigValues.vc(90));
        valueArray[ConfigValues.vc(3)] = (Byte)(scene.Fade & ConfigValues.vc(90));
        valueArray[ConfigValues.vc(4)] = (Byte)((scene.Cct >> ConfigValues.vc(14)) & ConfigValues.vc(90));
        valueArray[ConfigValues.vc(13)] = (Byte)(scene.Cct & ConfigValues.vc(90));
        WriteMemoryBank((ushort)ConfigValues.vc(99), addr, valueArray, node);
    }
    public override void ApplySceneLevels(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConfigValues.vc(3), node);
    }
    protected override void SyncScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        int nbOfScenes;
        List<DynadimScriptScene> orderedScenes;
        int newIndex;

        // Validation runs before the bank is unlocked, so one out-of-range scene throws before
        // anything is written to the node.
        foreach (DynadimScriptScene scene in scenes)
        {
            ValidateScene2(scene);
        }
        UnlockMemoryBank((ushort)ConfigValues.vc(99), node);

        #region Delete and rewrite script scenes
        // The count written is the caller's real number of scenes, taken before the padding below
        // adds filler entries.
        nbOfScenes = scenes.Count;
        WriteNbOfScenes(nbOfScenes, node);

        // This pads a copy of the caller's list with disabled scenes up to the slot limit, so
        // every slot is rewritten and older entries do not survive.
        scenes = new List<DynadimScriptScene>(scenes);
        for (; nbOfScenes < ConfigValues.vc(4); nbOfScenes += ConfigValues.vc(0))
        {
            // The constructor's third and fourth arguments are hour and minute, as in
            // HandleSceneMessage. Filler scenes therefore carry the marker value that
            // HandleSceneMessage treats as an empty slot when it reads them back.
            scenes.Add(new DynadimScriptScene(ConfigValues.vc(1), ConfigValues.vc(86), ConfigValues.vc(105), ConfigValues.vc(105), ConfigValues.vc(5), ConfigValues.vc(1)));
        }

        // we clear the scene list data that is displayed for user
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Slots are assigned by position in this time-ordered list, so the node stores scenes by
        // hour and minute whatever order the caller used.
        orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (newIndex = ConfigValues.vc(1); newIndex < orderedScenes.Count; newIndex += ConfigValues.vc(0))
        {
            ApplySceneLevel(orderedScenes[newIndex], newIndex, node, maxNumberOfScenes);
        }

        // Re-locks the bank that SyncScenes unlocked, after every slot write.
        LockMemoryBank((ushort)ConfigValues.vc(99), node);
    }
    #endregion


    private void WriteNbOfScenes(int scenesCount, NetworkNode node)
    {
        int memoryBank;
        int addr;
        Byte[] valueArray;

        memoryBank = ConfigValues.vc(99);
        addr = ConfigValues.vc(14);
        valueArray = new Byte[ConfigValues.vc(0)];
        // The (Byte) cast keeps only the low 8 bits of the count.
        valueArray[ConfigValues.vc(1)] = (Byte)scenesCount;
        WriteMemoryBank((ushort)memoryBank, (Byte)addr, valueArray, node);
    }


    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        int i;
        int offset;
        int hour, minute, dimLevel, fade, cct;
        // The flag comes from comparing the result of SceneCount against maxNumberOfScenes with a
        // configured value. Entries are decoded only when it holds, and it is also copied into
        // every table row.
        bool configurationValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConfigValues.vc(1);

        offset = ConfigValues.vc(1);
        if (configurationValid)
        {
            for (i = ConfigValues.vc(1); i < SceneCount; i += ConfigValues.vc(0))
            {
                hour = message.Data[offset];
                minute = message.Data[ConfigValues.vc(0) + offset];
                dimLevel = message.Data[ConfigValues.vc(2) + offset];
                // Fade and colour temperature are rebuilt from a high byte and a low byte,
                // matching how ApplySceneLevel splits them.
                fade = (message.Data[ConfigValues.vc(6) + offset] << ConfigValues.vc(14)) + message.Data[ConfigValues.vc(3) + offset];
                cct = (message.Data[ConfigValues.vc(4) + offset] << ConfigValues.vc(14)) + message.Data[ConfigValues.vc(13) + offset];
                // An entry is dropped when either its hour or its minute equals the empty-slot
                // marker. Its slot number i is still counted.
                if (hour != ConfigValues.vc(105) && minute != ConfigValues.vc(105))
                {
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, cct, i));
                }
                // Moves to the next entry with the same stride that ApplySceneLevel uses for
                // addresses.
                offset += ConfigValues.vc(15);
            }
        }
        FillSceneTable(_scenes, configurationValid);
    }

    /// <summary>
    /// Appends rows without clearing the table. RequestScenes and SyncScenes do the clearing.
    /// </summary>
    public void FillSceneTable(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            object[] row = new object[ConfigValues.vc(13)];
            row[ConfigValues.vc(1)] = scene.Fade;
            row[ConfigValues.vc(0)] = scene.Hour;
            row[ConfigValues.vc(2)] = scene.DimLevel;
            row[ConfigValues.vc(6)] = scene.Minute;
            row[ConfigValues.vc(3)] = configurationValid;
            row[ConfigValues.vc(4)] = scene.Cct;
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(row);
        }
    }

    #region Internal validation methods

    /// <summary>
    /// Checks fade, dim level, hour and minute against fixed bounds and throws ArgumentException
    /// with a localized message for the first one that fails. Colour temperature is not checked.
    /// </summary>
    protected void ValidateScene2(DynadimScriptScene scene)
    {
        if (scene.Fade > ConfigValues.vc(89) || scene.Fade < ConfigValues.vc(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(7157), StringTableLoader.LookupString(7160)));
        if (scene.DimLevel > ConfigValues.vc(86) || scene.DimLevel < ConfigValues.vc(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(7142), StringTableLoader.LookupString(7146)));
        if (scene.Hour > ConfigValues.vc(35) || scene.Hour < ConfigValues.vc(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(6160), StringTableLoader.LookupString(6171)));
        if (scene.Minute > ConfigValues.vc(78) || scene.Minute < ConfigValues.vc(1))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTableLoader.LookupString(6144), StringTableLoader.LookupString(6197)));
    }

    #endregion
}
