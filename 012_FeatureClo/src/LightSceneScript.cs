using System;
using System.Collections.Generic;
using NetworkLayout;

using CommLayer;
using CommLayerInterface;
using FeatureClo;

/// <summary>
/// Memory-bank layout for one driver family, where the flag and the schedule both live in bank
/// FEATURE_MB.
/// </summary>
class LightSceneScript : CloScript
{
    public LightSceneScript(ICommunicationManager commManager)
        : base(commManager)
    {}

    /// <summary>
    /// Only FEATURE_MB is reported, matching every read and write below.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { FEATURE_MB };
    }

    private const int NUMBER_OF_SCENES = 16;
    private const UInt16 FEATURE_MB = 0xCB6E;
    private const byte ENABLED_ADDR = 0x03;
    private const byte VALUES_ADDR = 0x04;

    protected override void ReadEnabledData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, ENABLED_ADDR, 0x01, HandleEnabledData, node);
    }

    protected override void ReadValuesData(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, VALUES_ADDR, 0x11, HandleValuesData, node);
    }

    /// <summary>
    /// The bank is unlocked, written and locked again in this order, so it is relocked after each
    /// write.
    /// </summary>
    protected override void WriteEnabledData(bool enabled, NetworkNode node)
    {
        var data = new byte[] { (byte)(enabled ? 0x01 : 0x00) };

        // Unlock OTP memory bank for write
        UnlockMemoryBank(FEATURE_MB, node);

        // Write clo enabled value
        WriteMemoryBank(FEATURE_MB, ENABLED_ADDR, data, node);

        // Lock OTP memory bank
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void WriteValuesData(List<CloScene> scenes, NetworkNode node)
    {
        // Scenes are packed as consecutive byte pairs, time then dim level, two bytes per scene.
        var data = new byte[0x11];

        var bytePosition = 0;   // order of assignment (of bytes) to data

        foreach (var scene in scenes)
        {
            // Check if scene time was within range
            if (scene.Time < 0 || scene.Time > 120)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Clo - Time", "0 - 120"));
            }

            // Check if scene dim level was within range
            if (scene.DimLevel > 99 || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Clo - DimLevel", "0 - 99"));
            }

            // Write scene time to memory
            data[bytePosition] = Convert.ToByte(scene.Time);
            // Write scene dim level to memory
            data[bytePosition + 1] = Convert.ToByte(scene.DimLevel);

            // Update position in the data array
            bytePosition += 2;
        }

        // Unlock OTP memory bank for write
        UnlockMemoryBank(FEATURE_MB, node);

        // Write clo scene values
        WriteMemoryBank(FEATURE_MB, VALUES_ADDR, data, node);

        // Lock OTP memory bank
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void HandleEnabledData(CommunicationMessage message)
    {
        var enabled = message.Data[0];

        // Any byte other than 0x01 is read as disabled.
        StoreEnabledData(enabled == 0x01);
    }

    protected override void HandleValuesData(CommunicationMessage message)
    {
        var totalSize = message.Data.Length;

        const int countPosition = NUMBER_OF_SCENES + 1;

        // Replies of any other length are rejected before parsing.
        if (totalSize != countPosition)
        {
            throw new InvalidOperationException(Strings.CloScheduleIncomplete);
        }

        var scenes = new List<CloScene>();

        var i = 0;

        while (i + 1 < message.Data.Length)
        {
            // Each pair of bytes becomes one scene, time first and dim level second, matching the
            // write layout.
            scenes.Add(new CloScene(message.Data[i], message.Data[i + 1]));
            i = i + 2;
        }

        StoreValuesData(scenes);
    }
}
