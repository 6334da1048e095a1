/*
 * Reads one memory bank from a network node and builds two display entries from the reply: a power
 * reading in VA and an energy counter in VAh. Each entry is scaled by its own signed scale byte.
 * ReadEnergy queues the base ReloadEnergyValues, which clears the shared EnergyValues list and
 * then calls RequestEnergyBank. RequestEnergyBank hands ParseEnergyMessage to ReadMemoryBank as
 * the handler for the reply. The handler appends the power entry and then the energy entry, so
 * consumers receive them in that order.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal class ApparentEnergyScript : EnergyMeterScriptBase
{
	#region Constants
	private const ushort ENERGY_MB = 0xcb00;
    /// <summary>
    /// These two unit texts are appended after the prefix from GetUnitText, so the displayed unit
    /// is prefix plus VA or VAh.
    /// </summary>
    private const string APPARENT_ENERGY_UNIT = "VAh";
    private const string APPARENT_POWER_UNIT = "VA";
    private const ulong SIX_BYTE_MAX_RANGE = 281474976710653;
    private const ulong FOUR_BYTE_MAX_RANGE = 4294967293;
    #endregion Constants

    #region Constructor
    public ApparentEnergyScript(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion Constructor

	public override void ReadEnergy(NetworkNode node)
	{
		// The queued delegate does the clear-and-request, so the values stay as they were until
		// the queue runs it.
		QueueAction(delegate
        {
            ReloadEnergyValues(node);
        }, Utility.FeatureSet.DiiAApparentEnergy.Values, ReadWriteStatus.Pending, node);
	}

	protected override void RequestEnergyBank(NetworkNode node)
    {
        // Only the bank address differs from the active-energy script; the length, the other
        // argument and the handler are the same.
        ReadMemoryBank((ushort)ConstantLookup.pp(30), (byte)ConstantLookup.pp(3), (byte)ConstantLookup.pp(17), ParseEnergyMessage, node);
    }

    protected override void ParseEnergyMessage(CommunicationMessage message)
    {
        // Reading the scale byte as sbyte keeps negative scales negative (0xFE gives -2, not 254).
        // The same number drives both the unit prefix and the factor applied to DisplayValue.
        sbyte powerScale = (sbyte)EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(3), ConstantLookup.pp(1), (byte)ConstantLookup.pp(3))[ConstantLookup.pp(0)];
        EnergyMeterValue item = new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.TimeoutMessageText,
            DisplayUnit = EnergyDataConverter.GetUnitText(powerScale) + APPARENT_POWER_UNIT,
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(13), ConstantLookup.pp(8), (byte)ConstantLookup.pp(3))),
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(powerScale)
        };
        ulong? powerValue = item.DisplayValue;
        // If DisplayValue is null, the lifted comparison is false and the entry stays null. If the
        // reading is above the limit, the unit and value are both cleared so no number is shown.
        if (powerValue > (ulong)ConstantLookup.wm(0))
        {
            item.DisplayUnit = string.Empty;
            item.DisplayValue = null;
        }
        item.DisplayNumberOfDecimalDigits = ConstantLookup.pp(0);
        EnergyValues.Add(item);
        // The second entry repeats the same steps on its own scale byte and counter slice, and it
        // is appended after the power entry.
        sbyte energyScale = (sbyte)EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(26), ConstantLookup.pp(1), (byte)ConstantLookup.pp(3))[ConstantLookup.pp(0)];
        EnergyMeterValue item2 = new EnergyMeterValue
        {
            DisplayName = FeatureEnergyMeter.DiiA.Strings.NotFoundMessageText,
            DisplayUnit = EnergyDataConverter.GetUnitText(energyScale) + APPARENT_ENERGY_UNIT,
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, ConstantLookup.pp(17), ConstantLookup.pp(3), (byte)ConstantLookup.pp(3))),
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(energyScale)
        };
        ulong? energyValue = item2.DisplayValue;
        // The counter has its own limit, separate from the one used for the power reading. Above
        // that limit the entry keeps its name but shows no value or unit.
        if (energyValue > (uint)ConstantLookup.pp(2))
        {
            item2.DisplayUnit = string.Empty;
            item2.DisplayValue = null;
        }
        item2.DisplayNumberOfDecimalDigits = ConstantLookup.pp(0);
        EnergyValues.Add(item2);
    }
}
