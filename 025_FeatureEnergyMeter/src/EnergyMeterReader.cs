using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using static Utility.FeatureSet;
using FeatureEnergyMeter;
using FeatureEnergyMeter.DiiA;
using Strings = FeatureEnergyMeter.DiiA.Strings;


/// <summary>
/// Class that reads the energy values of a DiiA device.
/// </summary>
internal class EnergyMeterReader : EnergyMeterScriptBase
{
    #region Constants

    const ushort ENERGY_MB = 0xCC00;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">Comm manager.</param>
    public EnergyMeterReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Queues reading of the energy meter values.
    /// </summary>
    /// <param name="node"></param>
    public override void ReadEnergy(NetworkNode node)
    {
        QueueAction(() => ReloadEnergyValues(node), DiiALoadSideEnergy.Values, ReadWriteStatus.Lock, node);
    }


    /// <summary>
    /// Requests the energy memory bank from node
    /// </summary>
    /// <param name="node"></param>
    protected override void RequestEnergyBank(NetworkNode node)
    {
        int characteristicLength = 12;
        ReadMemoryBank(ENERGY_MB, 00, (byte)characteristicLength, ParseEnergyMessage, node);
    }

    /// <summary>
    /// Processes the response messages from memory bank
    /// </summary>
    /// <param name="message"></param>
    protected override void ParseEnergyMessage(CommunicationMessage message)
    {
        sbyte voltageExponent = (sbyte)EnergyDataConverter.SliceBytes(message.Data, 00, 01, 8)[0];

        EnergyValues.Add(new EnergyMeterValue
        {
            DisplayName = Strings.FirstMeterName,
            DisplayUnit = EnergyDataConverter.GetUnitText(voltageExponent) + "V",
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, 13, 02, 8)),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(voltageExponent)
        });

        sbyte currentRMSExponent = (sbyte)EnergyDataConverter.SliceBytes(message.Data, 26, 01, 8)[0];

        EnergyValues.Add(new EnergyMeterValue
        {
            DisplayName = Strings.SecondMeterName,
            DisplayUnit = EnergyDataConverter.GetUnitText(currentRMSExponent) + "A",
            DisplayValue = EnergyDataConverter.ReadEnergyCounter(EnergyDataConverter.SliceBytes(message.Data, 17, 03, 8)),
            DisplayNumberOfDecimalDigits = 0,
            DisplayValueFactor = EnergyDataConverter.GetScaleFactor(currentRMSExponent)
        });
    }

    #endregion
}
