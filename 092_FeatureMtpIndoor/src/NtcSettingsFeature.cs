/*
 * Reads and writes which NTC setting a network node uses. The setting is stored in one byte of a
 * device memory bank, with one bit per setting. Public calls clear the result table and queue a
 * read or write on the node. A read's reply goes to HandleNtcSettingRead, which decodes the bits
 * and adds one row to the SelectedNtcSetting table. The write path adds no row, so the table stays
 * empty after an apply until a later read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureMtpIndoor;

internal partial class NtcSettingsFeature : EnabledFeature
{
    /// <summary>
    /// The setting each bit of the device's NTC setting bank selects, bit 0 first.
    /// </summary>
    private static readonly NtcSetting[] _settingLookUp =
    {
        NtcSetting.Custom, NtcSetting.Ntc1, NtcSetting.Ntc2, NtcSetting.Ntc3, NtcSetting.Ntc4, NtcSetting.LedLightEnignes
    };

    /// <summary>
    /// Adds the table the selected NTC setting is read into.
    /// </summary>
    internal NtcSettingsFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Single-column table keyed by SelectedNtcSetting; it holds at most the one row added per
        // read reply.
        var selectedNtcSetting = new System.Data.DataTable(Utility.FeatureSet.MtpIndoor.SelectedNtcSetting);
        selectedNtcSetting.Columns.Add(Utility.FeatureSet.MtpIndoor.SelectedNtcSetting, typeof(NtcSetting));
        FeatureData.Add(Utility.FeatureSet.MtpIndoor.SelectedNtcSetting, selectedNtcSetting);
    }

    internal void ResetNtcSettings(NetworkNode node)
    {
        // clear the feature data in preparation for a new read response.
        this.FeatureData[
            Utility.FeatureSet.MtpIndoor.SelectedNtcSetting].Rows.Clear();
        // Queued rather than run directly, so the read happens later under the Reading status.
        this.QueueAction(
            delegate
            {
                this.ReadNtcSettingBank(node);
            },
        Utility.FeatureSet.MtpIndoor.SelectedNtcSetting,
        CommLayerInterface.ReadWriteStatus.Reading,
        node
        );
    }

    internal void ApplyNtcSetting(NtcSetting setting, NetworkNode node)
    {
        // The enum's zero value is refused before anything is cleared or queued.
        if (setting == default(NtcSetting))
        {
            throw new ArgumentOutOfRangeException(
                ResourceStrings.LookupString(34741),
                FeatureMtpIndoor.Strings.ResourceString30);
        }

        this.FeatureData[
            Utility.FeatureSet.MtpIndoor.SelectedNtcSetting].Rows.Clear();
        this.QueueAction(
            delegate
            {
                this.WriteNtcSettingBank(setting, node);
            },
        Utility.FeatureSet.MtpIndoor.SelectedNtcSetting,
        CommLayerInterface.ReadWriteStatus.Writing,
        node
        );
    }

    private void ReadNtcSettingBank(NetworkNode node)
    {
        // receive the values as a bitfield
        this.ReadMemoryBank(
            (ushort)ConstantTable.FromCode(31),
            (byte)ConstantTable.FromCode(37),
            0x01,
            new System.Action<CommunicationMessage>(this.HandleNtcSettingRead),
            node);
    }

    private void WriteNtcSettingBank(NtcSetting setting, NetworkNode node)
    {
        // Only the bit at the setting's index in _settingLookUp is set. For example, Ntc3 is index
        // 3, giving the byte 0x08; a setting not in the table leaves the byte 0.
        BitArray bits = new BitArray(ConstantTable.FromCode(32));
        for (int i = 0; i < _settingLookUp.Length; i++)
        {
            if (setting == _settingLookUp[i])
            {
                bits[i] = true;
            }
        }

        byte[] data = new byte[1];
        bits.CopyTo(data, 0);

        // The write is bracketed by unlocking the same bank before it and locking it after.
        this.UnlockMemoryBank((ushort)ConstantTable.FromCode(31), node);
        this.WriteMemoryBank(
            (ushort)ConstantTable.FromCode(31),
            (byte)ConstantTable.FromCode(37),
            data,
            node);
        this.LockMemoryBank((ushort)ConstantTable.FromCode(31), node);
    }

    private void HandleNtcSettingRead(CommunicationMessage message)
    {
        // BitArray takes bit 0 from the lowest bit of the first byte. A reply byte of 0x04
        // therefore sets only index 2, which is Ntc2.
        BitArray availableSettings = new BitArray(message.Data);

        // Parse bitfield
        List<NtcSetting> settings = new List<NtcSetting>();
        for (int i = 0; i < ConstantTable.FromCode(32); i++)
        {
            if ( !availableSettings[i] ) { continue; }
            settings.Add(_settingLookUp[i]);
        }

        // Exactly one set bit gives that setting. No bits or several bits give DeviceDefault.
        NtcSetting first = settings.Count <= 1 && settings.Any() ? settings.First() : NtcSetting.DeviceDefault;

        // Write result
        this.FeatureData[
            Utility.FeatureSet.MtpIndoor.SelectedNtcSetting].Rows.Add(
            new object[1]{ first });
    }
}
