using System;
using System.Collections.Generic;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The DeviceInfo script: each identification value is ASCII text at its own address of one memory
/// bank, padded with zero bytes. No file names that bank, the addresses or the lengths, so reaching
/// one of them ends the job with a NotSupportedException naming it.
/// </summary>
internal class QuerySerialNumberScript : DeviceInfoFeature
{
    public QuerySerialNumberScript(ICommunicationManager commManager) : base(commManager) { }

    private static ushort FEATURE_MB => throw new NotSupportedException("QuerySerialNumberScript.FEATURE_MB");

    private static byte Address(string item) => throw new NotSupportedException("QuerySerialNumberScript.Address(" + item + ")");

    private static byte Length(string item) => throw new NotSupportedException("QuerySerialNumberScript.Length(" + item + ")");

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ProcessDeviceModel(NetworkNode node) => Read(FeatureSet.DeviceInfo.DeviceModel, OnDeviceModelMessage, node);

    protected override void ProcessDeviceLabel(NetworkNode node) => Read(FeatureSet.DeviceInfo.DeviceLabel, OnDeviceLabelMessage, node);

    protected override void ProcessOrderCode(NetworkNode node) => Read(FeatureSet.DeviceInfo.OrderCode, OnOrderCodeMessage, node);

    protected override void ProcessLedReferenceBinCode(NetworkNode node) => Read(FeatureSet.DeviceInfo.LedReferenceBinCode, OnLedReferenceBinCodeMessage, node);

    protected override void ProcessLedColorCode(NetworkNode node) => Read(FeatureSet.DeviceInfo.LedColorCode, OnLedColorCodeMessage, node);

    protected override void ProcessLedBinCode(NetworkNode node) => Read(FeatureSet.DeviceInfo.LedBinCode, OnLedBinCodeMessage, node);

    protected override void ApplyDeviceModel(string deviceModel, NetworkNode node) => Write(FeatureSet.DeviceInfo.DeviceModel, deviceModel, node);

    protected override void ApplyDeviceLabel(string deviceLabel, NetworkNode node) => Write(FeatureSet.DeviceInfo.DeviceLabel, deviceLabel, node);

    protected override void ApplyOrderCode(string orderCode, NetworkNode node) => Write(FeatureSet.DeviceInfo.OrderCode, orderCode, node);

    protected override void ApplyLedReferenceBinCode(string ledRefBinCode, NetworkNode node) => Write(FeatureSet.DeviceInfo.LedReferenceBinCode, ledRefBinCode, node);

    protected override void ApplyLedColorCode(string ledColorCode, NetworkNode node) => Write(FeatureSet.DeviceInfo.LedColorCode, ledColorCode, node);

    protected override void ApplyLedBinCode(string ledBinCode, NetworkNode node) => Write(FeatureSet.DeviceInfo.LedBinCode, ledBinCode, node);

    protected override void OnDeviceModelMessage(CommunicationMessage message) => AddDeviceModelRow(Text(message));

    protected override void OnDeviceLabelMessage(CommunicationMessage message) => AddDeviceLabelRow(Text(message));

    protected override void OnOrderCodeMessage(CommunicationMessage message) => AddOrderCodeRow(Text(message));

    protected override void OnLedReferenceBinCodeMessage(CommunicationMessage message) => AddLedReferenceBinCodeRow(Text(message));

    protected override void OnLedColorCodeMessage(CommunicationMessage message) => AddLedColorCodeRow(Text(message));

    protected override void OnLedBinCodeMessage(CommunicationMessage message) => AddLedBinCodeRow(Text(message));

    private void Read(string item, Action<CommunicationMessage> handler, NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, Address(item), Length(item), handler, node);
    }

    private void Write(string item, string value, NetworkNode node)
    {
        byte[] data = new byte[Length(item)];
        Encoding.ASCII.GetBytes(value ?? string.Empty, 0, Math.Min((value ?? string.Empty).Length, data.Length), data, 0);
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, Address(item), data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    private static string Text(CommunicationMessage message)
    {
        return Encoding.ASCII.GetString(message.Data).TrimEnd('\0');
    }
}
