using System.Resources;
using Languages.Resources;

namespace FeatureDiagnostics
{
    /// <summary>
    /// The display names and units of the diagnostics values. The texts are those of the
    /// diagnostics strings of the Languages part, so values read here and their export share them;
    /// only the unit Seconds, which that resource lacks, comes from this part's own resource.
    /// </summary>
    internal static class DiagnosticsTextResource
    {
        private static readonly ResourceManager OwnResources = new ResourceManager("FeatureDiagnostics.DiagnosticsTextResource", typeof(DiagnosticsTextResource).Assembly);

        internal static string ControlGearExternalSupplyOverVoltage => MultiOneDiagnosticsStrings.ControlGearExternalSupplyOverVoltage;
        internal static string ControlGearExternalSupplyOverVoltageCounter => MultiOneDiagnosticsStrings.ControlGearExternalSupplyOverVoltageCounter;
        internal static string ControlGearExternalSupplyUnderVoltage => MultiOneDiagnosticsStrings.ControlGearExternalSupplyUnderVoltage;
        internal static string ControlGearExternalSupplyUnderVoltageCounter => MultiOneDiagnosticsStrings.ControlGearExternalSupplyUnderVoltageCounter;
        internal static string ControlGearExternalSupplyVoltage => MultiOneDiagnosticsStrings.ControlGearExternalSupplyVoltage;
        internal static string ControlGearExternalSupplyVoltageFrequency => MultiOneDiagnosticsStrings.ControlGearExternalSupplyVoltageFrequency;
        internal static string ControlGearOperatingTime => MultiOneDiagnosticsStrings.ControlGearOperatingTime;
        internal static string ControlGearOutputCurrentPercent => MultiOneDiagnosticsStrings.ControlGearOutputCurrentPercent;
        internal static string ControlGearOutputPowerLimitation => MultiOneDiagnosticsStrings.ControlGearOutputPowerLimitation;
        internal static string ControlGearOutputPowerLimitationCounter => MultiOneDiagnosticsStrings.ControlGearOutputPowerLimitationCounter;
        internal static string ControlGearOverallFailureCondition => MultiOneDiagnosticsStrings.ControlGearOverallFailureCondition;
        internal static string ControlGearOverallFailureConditionCounter => MultiOneDiagnosticsStrings.ControlGearOverallFailureConditionCounter;
        internal static string ControlGearPowerFactor => MultiOneDiagnosticsStrings.ControlGearPowerFactor;
        internal static string ControlGearStartCounter => MultiOneDiagnosticsStrings.ControlGearStartCounter;
        internal static string ControlGearTemperature => MultiOneDiagnosticsStrings.ControlGearTemperature;
        internal static string ControlGearThermalDeRating => MultiOneDiagnosticsStrings.ControlGearThermalDeRating;
        internal static string ControlGearThermalDeRatingCounter => MultiOneDiagnosticsStrings.ControlGearThermalDeRatingCounter;
        internal static string ControlGearThermalShutdown => MultiOneDiagnosticsStrings.ControlGearThermalShutdown;
        internal static string ControlGearThermalShutdownCounter => MultiOneDiagnosticsStrings.ControlGearThermalShutdownCounter;
        internal static string DriverLightReductionActive => MultiOneDiagnosticsStrings.DriverLightReductionActive;
        internal static string DriverTemperature => MultiOneDiagnosticsStrings.DriverTemperature;
        internal static string HistoryFaultCode => MultiOneDiagnosticsStrings.HistoryFaultCode;
        internal static string LampEmergencyTime => MultiOneDiagnosticsStrings.LampEmergencyTime;
        internal static string LampOnCyclesCount => MultiOneDiagnosticsStrings.LampOnCyclesCount;
        internal static string LampOnTime => MultiOneDiagnosticsStrings.LampOnTime;
        internal static string LampTotalOperationTime => MultiOneDiagnosticsStrings.LampTotalOperationTime;
        internal static string LampVoltageHistogram => MultiOneDiagnosticsStrings.LampVoltageHistogram;
        internal static string LastDurationTestTime => MultiOneDiagnosticsStrings.LastDurationTestTime;
        internal static string LedModuleCurrent => MultiOneDiagnosticsStrings.LedModuleCurrent;
        internal static string LedModuleCurrentHistogram => MultiOneDiagnosticsStrings.LedModuleCurrentHistogram;
        internal static string LedModuleDimLevel => MultiOneDiagnosticsStrings.LedModuleDimLevel;
        internal static string LedModuleTemperature => MultiOneDiagnosticsStrings.LedModuleTemperature;
        internal static string LedModuleVoltage => MultiOneDiagnosticsStrings.LedModuleVoltage;
        internal static string LightSourceCurrent => MultiOneDiagnosticsStrings.LightSourceCurrent;
        internal static string LightSourceOnTime => MultiOneDiagnosticsStrings.LightSourceOnTime;
        internal static string LightSourceOnTimeResettable => MultiOneDiagnosticsStrings.LightSourceOnTimeResettable;
        internal static string LightSourceOpenCircuit => MultiOneDiagnosticsStrings.LightSourceOpenCircuit;
        internal static string LightSourceOpenCircuitCounter => MultiOneDiagnosticsStrings.LightSourceOpenCircuitCounter;
        internal static string LightSourceOverallFailureCondition => MultiOneDiagnosticsStrings.LightSourceOverallFailureCondition;
        internal static string LightSourceOverallFailureConditionCounter => MultiOneDiagnosticsStrings.LightSourceOverallFailureConditionCounter;
        internal static string LightSourceShortCircuit => MultiOneDiagnosticsStrings.LightSourceShortCircuit;
        internal static string LightSourceShortCircuitCounter => MultiOneDiagnosticsStrings.LightSourceShortCircuitCounter;
        internal static string LightSourceStartCounter => MultiOneDiagnosticsStrings.LightSourceStartCounter;
        internal static string LightSourceStartCounterResettable => MultiOneDiagnosticsStrings.LightSourceStartCounterResettable;
        internal static string LightSourceTemperature => MultiOneDiagnosticsStrings.LightSourceTemperature;
        internal static string LightSourceThermalDeRating => MultiOneDiagnosticsStrings.LightSourceThermalDeRating;
        internal static string LightSourceThermalDeRatingCounter => MultiOneDiagnosticsStrings.LightSourceThermalDeRatingCounter;
        internal static string LightSourceThermalShutdown => MultiOneDiagnosticsStrings.LightSourceThermalShutdown;
        internal static string LightSourceThermalShutdownCounter => MultiOneDiagnosticsStrings.LightSourceThermalShutdownCounter;
        internal static string LightSourceVoltage => MultiOneDiagnosticsStrings.LightSourceVoltage;
        internal static string MainsOvervoltageCount => MultiOneDiagnosticsStrings.MainsOvervoltageCount;
        internal static string MainsTooHigh => MultiOneDiagnosticsStrings.MainsTooHigh;
        internal static string MainsTooLow => MultiOneDiagnosticsStrings.MainsTooLow;
        internal static string MainsVoltageHistogram => MultiOneDiagnosticsStrings.MainsVoltageHistogram;
        internal static string MaximumRecordedDriverTemperature => MultiOneDiagnosticsStrings.MaximumRecordedDriverTemperature;
        internal static string MaximumRecordedLedModuleTemperature => MultiOneDiagnosticsStrings.MaximumRecordedLedModuleTemperature;
        internal static string MinimumRecordedDriverTemperature => MultiOneDiagnosticsStrings.MinimumRecordedDriverTemperature;
        internal static string MinimumRecordedLedModuleTemperature => MultiOneDiagnosticsStrings.MinimumRecordedLedModuleTemperature;
        internal static string ModuleLightReductionActive => MultiOneDiagnosticsStrings.ModuleLightReductionActive;
        internal static string ModuleNtcMissing => MultiOneDiagnosticsStrings.ModuleNtcMissing;
        internal static string ModuleOnTime => MultiOneDiagnosticsStrings.ModuleOnTime;
        internal static string ModuleTemperatureTooHigh => MultiOneDiagnosticsStrings.ModuleTemperatureTooHigh;
        internal static string OpenCircuit => MultiOneDiagnosticsStrings.OpenCircuit;
        internal static string PanMotorMoveCount => MultiOneDiagnosticsStrings.PanMotorMoveCount;
        internal static string PanMotorOnTime => MultiOneDiagnosticsStrings.PanMotorOnTime;
        internal static string ShortCircuit => MultiOneDiagnosticsStrings.ShortCircuit;
        internal static string StartFadeUpActive => MultiOneDiagnosticsStrings.StartFadeUpActive;
        internal static string StartupDriverTemperatureHistogram => MultiOneDiagnosticsStrings.StartupDriverTemperatureHistogram;
        internal static string SteadyStateDriverTemperatureHistogram => MultiOneDiagnosticsStrings.SteadyStateDriverTemperatureHistogram;
        internal static string SteadyStateLedModuleTemperatureHistogram => MultiOneDiagnosticsStrings.SteadyStateLedModuleTemperatureHistogram;
        internal static string SystemOnTime => MultiOneDiagnosticsStrings.SystemOnTime;
        internal static string SystemStarts => MultiOneDiagnosticsStrings.SystemStarts;
        internal static string TiltMotorMoveCount => MultiOneDiagnosticsStrings.TiltMotorMoveCount;
        internal static string TiltMotorOnTime => MultiOneDiagnosticsStrings.TiltMotorOnTime;
        internal static string TimeSinceLastDurationTest => MultiOneDiagnosticsStrings.TimeSinceLastDurationTest;
        internal static string TotalNumberOfDischargeCycles => MultiOneDiagnosticsStrings.TotalNumberOfDischargeCycles;
        internal static string ZoomMotorMoveCount => MultiOneDiagnosticsStrings.ZoomMotorMoveCount;
        internal static string ZoomMotorOnTime => MultiOneDiagnosticsStrings.ZoomMotorOnTime;

        /// <summary>
        /// The units the diagnostics values are shown in.
        /// </summary>
        internal static class Unit
        {
            internal static string Amperes => MultiOneDiagnosticsStrings.Amperes;
            internal static string Days => MultiOneDiagnosticsStrings.Days;
            internal static string DegreesCelsius => MultiOneDiagnosticsStrings.DegreesCelsius;
            internal static string Hertz => MultiOneDiagnosticsStrings.Hertz;
            internal static string Hours => MultiOneDiagnosticsStrings.Hours;
            internal static string MilliAmps => MultiOneDiagnosticsStrings.MilliAmps;
            internal static string Minutes => MultiOneDiagnosticsStrings.Minutes;
            internal static string Percent => MultiOneDiagnosticsStrings.Percent;
            internal static string Seconds => OwnResources.GetString("Unit_Seconds", MultiOneDiagnosticsStrings.Culture);
            internal static string Time => MultiOneDiagnosticsStrings.Time;
            internal static string Volts => MultiOneDiagnosticsStrings.Volts;
            internal static string VoltsRms => MultiOneDiagnosticsStrings.VoltsRms;
        }
    }
}
