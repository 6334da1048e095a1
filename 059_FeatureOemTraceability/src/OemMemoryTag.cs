using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using static Utility.FeatureSet;

/// <summary>
/// Device script of the OEM traceability feature: the GTIN, the identification number and the
/// format identifier are big-endian numbers in the feature's memory bank, followed by the
/// additional info; the use-device-UID flag sits in the OEM bank.
/// </summary>
internal class OemMemoryTag : OemTraceabilityFeature
{
    // The addresses and lengths below are used here and defined nowhere in the tree; their values
    // are unknown, so reaching one ends the job.
    private static byte GtinAddress => throw new NotSupportedException("OemMemoryTag.GtinAddress");
    private static byte GtinLength => throw new NotSupportedException("OemMemoryTag.GtinLength");
    private static byte IdentificationNumberAddress => throw new NotSupportedException("OemMemoryTag.IdentificationNumberAddress");
    private static byte IdentificationNumberLength => throw new NotSupportedException("OemMemoryTag.IdentificationNumberLength");
    private static byte FormatIdentifierAddress => throw new NotSupportedException("OemMemoryTag.FormatIdentifierAddress");
    private static byte AdditionalInfoLength => throw new NotSupportedException("OemMemoryTag.AdditionalInfoLength");
    private static ushort OemBank => throw new NotSupportedException("OemMemoryTag.OemBank");
    private static byte UseDeviceUidAddress => throw new NotSupportedException("OemMemoryTag.UseDeviceUidAddress");

    private const byte FormatIdentifierLength = 2;

    public OemMemoryTag(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Set when the model uses the device UID, whose flag lives in the OEM bank.
    /// </summary>
    internal bool UseOemBank { get; set; }

    public override List<ushort> UsedMemoryBanks()
    {
        return UseOemBank ? new List<ushort> { FEATURE_MB, OemBank } : new List<ushort> { FEATURE_MB };
    }

    protected override byte MemoryBankNumber => AdditionalInfoLength;

    internal void QueueUseDeviceUidRead(NetworkNode node)
    {
        FeatureData[OemTraceability.UseDeviceUid].Clear();
        QueueAction(() => ReadMemoryBank(OemBank, UseDeviceUidAddress, 1,
            message => FeatureData[OemTraceability.UseDeviceUid].Rows.Add(message.Data[0] != 0), node),
            OemTraceability.UseDeviceUid, ReadWriteStatus.HighPrio, node);
    }

    internal void QueueUseDeviceUidWrite(bool value, NetworkNode node)
    {
        QueueAction(() => WriteBank(OemBank, UseDeviceUidAddress, new[] { value ? (byte)1 : (byte)0 }, node),
            OemTraceability.UseDeviceUid, ReadWriteStatus.LowPrio, node);
    }

    protected override void ResetOemGtin(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, GtinAddress, GtinLength,
            message => FeatureData[OemTraceability.OemGtin].Rows.Add(ToNumber(message.Data).ToString(CultureInfo.InvariantCulture)), node);
    }

    protected override void WriteOemGtin(string value, NetworkNode node)
    {
        WriteBank(FEATURE_MB, GtinAddress, ToBytes(ulong.Parse(value, CultureInfo.InvariantCulture), GtinLength), node);
    }

    protected override void ResetOemIdentificationNumber(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, IdentificationNumberAddress, IdentificationNumberLength,
            message => FeatureData[OemTraceability.OemIdentificationNumber].Rows.Add(ToNumber(message.Data).ToString(CultureInfo.InvariantCulture)), node);
    }

    protected override void WriteOemIdentificationNumber(string value, NetworkNode node)
    {
        WriteBank(FEATURE_MB, IdentificationNumberAddress, ToBytes(ulong.Parse(value, CultureInfo.InvariantCulture), IdentificationNumberLength), node);
    }

    protected override void ResetFormatIdentifier(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, FormatIdentifierAddress, FormatIdentifierLength,
            message => FeatureData[OemTraceability.FormatIdentifier].Rows.Add((ushort)ToNumber(message.Data)), node);
    }

    protected override void WriteFormatIdentifier(ushort value, NetworkNode node)
    {
        WriteBank(FEATURE_MB, FormatIdentifierAddress, ToBytes(value, FormatIdentifierLength), node);
    }

    protected override void WriteAdditionalInfo(byte[] value, NetworkNode node)
    {
        WriteBank(FEATURE_MB, ADD_INFO_START_ADDR, value, node);
    }

    private void WriteBank(ushort bank, byte address, byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(bank, node);
        WriteMemoryBank(bank, address, data, node);
        LockMemoryBank(bank, node);
    }

    /// <summary>
    /// Big-endian bytes to a number, e.g. {0x01, 0x02} gives 258.
    /// </summary>
    private static ulong ToNumber(byte[] data)
    {
        return data.Aggregate(0UL, (number, b) => (number << 8) | b);
    }

    /// <summary>
    /// A number as big-endian bytes of the given length.
    /// </summary>
    private static byte[] ToBytes(ulong value, int length)
    {
        byte[] bytes = new byte[length];
        for (int i = length - 1; i >= 0; i--)
        {
            bytes[i] = (byte)value;
            value >>= 8;
        }

        return bytes;
    }
}
