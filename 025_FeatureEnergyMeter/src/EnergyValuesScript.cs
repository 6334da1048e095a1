/*
 * Reads the meter's values from one memory bank as a single 51-byte block starting at address 4,
 * and parses that block into one row of the values table.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class EnergyValuesScript : EnergyValuesBaseScript
{
    private const ushort FEATURE_MB = 0xC803;
    private const byte START_ADDR = 4;
    private const byte LENGTH = 51;

    public EnergyValuesScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            FEATURE_MB
        };
    }

    protected override void RequestValues(NetworkNode node)
    {
        ReadMemoryBank(
            FEATURE_MB,
            START_ADDR,
            LENGTH,
            ParseValues,
            node);
    }

    protected override void ParseValues(CommunicationMessage message)
    {
        // The arguments follow the column order declared in the base constructor. Each slice takes
        // an absolute address, so address 4 with length 6 reads indices 0 to 5, and address 51
        // with length 4 reads indices 47 to 50, the last bytes of the 51-byte block.
        FeatureData[FeatureSet.EnergyMeter.Values].Rows.Add(
            message.Data.SliceBytes(4, 6, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(10, 6, START_ADDR).ReadEnergyCounter(),
            (sbyte)message.Data.SliceBytes(ConstantLookup.pp(18), 1, START_ADDR)[0],
            message.Data.SliceBytes(ConstantLookup.pp(19), 4, START_ADDR).ReadEnergyCounter(),
            (sbyte)message.Data.SliceBytes(ConstantLookup.pp(16), 1, START_ADDR)[0],
            (sbyte)message.Data.SliceBytes(ConstantLookup.pp(15), 1, START_ADDR)[0],
            message.Data.SliceBytes(ConstantLookup.pp(20), 6, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(ConstantLookup.pp(21), 6, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(ConstantLookup.pp(22), 4, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(ConstantLookup.pp(24), 6, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(ConstantLookup.pp(25), 6, START_ADDR).ReadEnergyCounter(),
            message.Data.SliceBytes(51, 4, START_ADDR).ReadEnergyCounter());
    }
}
