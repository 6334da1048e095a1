using System.Collections.Generic;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// A view model holding the meter readings prepared for display.
    /// </summary>
    public interface IEnergyMeterValues
    {
        IList<EnergyMeterValue> Values { get; }

        List<EnergyMeterValue> GetValues();
    }
}
