/*
 * Names the driver temperature protection feature, id "TemperatureDriverProtection". It has an
 * Enabled key, start, stop and shutdown dim keys, a dim level, three TMax threshold keys and a
 * Temperature Values key. Four of these have display name methods.
 */
using Utility;

namespace Utility
{
    public class DriverTemperatureProtection : BaseFeatures, IFeatures
    {
        public string FeatureId => "TemperatureDriverProtection";
        public string LongName => "Temperature Protection";
        public string ShortName => "Driver Temp";
        public string Values => "Values";
        public string Enabled => "Enabled";
        public string StartDim => "Start Dim";
        public string StopDim => "Stop Dim";
        /// <summary>
        /// The key "ShutDown" has no space, while GetShutDownDisplayLongName returns "Shut Down".
        /// The other spaced keys here, such as "Start Dim", match their display names.
        /// </summary>
        public string ShutDown => "ShutDown";
        public string DimLevel => "Dim Level";
        public string TMaxStart => "TMax Start";
        public string TMaxStop => "TMax Stop";
        public string TMaxShutdown => "TMax Shutdown";
        public string TemperatureValues => "Temperature Values";

        public string GetStartDimDisplayLongName() => "Start Dim";
        public string GetStopDimDisplayLongName() => "Stop Dim";
        public string GetShutDownDisplayLongName() => "Shut Down";
        public string GetTemperatureValuesDisplayLongName() => "Temperature Values";
    }
}
