/*
 * Holds an OEM traceability feature as a dictionary of typed parameters keyed by OemTraceability
 * names, with properties that cast entries out of that dictionary. The public constructor runs in
 * a fixed order: it builds the dictionary, seeds each parameter's Value, Max and Min, wires the
 * OemValidationHelper delegates, and attaches a boundary callback to FormatIdentifier. The private
 * copy constructor rebuilds the dictionary before base.Copy fills it. When the callback runs, the
 * current FormatIdentifier value together with FeatureVersion chooses the AdditionalInfo length
 * limit and the Cct and NominalLightOutput maxima. SupportedContentFormat, AdditionalInfoLength
 * and HasUseDeviceUid live outside the dictionary, so Clone and Copy carry them over by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using static Utility.FeatureSet;
using FeatureGenerics.Validator;

namespace FeatureOemTraceability
{
    public class OemTraceabilityViewModelData : FeatureViewModel
    {
        #region ADDITIONAL INFO CONSTANTS
        /// <summary>
        /// Maximum lengths for AdditionalInfo, read as FORMAT_&lt;format
        /// identifier&gt;_..._VERSION_&lt;FeatureVersion&gt;. They are strings because they are
        /// assigned to the string-typed AdditionalInfo.Max. For formats 0, 1, 3 and 200, the
        /// version-5 values repeat version 3 and the version-6 values repeat version 4. Formats 4
        /// and 5 have only version-6 entries.
        /// </summary>
        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1 = "42";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_1 = "11";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_2 = "81";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_2 = "50";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_3 = "101";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_3 = "70";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_3 = "0";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_3 = "20";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_4 = "236";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_4 = "205";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_4 = "135";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_4 = "155";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_5 = "101";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_5 = "70";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_5 = "0";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_5 = "20";

        private const string ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_6 = "236";
        private const string ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_6 = "205";
        private const string ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_6 = "135";
        private const string ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_6 = "155";
        private const string ADDITIONAL_INFO_FORMAT_4_MAX_LENGTH_VERSION_6 = "111";
        private const string ADDITIONAL_INFO_FORMAT_5_MAX_LENGTH_VERSION_6 = "53";
        #endregion

        #region CCT CONSTANTS
        /// <summary>
        /// Cct upper limits: formats 3, 4 and 5 raise Cct.Max to 17000, and formats 0, 1 and 200
        /// set it back to 10000.
        /// </summary>
        private const int CCT_DEFAULT_MAX_VALUE = 10000;
        private const int CCT_FORMAT_3_MAX_VALUE = 17000;
        private const int CCT_PART_209_MASK = 0xFFFE;
        #endregion

        #region NOMINAL LIGHT OUTPUT CONSTANTS
        /// <summary>
        /// Both constants hold the same value, so moving between the default and the format-3
        /// limits leaves NominalLightOutput.Max numerically unchanged.
        /// </summary>
        private const int NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE = 16777215;
        private const int NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE = 16777215;
        #endregion

        /// <summary>
        /// SupportedContentFormat is seeded with this identifier, and the FormatIdentifier setter
        /// falls back to it. UpdateBoundariesOfMultipleParameters treats it as format 0.
        /// </summary>
        private const ushort DEFAULT_FORMAT_IDENTIFIER = 0;
        /// <summary>
        /// The order of these calls matters. The dictionary must exist before
        /// InitializeParameterValidator reads the typed properties. That method then seeds
        /// SupportedContentFormat before taking FormatIdentifier's limits from its keys.
        /// </summary>
        public OemTraceabilityViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            InitializeParameterValidator();
            // The copy constructor assigns the same pair of delegates, so a clone validates and
            // corrects in the same way as its source.
            ValidateModelDelegate = OemValidationHelper.ValidateViewModel;
            CorrectModelDelegate = OemValidationHelper.ValidateFields;
            // This repeats the hook made at the end of InitializeParameterValidator; assigning the
            // same delegate a second time changes nothing.
            InitializeUpdateBoundaries();
        }

        /// <summary>
        /// Builds a clone. It copies the three plain properties, creates a fresh parameter
        /// dictionary and hooks its boundary callback, then lets base.Copy bring over the parameter
        /// state. InitializeParameterValidator does not run here, so no defaults are seeded.
        /// </summary>
        private OemTraceabilityViewModelData(OemTraceabilityViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = OemValidationHelper.ValidateViewModel;
            CorrectModelDelegate = OemValidationHelper.ValidateFields;
            // This assigns the reference, so the clone and its source share one
            // SupportedContentFormat dictionary, and a key added through either is seen by both.
            SupportedContentFormat = model.SupportedContentFormat;
            AdditionalInfoLength = model.AdditionalInfoLength;
            HasUseDeviceUid = model.HasUseDeviceUid;
            // The dictionary must be rebuilt before base.Copy, because
            // InitializeParameterDictionary replaces Parameters wholesale and would discard
            // anything copied earlier.
            InitializeParameterDictionary();
            InitializeUpdateBoundaries();
            base.Copy(model);
        }
        /// <summary>
        /// Holds the format identifiers the FormatIdentifier setter accepts. It starts with only
        /// key 0, and the setter's fallback needs key 0 to stay present.
        /// </summary>
        public Dictionary<ushort, string> SupportedContentFormat { get; set; }
        /// <summary>
        /// Starts at 42, parsed from the format-0 version-1 constant.
        /// UpdateBoundariesOfMultipleParameters changes AdditionalInfo.Max but does not touch this
        /// value.
        /// </summary>
        public int AdditionalInfoLength { get; set; }
        /// <summary>
        /// Starts false. It is copied by Clone and Copy and is compared in
        /// EqualsViewModelFromDevice before any parameter.
        /// </summary>
        public bool HasUseDeviceUid { get; set; }
        /// <summary>
        /// Each typed property indexes Parameters directly. A name missing from
        /// InitializeParameterDictionary throws KeyNotFoundException, and a generic type that
        /// differs from the registered one throws InvalidCastException on access.
        /// </summary>
        public Parameter<string> Gtin => (Parameter<string>)Parameters[OemTraceability.OemGtin];
        public Parameter<string> IdentificationNumber => (Parameter<string>)Parameters[OemTraceability.OemIdentificationNumber];
        /// <summary>
        /// The setter keeps the existing Parameter object and writes only its Value, so the
        /// UpdateBoundaries callback attached to that object stays in place.
        /// </summary>
        public Parameter<ushort> FormatIdentifier
        {
            get
            {
                return (Parameter<ushort>)Parameters[OemTraceability.FormatIdentifier];
            }

            set
            {
                var parameter = (Parameter<ushort>)Parameters[OemTraceability.FormatIdentifier];

                // An unsupported identifier falls back to format 0. For example, with only the
                // seeded key 0, assigning a parameter whose Value is 3 stores 0. A null argument
                // throws NullReferenceException, and First throws InvalidOperationException if key
                // 0 has been removed.
                if (!SupportedContentFormat.ContainsKey(value.Value))
                {
                    parameter.Value = SupportedContentFormat.Keys.First(key => key == DEFAULT_FORMAT_IDENTIFIER);
                }
                else
                {
                    parameter.Value = value.Value;
                }
            }
        }
        public Parameter<string> AdditionalInfo => (Parameter<string>)Parameters[OemTraceability.AdditionalInfo];
        public Parameter<string> LuminaireColor => (Parameter<string>)Parameters[OemTraceability.LuminaireColor];
        public Parameter<bool> UseDeviceUid => (Parameter<bool>)Parameters[OemTraceability.UseDeviceUid];
        public Parameter<string> LuminaireDateOfManufacture => (Parameter<string>)Parameters[OemTraceability.LuminaireDateOfManufacture];
        public Parameter<bool> UseDynamicDateIndicator => (Parameter<bool>)Parameters[OemTraceability.UseDynamicDateIndicator];
        public Parameter<string> LuminaireManufacturerName => (Parameter<string>)Parameters[OemTraceability.LuminaireManufacturerName];
        public Parameter<string> LuminaireStyle => (Parameter<string>)Parameters[OemTraceability.LuminaireStyle];
        public Parameter<int> NominalInputPower => (Parameter<int>)Parameters[OemTraceability.NominalInputPower];
        public Parameter<int> MinAcMainsVoltage => (Parameter<int>)Parameters[OemTraceability.MinAcMainsVoltage];
        public Parameter<int> MaxAcMainsVoltage => (Parameter<int>)Parameters[OemTraceability.MaxAcMainsVoltage];
        public Parameter<int> PowerMinDimLevel => (Parameter<int>)Parameters[OemTraceability.PowerMinDimLevel];
        public Parameter<int> InputPowerAtNominalInputPower => (Parameter<int>)Parameters[OemTraceability.InputPowerAtNominalInputPower];
        public Parameter<int> InputPowerAtPhysicalMinLevel => (Parameter<int>)Parameters[OemTraceability.InputPowerAtPhysicalMinLevel];
        public Parameter<int> DaliDimLevelPfZeroDotNine => (Parameter<int>)Parameters[OemTraceability.DaliDimLevelPfZeroDotNine];
        public Parameter<int> DaliDimLevelPfZeroDotEight => (Parameter<int>)Parameters[OemTraceability.DaliDimLevelPfZeroDotEight];
        public Parameter<int> DaliDimLevelPfZeroDotSeven => (Parameter<int>)Parameters[OemTraceability.DaliDimLevelPfZeroDotSeven];
        public Parameter<int> LuminaireLightSource => (Parameter<int>)Parameters[OemTraceability.LuminaireLightSource];
        public Parameter<int> LuminaireColorCode => (Parameter<int>)Parameters[OemTraceability.LuminaireColorCode];
        public Parameter<int> NominalLightOutput => (Parameter<int>)Parameters[OemTraceability.NominalLightOutput];
        public Parameter<int> Cct => (Parameter<int>)Parameters[OemTraceability.Cct];
        public Parameter<int> Cri => (Parameter<int>)Parameters[OemTraceability.Cri];
        public Parameter<int> DistributionType => (Parameter<int>)Parameters[OemTraceability.DistributionType];
        public Parameter<string> LightDistribution => (Parameter<string>)Parameters[OemTraceability.LightDistribution];
        public Parameter<bool> IndependentOccupancySensorPresent => (Parameter<bool>)Parameters[OemTraceability.IndependentOccupancySensorPresent];
        public Parameter<bool> ZenmetixDevicePresent => (Parameter<bool>)Parameters[OemTraceability.ZenmetixDevicePresent];
        public Parameter<string> ServiceTag => (Parameter<string>)Parameters[OemTraceability.ServiceTag];
        public Parameter<string> LuminaireDesignation => (Parameter<string>)Parameters[OemTraceability.LuminaireDesignation];
        public Parameter<string> LuminaireIdentification => (Parameter<string>)Parameters[OemTraceability.LuminaireIdentification];
        public Parameter<string> OemName => (Parameter<string>)Parameters[OemTraceability.OemName];
        public Parameter<string> CustomerStockingNumber => (Parameter<string>)Parameters[OemTraceability.CustomerStockingNumber];
        public Parameter<int> LampCurrentAt100ArcPower => (Parameter<int>)Parameters[OemTraceability.LampCurrentAt100ArcPower];
        public Parameter<string> FreeUseCharacters => (Parameter<string>)Parameters[OemTraceability.FreeUseCharacters];
        /// <summary>
        /// Goes through the private copy constructor, so the clone gets its own parameter
        /// dictionary instead of sharing this one.
        /// </summary>
        public override object Clone()
        {
            return new OemTraceabilityViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unlike Clone, this copies into the existing instance, so its Parameter objects and
            // the callback hooked on FormatIdentifier are kept.
            var other = model as OemTraceabilityViewModelData;

            // A null model and a different FeatureViewModel subtype both end here, because the
            // as-cast yields null for either.
            if (other == null)
            {
                throw new ArgumentException(Strings.Cast + nameof(OemTraceabilityViewModelData));
            }

            // These are plain assignments, so SupportedContentFormat becomes the same dictionary
            // object the other model holds.
            SupportedContentFormat = other.SupportedContentFormat;
            AdditionalInfoLength = other.AdditionalInfoLength;
            HasUseDeviceUid = other.HasUseDeviceUid;
            base.Copy(model);
            // Raised only after the plain properties and base.Copy have both run; the false
            // argument is passed through to the base class.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares in stages and returns as soon as a stage fails. The first stage covers
        /// FeatureVersion, HasEnabled, and FeatureEnabled when compareEnable is set. Only with
        /// compareConfiguration set does it go on to HasUseDeviceUid and then to the parameters. A
        /// null model or one of another type gives false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherCast = other as OemTraceabilityViewModelData;
            if (otherCast == null)
            {
                return false;
            }

            var equals = FeatureVersion == otherCast.FeatureVersion;
            equals &= HasEnabled == otherCast.HasEnabled;
            if (compareEnable)
            {
                equals &= FeatureEnabled == otherCast.FeatureEnabled;
            }

            // With compareConfiguration false, no parameter is compared, so two models with
            // different values still count as equal here.
            if (!compareConfiguration)
            {
                return equals;
            }

            // Returning here skips the parameter comparison once the header fields already differ.
            if (!equals)
            {
                return equals;
            }

            equals &= HasUseDeviceUid == otherCast.HasUseDeviceUid;

            if (!equals)
            {
                return equals;
            }

            // This list holds at most one name, so its Any check below is equivalent to testing
            // UseDynamicDateIndicator.
            var excludeParametersNamesList = new List<string>();

            // Only this instance's flag is read. When it is true, LuminaireDateOfManufacture is
            // left out and ParametersAreEqualExcept is used instead of EqualsWithParams. For
            // example, two models that differ only in manufacture date compare equal while this
            // model has dynamic dating on.
            if (UseDynamicDateIndicator.Value)
            {
                excludeParametersNamesList.Add(OemTraceability.LuminaireDateOfManufacture);
            }

            equals &= excludeParametersNamesList.Any() ?
                      ParametersAreEqualExcept(excludeParametersNamesList, otherCast) :
                      EqualsWithParams(otherCast, compareEnable, compareConfiguration);

            return equals;
        }

        /// <summary>
        /// Sealed, since the constructors call it. It replaces Parameters with a new dictionary,
        /// dropping earlier parameter objects and any callback hooked on them, which is why
        /// InitializeUpdateBoundaries runs after it.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Keys must be distinct, because the collection initializer calls Add, which throws
            // ArgumentException on a repeated key. Each entry's generic type must match the cast
            // in its typed property.
            Dictionary<string, Parameter> parameterDictionary = new Dictionary<string, Parameter>
            {
                { OemTraceability.OemGtin, new Parameter<string>(OemTraceability.OemGtin, Strings.ViewModel_HexType, canClip: false, maskValue: (ulong)ViewModelRebootMask.NotSet, checkMaskMinus1: false) },
                { OemTraceability.UseDeviceUid, new Parameter<bool>(OemTraceability.UseDeviceUid, string.Empty) },
                { OemTraceability.LuminaireDateOfManufacture, new Parameter<string>(OemTraceability.LuminaireDateOfManufacture, string.Empty) { Unit = FeatureGenericStrings.ViewModel_YYWW } },
                { OemTraceability.UseDynamicDateIndicator, new Parameter<bool>(OemTraceability.UseDynamicDateIndicator, string.Empty) },
                { OemTraceability.LuminaireManufacturerName, new Parameter<string>(OemTraceability.LuminaireManufacturerName, string.Empty) },
                { OemTraceability.LuminaireStyle, new Parameter<string>(OemTraceability.LuminaireStyle, string.Empty) },
                { OemTraceability.OemIdentificationNumber, new Parameter<string>(OemTraceability.OemIdentificationNumber, Strings.ViewModel_HexType, canClip: false, ulong.MaxValue, checkMaskMinus1: false) },
                { OemTraceability.FormatIdentifier, new Parameter<ushort>(OemTraceability.FormatIdentifier, Strings.ViewModel_AsciiType) },
                { OemTraceability.AdditionalInfo, new Parameter<string>(OemTraceability.AdditionalInfo, Strings.ViewModel_DecimalType) },
                { OemTraceability.LuminaireColor, new Parameter<string>(OemTraceability.LuminaireColor, Strings.ViewModel_AsciiType) },

                { OemTraceability.NominalInputPower, new Parameter<int>(OemTraceability.NominalInputPower, string.Empty, canClip: false) { Unit = FeatureGenericStrings.ViewModel_Watts} },
                { OemTraceability.MinAcMainsVoltage, new Parameter<int>(OemTraceability.MinAcMainsVoltage, string.Empty, canClip: false) { Unit = FeatureGenericStrings.ViewModel_Volts} },
                { OemTraceability.MaxAcMainsVoltage, new Parameter<int>(OemTraceability.MaxAcMainsVoltage, string.Empty, canClip: false) { Unit = FeatureGenericStrings.ViewModel_Volts} },
                { OemTraceability.PowerMinDimLevel, new Parameter<int>(OemTraceability.PowerMinDimLevel, string.Empty, canClip: false) {Unit = FeatureGenericStrings.ViewModel_Watts} },
                { OemTraceability.InputPowerAtNominalInputPower, new Parameter<int>(OemTraceability.InputPowerAtNominalInputPower, string.Empty, canClip: false) {Unit = FeatureGenericStrings.ViewModel_Percentage} },
                { OemTraceability.InputPowerAtPhysicalMinLevel, new Parameter<int>(OemTraceability.InputPowerAtPhysicalMinLevel, string.Empty, canClip: false) {Unit = FeatureGenericStrings.ViewModel_Percentage } },
                { OemTraceability.DaliDimLevelPfZeroDotNine, new Parameter<int>(OemTraceability.DaliDimLevelPfZeroDotNine, string.Empty, canClip: false) },
                { OemTraceability.DaliDimLevelPfZeroDotEight, new Parameter<int>(OemTraceability.DaliDimLevelPfZeroDotEight, string.Empty, canClip: false) },
                { OemTraceability.DaliDimLevelPfZeroDotSeven, new Parameter<int>(OemTraceability.DaliDimLevelPfZeroDotSeven, string.Empty, canClip: false) },
                { OemTraceability.LuminaireLightSource, new Parameter<int>(OemTraceability.LuminaireLightSource, string.Empty, canClip: false) },
                { OemTraceability.LuminaireColorCode, new Parameter<int>(OemTraceability.LuminaireColorCode, Strings.ViewModel_AsciiType, canClip: false) },
                { OemTraceability.NominalLightOutput, new Parameter<int>(OemTraceability.NominalLightOutput, string.Empty, canClip: false) {Unit = FeatureGenericStrings.ViewModel_Lumens} },
                { OemTraceability.Cct, new Parameter<int>(OemTraceability.Cct, string.Empty, canClip: false, checkMaskMinus1: true) {Unit = FeatureGenericStrings.ViewModel_Kelvin} },

                { OemTraceability.Cri, new Parameter<int>(OemTraceability.Cri, string.Empty, canClip: false) },
                { OemTraceability.DistributionType, new Parameter<int>(OemTraceability.DistributionType, string.Empty, canClip: false) },
                { OemTraceability.LightDistribution, new Parameter<string>(OemTraceability.LightDistribution, string.Empty) },
                { OemTraceability.IndependentOccupancySensorPresent, new Parameter<bool>(OemTraceability.IndependentOccupancySensorPresent, string.Empty) },
                { OemTraceability.ZenmetixDevicePresent, new Parameter<bool>(OemTraceability.ZenmetixDevicePresent, string.Empty) },
                { OemTraceability.ServiceTag, new Parameter<string>(OemTraceability.ServiceTag, string.Empty) },
                { OemTraceability.LuminaireDesignation, new Parameter<string>(OemTraceability.LuminaireDesignation, string.Empty) },
                { OemTraceability.LuminaireIdentification, new Parameter<string>(OemTraceability.LuminaireIdentification, string.Empty) },
                { OemTraceability.OemName, new Parameter<string>(OemTraceability.OemName, string.Empty) },
                { OemTraceability.CustomerStockingNumber, new Parameter<string>(OemTraceability.CustomerStockingNumber, string.Empty) },
                { OemTraceability.LampCurrentAt100ArcPower, new Parameter<int>(OemTraceability.LampCurrentAt100ArcPower, string.Empty, canClip: false) },
                { OemTraceability.FreeUseCharacters, new Parameter<string>(OemTraceability.FreeUseCharacters, string.Empty) }
            };

            Parameters = parameterDictionary;
        }

        /// <summary>
        /// Seeds the plain properties first, then each parameter's Value, Max and Min.
        /// SupportedContentFormat must be set before FormatIdentifier because FormatIdentifier's
        /// limits and value are derived from its keys.
        /// </summary>
        private void InitializeParameterValidator()
        {
            HasUseDeviceUid = false;

            SupportedContentFormat = new Dictionary<ushort, string> { { DEFAULT_FORMAT_IDENTIFIER, string.Empty } };
            // int.Parse of the constant gives 42, matching the initial AdditionalInfo.Max set
            // below.
            AdditionalInfoLength = int.Parse(ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1);

            Gtin.Max = "FFFFFFFFFFFFFF";
            Gtin.Min = "0001030000000000";
            Gtin.Value = string.Empty;

            UseDeviceUid.Min = false;
            UseDeviceUid.Max = true;
            UseDeviceUid.Value = false;

            LuminaireDateOfManufacture.Value = string.Empty;
            LuminaireDateOfManufacture.Max = "FFFF";
            LuminaireDateOfManufacture.Min = "0000";

            UseDynamicDateIndicator.Value = false;
            UseDynamicDateIndicator.Max = true;
            UseDynamicDateIndicator.Min = false;

            LuminaireManufacturerName.Value = string.Empty;
            LuminaireManufacturerName.Max = string.Empty;
            LuminaireManufacturerName.Min = "0000";

            LuminaireStyle.Value = string.Empty;
            LuminaireStyle.Max = string.Empty;
            LuminaireStyle.Min = "0000";

            IdentificationNumber.Max = "FFFFFFFFFF";
            IdentificationNumber.Min = "0000000000";
            IdentificationNumber.Value = "0000000000";

            // Keys.Max and Keys.Min throw on an empty dictionary; here the only key is 0, so Max,
            // Min and Value all come out 0. Value is written on the parameter directly, so the
            // FormatIdentifier setter's fallback does not run.
            FormatIdentifier.Max = SupportedContentFormat.Keys.Max();
            FormatIdentifier.Min = SupportedContentFormat.Keys.Min();
            FormatIdentifier.Value = SupportedContentFormat.Keys.Min();

            AdditionalInfo.Value = string.Empty;
            // Starts at the format-0 version-1 limit whatever FeatureVersion is. A
            // version-specific limit is picked only when the boundary callback runs.
            AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1;
            AdditionalInfo.Min = "0000000000000000";

            LuminaireColor.Value = string.Empty;
            LuminaireColor.Max = "FFFF";
            LuminaireColor.Min = "0000";

            ServiceTag.Value = string.Empty;
            ServiceTag.Max = string.Empty;
            ServiceTag.Min = "0000";

            LuminaireDesignation.Value = string.Empty;
            LuminaireDesignation.Max = "FFFFFFFF";
            LuminaireDesignation.Min = "0000";

            NominalInputPower.Value = 255;
            NominalInputPower.Max = 255;
            NominalInputPower.Min = 0;

            MinAcMainsVoltage.Value = 255;
            MinAcMainsVoltage.Max = 250;
            MinAcMainsVoltage.Min = 10;

            MaxAcMainsVoltage.Value = 255;
            MaxAcMainsVoltage.Max = 250;
            MaxAcMainsVoltage.Min = 10;

            PowerMinDimLevel.Value = 255;
            PowerMinDimLevel.Max = 255;
            PowerMinDimLevel.Min = 0;

            InputPowerAtNominalInputPower.Value = 0;
            InputPowerAtNominalInputPower.Max = 100;
            InputPowerAtNominalInputPower.Min = 0;

            InputPowerAtPhysicalMinLevel.Value = 0;
            InputPowerAtPhysicalMinLevel.Max = 100;
            InputPowerAtPhysicalMinLevel.Min = 0;

            DaliDimLevelPfZeroDotNine.Value = 0;
            DaliDimLevelPfZeroDotNine.Max = 100;
            DaliDimLevelPfZeroDotNine.Min = 0;

            DaliDimLevelPfZeroDotEight.Value = 0;
            DaliDimLevelPfZeroDotEight.Max = 100;
            DaliDimLevelPfZeroDotEight.Min = 0;

            DaliDimLevelPfZeroDotSeven.Value = 0;
            DaliDimLevelPfZeroDotSeven.Max = 100;
            DaliDimLevelPfZeroDotSeven.Min = 0;

            LuminaireLightSource.Value = 0;
            LuminaireLightSource.Max = 3;
            LuminaireLightSource.Min = 0;

            LuminaireColorCode.Value = 0;
            LuminaireColorCode.Max = 3;
            LuminaireColorCode.Min = 0;

            NominalLightOutput.Value = NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE;
            NominalLightOutput.Min = 0;

            Cct.Value = 255;
            Cct.Max = CCT_DEFAULT_MAX_VALUE;
            Cct.Min = 0;

            Cri.Value = 50;
            Cri.Max = 100;
            Cri.Min = 0;

            DistributionType.Value = 50;
            DistributionType.Max = 100;
            DistributionType.Min = 0;

            IndependentOccupancySensorPresent.Value = false;

            LuminaireIdentification.Value = string.Empty;
            // The "X4" format turns 65535 into the four hex digits FFFF.
            LuminaireIdentification.Max = ushort.MaxValue.ToString("X4");
            LuminaireIdentification.Min = "0000";

            ZenmetixDevicePresent.Value = false;

            LightDistribution.Value = string.Empty;
            LightDistribution.Max = "FFFF";
            LightDistribution.Min = "0000";

            OemName.Value = string.Empty;
            OemName.Max = string.Empty;
            OemName.Min = "0000";

            CustomerStockingNumber.Value = string.Empty;
            CustomerStockingNumber.Max = string.Empty;
            CustomerStockingNumber.Min = "0000";

            LampCurrentAt100ArcPower.Value = 255;
            LampCurrentAt100ArcPower.Max = 255;
            LampCurrentAt100ArcPower.Min = 0;

            FreeUseCharacters.Value = string.Empty;
            FreeUseCharacters.Max = string.Empty;
            FreeUseCharacters.Min = "0000";

            // This hooks the callback without running it, so the limits set above stay in force
            // until FormatIdentifier's boundaries are next updated.
            InitializeUpdateBoundaries();
        }

        /// <summary>
        /// In this class, only FormatIdentifier gets a boundary callback; every other parameter
        /// keeps the limits seeded at construction.
        /// </summary>
        private void InitializeUpdateBoundaries()
        {
            FormatIdentifier.UpdateBoundaries = UpdateBoundariesOfMultipleParameters;
        }

        /// <summary>
        /// Picks the format-0 AdditionalInfo limit by FeatureVersion. Any version outside 1 to 5,
        /// for example 0 or 7, gets the version-6 limit. FeatureVersion 2 gives "81". It leaves Cct
        /// and NominalLightOutput alone, so its caller resets them.
        /// </summary>
        private void InitializeParameterForFormat0()
        {
            switch (FeatureVersion)
            {
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_2;
                    break;
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_3;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_4;
                    break;
                case 5:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_6;
                    break;
            }
        }

        /// <summary>
        /// Uses the same version lookup as format 0, but also restores the default Cct and
        /// NominalLightOutput maxima itself. Example: FeatureVersion 4 gives "205" and Cct.Max
        /// 10000.
        /// </summary>
        private void InitializeParameterForFormat1()
        {
            switch (FeatureVersion)
            {
                case 1:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_1;
                    break;
                case 2:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_2;
                    break;
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_3;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_4;
                    break;
                case 5:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_1_MAX_LENGTH_VERSION_6;
                    break;
            }

            Cct.Max = CCT_DEFAULT_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE;
        }

        /// <summary>
        /// Lists versions 3 to 5 only, so every other version, 1 and 2 included, falls to the
        /// version-6 limit "135". Example: FeatureVersion 3 gives "0" and raises Cct.Max to 17000.
        /// </summary>
        private void InitializeParameterForFormat3()
        {
            switch (FeatureVersion)
            {
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_3;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_4;
                    break;
                case 5:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_5;
                    break;
                default:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_3_MAX_LENGTH_VERSION_6;
                    break;
            }

            Cct.Max = CCT_FORMAT_3_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE;
        }

        /// <summary>
        /// Unlike format 3, version 6 is named explicitly, and any unlisted version such as 1, 2 or
        /// 7 gets an empty AdditionalInfo.Max. Example: FeatureVersion 5 gives "20".
        /// </summary>
        private void InitializeParameterForFormat200()
        {
            switch (FeatureVersion)
            {
                case 3:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_3;
                    break;
                case 4:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_4;
                    break;
                case 5:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_5;
                    break;
                case 6:
                    AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_200_MAX_LENGTH_VERSION_6;
                    break;
                default:
                    AdditionalInfo.Max = string.Empty;
                    break;
            }

            // Cct goes back to the default 10000 while NominalLightOutput takes the format-3
            // value, which equals the default anyway.
            Cct.Max = CCT_DEFAULT_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE;
        }

        /// <summary>
        /// Ignores FeatureVersion: format 4 always uses its version-6 limit "111" together with the
        /// raised Cct maximum of 17000.
        /// </summary>
        private void InitializeParameterForFormat4()
        {
            AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_4_MAX_LENGTH_VERSION_6;
            Cct.Max = CCT_FORMAT_3_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE;
        }

        /// <summary>
        /// Same as format 4 apart from the AdditionalInfo limit, which is "53" for every
        /// FeatureVersion.
        /// </summary>
        private void InitializeParameterForFormat5()
        {
            AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_5_MAX_LENGTH_VERSION_6;
            Cct.Max = CCT_FORMAT_3_MAX_VALUE;
            NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_FORMAT_3_VALUE;
        }

        /// <summary>
        /// Runs as FormatIdentifier's UpdateBoundaries callback and dispatches on the parameter's
        /// current Value. Events stay suspended while several Max values change and resume once at
        /// the end. Example: Value 3 with FeatureVersion 4 sets AdditionalInfo.Max "135", Cct.Max
        /// 17000 and NominalLightOutput.Max 16777215.
        /// </summary>
        private void UpdateBoundariesOfMultipleParameters()
        {
            SuspendEvents();
            // Format 0 sets AdditionalInfo.Max and restores the default limits of Cct and
            // NominalLightOutput.
            if (FormatIdentifier.Value == DEFAULT_FORMAT_IDENTIFIER)
            {
                InitializeParameterForFormat0();
                Cct.Max = CCT_DEFAULT_MAX_VALUE;
                NominalLightOutput.Max = NOMINAL_LIGHT_OUTPUT_DEFAULT_MAX_VALUE;
            }
            else if (FormatIdentifier.Value == 1)
            {
                InitializeParameterForFormat1();
            }
            else if (FormatIdentifier.Value == 3)
            {
                InitializeParameterForFormat3();
            }
            else if (FormatIdentifier.Value == 200)
            {
                InitializeParameterForFormat200();
            }
            else if (FormatIdentifier.Value == 4)
            {
                InitializeParameterForFormat4();
            }
            else if (FormatIdentifier.Value == 5)
            {
                InitializeParameterForFormat5();
            }
            else
            {
                // Any other identifier, for example 2, resets AdditionalInfo.Max to the format-0
                // version-1 limit "42". Cct and NominalLightOutput keep whatever maxima the
                // previous format left.
                AdditionalInfo.Max = ADDITIONAL_INFO_FORMAT_0_MAX_LENGTH_VERSION_1;
            }
            ResumeEvents();
        }
    }
}
