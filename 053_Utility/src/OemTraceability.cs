namespace Utility
{
    /// <summary>
    /// Keys of the Oem Traceability feature.
    /// </summary>
    public class OemTraceability : BaseFeatures, IFeatures
    {
        public string FeatureId => "OemTraceability";
        public string LongName => "Oem Traceability";
        public string ShortName => "Oem Traceability";
        public string OemGtin => "OemGtin";
        public string GetOemGtinDisplayLongName() => "Oem Gtin";
        public string OemIdentificationNumber => "OemIdentificationNumber";
        public string GetOemIdentificationNumberDisplayLongName() => "Oem Identification Number";
        public string FormatIdentifier => "FormatIdentifier";
        public string GetOemFormatIdentifierDisplayLongName() => "Oem Format Identifier";
        public string AdditionalInfo => "AdditionalInfo";
        public string GetOemAdditionalInfoDisplayLongName() => "Oem Additional Info";
        public string UseDeviceUid => "UseDeviceUid";
        public string GetUseDeviceUidDisplayLongName() => "Use Device Uid";
        public string UseDynamicDateIndicator => "UseDynamicDateIndicator";
        public string CCTPart209 => "CCTPart209";
        public string LuminaireColor => "LuminaireColor";
        public string LuminaireDateOfManufacture => "LuminaireDateOfManufacture";
        public string LuminaireManufacturerName => "LuminaireManufacturerName";
        public string LuminaireStyle => "LuminaireStyle";
        public string NominalInputPower => "NominalInputPower";
        public string MinAcMainsVoltage => "MinAcMainsVoltage";
        public string MaxAcMainsVoltage => "MaxAcMainsVoltage";
        public string PowerMinDimLevel => "PowerMinDimLevel";
        public string InputPowerAtNominalInputPower => "InputPowerAtNominalInputPower";
        public string InputPowerAtPhysicalMinLevel => "InputPowerAtPhysicalMinLevel";
        public string DaliDimLevelPfZeroDotNine => "DaliDimLevelPfZeroDotNine";
        public string DaliDimLevelPfZeroDotEight => "DaliDimLevelPfZeroDotEight";
        public string DaliDimLevelPfZeroDotSeven => "DaliDimLevelPfZeroDotSeven";
        public string LuminaireLightSource => "LuminaireLightSource";
        public string LuminaireColorCode => "LuminaireColorCode";
        public string NominalLightOutput => "NominalLightOutput";
        public string Cct => "Cct";
        public string Cri => "Cri";
        public string DistributionType => "DistributionType";
        public string LightDistribution => "LightDistribution";
        public string IndependentOccupancySensorPresent => "IndependentOccupancySensorPresent";
        public string ZenmetixDevicePresent => "ZenmetixDevicePresent";
        public string ServiceTag => "ServiceTag";
        public string LuminaireDesignation => "LuminaireDesignation";
        public string LuminaireIdentification => "LuminaireIdentification";
        public string OemName => "OemName";
        public string CustomerStockingNumber => "CustomerStockingNumber";
        public string LampCurrentAt100ArcPower => "LampCurrentAt100ArcPower";
        public string FreeUseCharacters => "FreeUseCharacters";
    }
}
