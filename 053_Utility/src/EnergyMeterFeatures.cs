namespace Utility
{
    /// <summary>
    /// Keys of the Energy Meter feature.
    /// </summary>
    public class EnergyMeterFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "EnergyMeter";
        public string LongName => "Energy Meter";
        public string ShortName => "Energy Meter";
        public string ResetEnabled => "ResetEnabled";
        public string Values => "Values";
        public string EnergyConsumedTotal => "EnergyConsumedTotal";
        public string EnergyConsumed => "EnergyConsumed";
        public string ActualPowerConsumption => "ActualPowerConsumption";
        public string UnitOfEnergyConsumed => "UnitOfEnergyConsumed";
        public string UnitOfEnergyConsumedTotal => "UnitOfEnergyConsumedTotal";
        public string ActiveEnergy => "ActiveEnergy";
        public string ActiveEnergyResettable => "ActiveEnergyResettable";
        public string UnitForPower => "UnitForPower";
        public string ActivePower => "ActivePower";
        public string UnitForEnergy => "UnitForEnergy";
        public string UnitForEnergyResettable => "UnitForEnergyResettable";
        public string ApparentEnergy => "ApparentEnergy";
        public string ApparentEnergyResettable => "ApparentEnergyResettable";
        public string ApparentPower => "ApparentPower";
        public string ActiveEnergyLoadside => "ActiveEnergyLoadside";
        public string ActiveEnergyLoadsideResettable => "ActiveEnergyLoadsideResettable";
        public string ActivePowerLoadside => "ActivePowerLoadside";
    }
}
