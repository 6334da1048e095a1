/*
 * Reads and writes seven one-byte settings held in memory bank 48645 of a network node: two bytes
 * at offset 4 and five bytes at offset 10. The two reads are issued separately, each with its own
 * callback that appends one row per value to the matching FeatureData table. ApplyValues writes
 * both ranges back between an unlock and a lock of the same bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class Dali202Script : Dali202FeatureScript
{
    private const ushort FEATURE_MB = 48645;
    private const byte FIRST_ADDRESS = 0x04;
    private const byte NUMBER_OF_BYTES_FIRST = 0x02;
    private const byte SECOND_ADDRESS = 0x0A;
    private const byte NUMBER_OF_BYTES_SECOND = 0x05;


    #region ctor
    public Dali202Script(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    /// <summary>
    /// Reports bank 48645 as the only bank this script touches, the same constant every read and
    /// write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            FEATURE_MB
        };
    }

    #region Fill data

    protected override void LoadProlongTime(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, FIRST_ADDRESS, NUMBER_OF_BYTES_FIRST, FillFirstData, node);
    }

    protected override void ApplySecondStep(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, SECOND_ADDRESS, NUMBER_OF_BYTES_SECOND, FillSecondData, node);
    }


    protected override void ApplyValues(byte[] firstData, byte[] secondData, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);

        // firstData goes to offset 4 and secondData to offset 10, the same ranges the two reads
        // fill from.
        WriteMemoryBank(FEATURE_MB, FIRST_ADDRESS, firstData, node);

        WriteMemoryBank(FEATURE_MB, SECOND_ADDRESS, secondData, node);

        LockMemoryBank(FEATURE_MB, node);
    }


    #region Private Fill Methods
    private void FillFirstData(CommunicationMessage message)
    {
        // Data[0] and Data[1] are the bytes at bank offsets 4 and 5, and each becomes a
        // single-column row.
        FeatureData[FeatureSet.Dali202.EmergencyLevel].Rows.Add(new object[] {message.Data[0]});

        FeatureData[FeatureSet.Dali202.ProlongTime].Rows.Add(new object[] {message.Data[1]});
    }

    private void FillSecondData(CommunicationMessage message)
    {
        // Byte i of the reply is bank offset 10 + i, so Data[4] here is offset 14.
        FeatureData[FeatureSet.Dali202.FunctionTestInterval].Rows.Add(new object[] { message.Data[0] });

        FeatureData[FeatureSet.Dali202.DurationTestInterval].Rows.Add(new object[] { message.Data[1] });

        FeatureData[FeatureSet.Dali202.TestExecutionTimeout].Rows.Add(new object[] { message.Data[2] });

        FeatureData[FeatureSet.Dali202.LampEmergencyTime].Rows.Add(new object[] { message.Data[3] });

        FeatureData[FeatureSet.Dali202.LampTotalOperationTime].Rows.Add(new object[] { message.Data[4] });
    }
    #endregion

    #endregion
}
