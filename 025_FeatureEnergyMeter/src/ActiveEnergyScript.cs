/*
 * Reads one memory bank from a network node and turns the reply into two display entries: a power
 * reading in W and an energy counter in Wh. Each entry gets its unit prefix and scale factor from
 * its own signed scale byte in the reply. ReadEnergy queues an action that calls the base
 * ReloadEnergyValues, which clears the shared EnergyValues list and then calls RequestEnergyBank.
 * RequestEnergyBank reads the bank with ParseEnergyMessage as the handler, and that handler
 * appends the power entry and then the energy entry.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class ActiveEnergyScript : EnergyMeterScriptBase
{
    #region Constants
    private const ushort ENERGY_MB = 0xCA00;
    private const ulong SIX_BYTE_MAX_RANGE = 281474976710653;
    private const ulong FOUR_BYTE_MAX_RANGE = 4294967293;
    #endregion Constants

    #region Constructor
    public ActiveEnergyScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion Constructor

    public override void ReadEnergy(NetworkNode node)
    {
        // Nothing is read at this point. The delegate, which clears old values before requesting
        // the bank, runs only when the queued action is executed.
        QueueAction(delegate
        {
            ReloadEnergyValues(node);
        }, Utility.FeatureSet.DiiAActiveEnergy.Values, ReadWriteStatus.Pending, node);
    }

    protected override void RequestEnergyBank(NetworkNode node)
    {
        // ParseEnergyMessage is passed as the handler, so entries reach EnergyValues only when
        // this bank read delivers its message.
        ReadMemoryBank((ushort)ConstantLookup.pp(29), (byte)ConstantLookup.pp(3), (byte)ConstantLookup.pp(17), ParseEnergyMessage, node);
    }

    protected override void ParseEnergyMessage(CommunicationMessage message)
    {
        // The cast to sbyte keeps the sign of the scale byte, so a stored 0xFD becomes -3 rather
        // than 253. That one value picks both the unit prefix and the DisplayValueFactor, which
        // keeps the two consistent.
        sbyte powerScale = (sbyte)EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(3), ConstantLookup.pp(1), (byte)ConstantLookup.pp(3))[ConstantLookup.pp(0)];
        EnergyMeterValue item = new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.MeterStatusText,
            DisplayUnit = EnergyDataConverter.GetUnitText(powerScale) + "W",
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(13), ConstantLookup.pp(8), (byte)ConstantLookup.pp(3))),
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(powerScale)
        };
        ulong? powerValue = item.DisplayValue;
        // This is a lifted comparison on ulong?, so a null DisplayValue compares false and stays
        // null. A reading above the limit has both unit and value cleared, so it shows as no value
        // instead of a number.
        if (powerValue > (ulong)ConstantLookup.wm(0))
        {
            item.DisplayUnit = string.Empty;
            item.DisplayValue = null;
        }
        item.DisplayNumberOfDecimalDigits = ConstantLookup.pp(0);
        EnergyValues.Add(item);
        // The energy entry follows the same steps with its own scale byte and counter slice.
        // Because it is added after the power entry, EnergyValues ends up holding power first and
        // energy second.
        sbyte energyScale = (sbyte)EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(26), ConstantLookup.pp(1), (byte)ConstantLookup.pp(3))[ConstantLookup.pp(0)];
        EnergyMeterValue item2 = new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.ErrorMessageText,
            DisplayUnit = EnergyDataConverter.GetUnitText(energyScale) + "Wh",
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(17), ConstantLookup.pp(3), (byte)ConstantLookup.pp(3))),
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(energyScale)
        };
        ulong? energyValue = item2.DisplayValue;
        // The energy counter is checked against a different limit from the one used for the power
        // reading.
        if (energyValue > (uint)ConstantLookup.pp(2))
        {
            item2.DisplayUnit = string.Empty;
            item2.DisplayValue = null;
        }
        item2.DisplayNumberOfDecimalDigits = ConstantLookup.pp(0);
        EnergyValues.Add(item2);
    }
}
