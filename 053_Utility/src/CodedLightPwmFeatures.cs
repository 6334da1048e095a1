namespace Utility
{
    /// <summary>
    /// Keys of the Coded Light Pwm feature.
    /// </summary>
    public class CodedLightPwmFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "CodedLightPwm";
        public string LongName => "Coded Light Pwm";
        public string ShortName => "Coded Light Pwm";
        public string PwmDutyCycleValues => "PwmDutyCycleValues";
        public string GetPwmDutyCycleValuesDisplayLongName() => "Pwm Duty Cycle Values";
        public string CalibratedLedCurrent => "CalibratedLedCurrent";
        public string GetCalibratedLedCurrentDisplayLongName() => "Calibrated Led Current";
        public string ReferenceVoltage => "ReferenceVoltage";
        public string GetReferenceVoltageDisplayLongName() => "Reference Voltage";
        public string ConfigurationCrc => "ConfigurationCrc";
        public string GetConfigurationCrcDisplayLongName() => "Configuration Crc";
        public string PwmOffsets10Percent => "PwmOffsets10Percent";
        public string GetPwmOffsets10PercentDisplayLongName() => "Pwm Offsets 10 Percent";
        public string PwmOffsets20Percent => "PwmOffsets20Percent";
        public string GetPwmOffsets20PercentDisplayLongName() => "Pwm Offsets 20 Percent";
        public string PwmOffsets30Percent => "PwmOffsets30Percent";
        public string GetPwmOffsets30PercentDisplayLongName() => "Pwm Offsets 30 Percent";
        public string PwmOffsets40Percent => "PwmOffsets40Percent";
        public string GetPwmOffsets40PercentDisplayLongName() => "Pwm Offsets 40 Percent";
        public string PwmOffsets50Percent => "PwmOffsets50Percent";
        public string GetPwmOffsets50PercentDisplayLongName() => "Pwm Offsets 50 Percent";
        public string PwmOffsets60Percent => "PwmOffsets60Percent";
        public string GetPwmOffsets60PercentDisplayLongName() => "Pwm Offsets 60 Percent";
        public string PwmOffsets70Percent => "PwmOffsets70Percent";
        public string GetPwmOffsets70PercentDisplayLongName() => "Pwm Offsets 70 Percent";
        public string PwmOffsets80Percent => "PwmOffsets80Percent";
        public string GetPwmOffsets80PercentDisplayLongName() => "Pwm Offsets 80 Percent";
        public string PwmOffsets90Percent => "PwmOffsets90Percent";
        public string GetPwmOffsets90PercentDisplayLongName() => "Pwm Offsets 90 Percent";
        public string PwmOffsets100Percent => "PwmOffsets100Percent";
        public string GetPwmOffsets100PercentDisplayLongName() => "Pwm Offsets 100 Percent";
        public string Offset10To50Crc => "Offset10To50Crc";
        public string GetOffset10To50CrcDisplayLongName() => "Offset 10 To 50 Crc";
        public string Offset60To100Crc => "Offset60To100Crc";
        public string GetOffset60To100CrcDisplayLongName() => "Offset 60 To 100 Crc";
        public string PwmOffsetsValues => "PwmOffsetsValues";
        public string GetPwmOffsetsValuesDisplayLongName() => "Pwm Offsets Values";
        public string PwmDutyCycleMode => "PwmDutyCycleMode";
        public string PwmDutyCycleValue => "PwmDutyCycleValue";
        public string PwmOffsetMode => "PwmOffsetMode";
        public string PwmOffset10Percent => "PwmOffset10Percent";
        public string PwmOffset20Percent => "PwmOffset20Percent";
        public string PwmOffset30Percent => "PwmOffset30Percent";
        public string PwmOffset40Percent => "PwmOffset40Percent";
        public string DutyCycle10Percent => "DutyCycle10Percent";
        public string DutyCycle20Percent => "DutyCycle20Percent";
        public string DutyCycle30Percent => "DutyCycle30Percent";
        public string DutyCycle40Percent => "DutyCycle40Percent";
        public string DutyCycle50Percent => "DutyCycle50Percent";
        public string DutyCycle60Percent => "DutyCycle60Percent";
        public string DutyCycle70Percent => "DutyCycle70Percent";
        public string DutyCycle80Percent => "DutyCycle80Percent";
        public string DutyCycle90Percent => "DutyCycle90Percent";
        public string DutyCycle100Percent => "DutyCycle100Percent";
        public string PwmOffsetMinusOne => "PwmOffsetMinusOne";
        public string PwmOffsetMinusH => "PwmOffsetMinusH";
        public string PwmOffsetZero => "PwmOffsetZero";
        public string PwmOffsetPlusH => "PwmOffsetPlusH";
        public string PwmOffsetPlusOne => "PwmOffsetPlusOne";
    }
}
