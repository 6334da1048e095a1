/*
 * Maps this feature's curve reads and writes onto memory bank 40448. The curve selection sits at
 * offset 4 and the user curve bytes start at offset 5. Each write unlocks the bank, writes, then
 * locks it again. A read returns one block that the response handler splits into the selection
 * byte and (dim level, voltage) pairs.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using static Utility.FeatureSet;

internal class ZtvCurveFeature : CurveFeatureBase
{
    private const ushort FEATURE_MB = 40448;
    private const byte ZTV_CURVE_SELECTION = 4;
    private const byte USER_SPECIFIED_CURVE_START = 5;

    public ZtvCurveFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }


    protected override void ReadCurves(NetworkNode node)
    {
        // Reads 0x20 bytes starting at the selection offset. If all 32 arrive, byte 0 is the
        // selection and bytes 1–30 form 15 pairs.
        ReadMemoryBank(FEATURE_MB, ZTV_CURVE_SELECTION, 0x20, HandleVolatileFeatureMemoryResponse, node);
    }

    protected override void WriteCurveSelection(byte data, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, ZTV_CURVE_SELECTION, new[]{data}, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    protected override void WriteUserSpecifiedCurves(byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, USER_SPECIFIED_CURVE_START,
            data, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    /// <summary>
    /// Adds one row to each table; rows from earlier reads are removed only by the clears in
    /// QueueCurveRead.
    /// </summary>
    private void HandleVolatileFeatureMemoryResponse(CommunicationMessage message)
    {
        FeatureData[SrBridgeZtvOutput.ZtvCurveSelection].Rows.Add(message.Data[0]);
        var userSpecifiedCurves = new List<Tuple<byte, byte>>();
        // An even data length leaves a last byte with no partner, which is not read.
        for (var i = 1; i + 1 < message.Data.Length; i += 2)
            userSpecifiedCurves.Add(new Tuple<byte, byte>(message.Data[i], message.Data[i + 1]));

        FeatureData[SrBridgeZtvOutput.UserSpecifiedCurves].Rows.Add(userSpecifiedCurves);
    }
}
