using System;
using FeatureGenerics;

namespace FeatureEnergyMeter
{
    /// <summary>
    /// A data handler of the energy meter: reads and resets the counters and reports the outcome.
    /// </summary>
    public interface IEnergyMeterDataHandler
    {
        event EventHandler<ResultEventArgs> ActionDone;

        event EventHandler<ResultEventArgs> ResultAvailable;

        void Read();

        void Reset();
    }
}
