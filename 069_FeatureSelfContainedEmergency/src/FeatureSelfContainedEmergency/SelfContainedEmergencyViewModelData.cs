/*
 * Holds the configuration of a self-contained emergency feature as a dictionary of byte parameters
 * plus three plain properties, and wires it to the validation and correction rules in
 * SelfContainedEmergencyRules. The public constructor builds the dictionary, installs the rule
 * delegates and then writes default ranges and values. The clone path builds a fresh dictionary
 * and copies values instead of applying defaults. Typed accessors index the dictionary with keys
 * from SelfContainedParameters, and both the device comparison and the battery-capacity lookup
 * read through them.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace FeatureSelfContainedEmergency
{
    public class SelfContainedEmergencyViewModelData : FeatureViewModel
    {
        /// <summary>
        /// 52 and 7 serve as the defaults in CorrectModel. The other three constants are only
        /// handed out through read-only properties.
        /// </summary>
        private const byte DURATION_TEST_INTERVAL_DEFAULT = 52;
        private const byte DURATION_TEST_INTERVAL_FIXED_MODE = 24;
        private const byte FUNCTION_TEST_INTERVAL_DEFAULT = 7;
        private const byte FUNCTION_TEST_INTERVAL_FIXED_MODE = 28;
        private const byte DURATION_TEST_ACCEPTANCE_TIME_AUSTRALIA_DEFAULT = 90; // 90 minutes

        public SelfContainedEmergencyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // CorrectModel reads the typed accessors, which index Parameters, so the dictionary
            // must be filled before it runs.
            this.InitializeParameterDictionary();

            this.ValidateModelDelegate = SelfContainedEmergencyRules.ValidateViewModel;
            this.CorrectModelDelegate = SelfContainedEmergencyRules.CheckViewModel;

            // Runs last and overwrites the range and value of all eight parameters with the
            // defaults.
            this.CorrectModel();
        }

        private SelfContainedEmergencyViewModelData(SelfContainedEmergencyViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Builds its own Parameter objects before base.Copy runs. CorrectModel is not called
            // here, so the clone keeps the source's values rather than the defaults.
            this.InitializeParameterDictionary();

            base.Copy(model);

            // These three properties live outside Parameters and are copied one by one. Unlike the
            // public Copy override, this path raises no change notification.
            this.EnableManualSelection = model.EnableManualSelection;
            this.BatteryTypeProperty = model.BatteryTypeProperty;
            this.BatteryTypeConfigurableProperty = model.BatteryTypeConfigurableProperty;

            this.ValidateModelDelegate = SelfContainedEmergencyRules.ValidateViewModel;
            this.CorrectModelDelegate = SelfContainedEmergencyRules.CheckViewModel;
        }

        public bool EnableManualSelection { get; set; }

        public byte BatteryTypeProperty { get; set; }

        public bool BatteryTypeConfigurableProperty { get; set; }

        /// <summary>
        /// These getters only return the constants; nothing in this class writes these values into
        /// a parameter.
        /// </summary>
        public byte DurationTestIntervalFixedMode
        {
            get { return DURATION_TEST_INTERVAL_FIXED_MODE; }
        }

        public byte FunctionTestIntervalFixedMode
        {
            get { return FUNCTION_TEST_INTERVAL_FIXED_MODE; }
        }

        public byte DurationTestAustraliaDefault
        {
            get { return DURATION_TEST_ACCEPTANCE_TIME_AUSTRALIA_DEFAULT; }
        }

        /// <summary>
        /// Each accessor casts its dictionary entry to Parameter&lt;byte&gt;. Every entry built in
        /// InitializeParameterDictionary has that type, so the cast holds as long as the dictionary
        /// comes from there.
        /// </summary>
        public Parameter<byte> EmOutputPowerPct
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmOutputPowerPct]; }
        }

        public Parameter<byte> EmRegion
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmRegion]; }
        }

        public Parameter<byte> EmDurationTestAcceptTime
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmDurationTestAcceptTime]; }
        }

        public Parameter<byte> EmSelfTestMode
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmSelfTestMode]; }
        }

        public Parameter<byte> EmFunctionTestInterval
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmFunctionTestInterval]; }
        }

        public Parameter<byte> EmDurationTestInterval
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmDurationTestInterval]; }
        }

        public Parameter<byte> EmBatteryType
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmBatteryType]; }
        }

        public Parameter<byte> EmBatteryCapacity
        {
            get { return (Parameter<byte>)this.Parameters[SelfContainedParameters.EmBatteryCapacity]; }
        }

        /// <summary>
        /// The clone gets its own parameter dictionary carrying the source's current values, not
        /// the defaults.
        /// </summary>
        public override object Clone()
        {
            return new SelfContainedEmergencyViewModelData(this);
        }

        /// <summary>
        /// Returns false when other is not this type. Each check is folded in with &amp;=, so all
        /// comparisons run and any single mismatch makes the result false. FeatureEnabled is
        /// compared only when compareEnable is set.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            SelfContainedEmergencyViewModelData otherViewModel = other as SelfContainedEmergencyViewModelData;
            if (otherViewModel == null)
            {
                return false;
            }

            bool equal = true;
            equal &= this.Parameters.Count == other.Parameters.Count;
            equal &= this.HasEnabled == otherViewModel.HasEnabled;
            equal &= this.FeatureVersion == otherViewModel.FeatureVersion;
            if (compareEnable)
            {
                equal &= this.FeatureEnabled == otherViewModel.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                equal &= (this.BatteryTypeProperty == otherViewModel.BatteryTypeProperty);
                equal &= this.BatteryTypeConfigurableProperty == otherViewModel.BatteryTypeConfigurableProperty;
                // Battery capacity is left out here and checked below only when this instance's
                // EnableManualSelection is true; the other model's flag is never read. Example:
                // two models that differ only in EmBatteryCapacity compare equal when this flag is
                // false, and unequal when it is true.
                equal &= this.ParametersAreEqualExcept(new List<string>() { SelfContainedParameters.EmBatteryCapacity }, otherViewModel);

                if (this.EnableManualSelection)
                {
                    equal &= this.EmBatteryCapacity.Value == otherViewModel.EmBatteryCapacity.Value;
                }
            }

            return equal;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            // The direct cast throws InvalidCastException unless model is a
            // SelfContainedEmergencyViewModelData. By that point, base.Copy has already run.
            SelfContainedEmergencyViewModelData viewModel = (SelfContainedEmergencyViewModelData)model;

            this.EnableManualSelection = viewModel.EnableManualSelection;
            this.BatteryTypeProperty = viewModel.BatteryTypeProperty;
            this.BatteryTypeConfigurableProperty = viewModel.BatteryTypeConfigurableProperty;
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Sealed because both constructors call it, so a derived class cannot swap out the
        /// dictionary they rely on. Each entry is keyed by a SelfContainedParameters name. Calling
        /// it again replaces Parameters and drops the current values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Set Parameters dictionary with Key (string) and Value (Parameter Object)
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>
            {
                {
                    SelfContainedParameters.EmOutputPowerPct, new Parameter<byte>(SelfContainedParameters.EmOutputPowerPct, string.Empty)
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    SelfContainedParameters.EmRegion, new Parameter<byte>(SelfContainedParameters.EmRegion, string.Empty)
                },
                {
                    SelfContainedParameters.EmDurationTestAcceptTime, new Parameter<byte>(SelfContainedParameters.EmDurationTestAcceptTime, string.Empty)
                    {
                        Unit = FeatureGenerics.FeatureGenericStrings.ViewModel_Minutes
                    }
                },
                {
                    SelfContainedParameters.EmSelfTestMode, new Parameter<byte>(SelfContainedParameters.EmSelfTestMode, string.Empty)
                },
                {
                    SelfContainedParameters.EmFunctionTestInterval, new Parameter<byte>(SelfContainedParameters.EmFunctionTestInterval, string.Empty)
                },
                {
                    SelfContainedParameters.EmDurationTestInterval, new Parameter<byte>(SelfContainedParameters.EmDurationTestInterval, string.Empty)
                },
                {
                    SelfContainedParameters.EmBatteryCapacity, new Parameter<byte>(SelfContainedParameters.EmBatteryCapacity, string.Empty)
                },
                {
                    SelfContainedParameters.EmBatteryType, new Parameter<byte>(SelfContainedParameters.EmBatteryType, string.Empty)
                },
            };

            // Set Parameters attribute values
            this.Parameters = parameters;
        }

        /// <summary>
        /// Looks up the current capacity code in the table for the current battery type, falling
        /// back to the entry keyed 0. Example: after the battery type changes, a code that exists
        /// only in the old type's table yields the new table's key-0 text.
        /// </summary>
        public string GetBatteryCapacity()
        {
            Dictionary<byte, string> batteryCapacityOptions = this.GetBatteryCapacityOptions();

            if (batteryCapacityOptions.ContainsKey(this.EmBatteryCapacity.Value))
            {
                return batteryCapacityOptions[this.EmBatteryCapacity.Value];
            }
            else
            {
                return batteryCapacityOptions[0];
            }
        }

        public Dictionary<byte, string> GetBatteryCapacityOptions()
        {
            Dictionary<byte, string> batteryCapacityOptions;
            // The byte is cast straight to the enum, so a value outside the named members reaches
            // the default branch and gets the NiMH table.
            BatteryType batteryType = (BatteryType)this.EmBatteryType.Value;

            switch (batteryType)
            {
                case BatteryType.Nimh:
                    batteryCapacityOptions = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults;
                    break;
                case BatteryType.Nmc:
                    batteryCapacityOptions = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNmcDefaults;
                    break;
                case BatteryType.Lfp:
                    batteryCapacityOptions = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForLfpDefaults;
                    break;
                default:
                    batteryCapacityOptions = SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults; // Default
                    break;
            }

            return batteryCapacityOptions;
        }

        private void CorrectModel()
        {
            // Min, Max and Value are equal, which pins this parameter to one value.
            this.EmOutputPowerPct.Min = 208;
            this.EmOutputPowerPct.Max = 208;
            this.EmOutputPowerPct.Value = 208;

            this.EmRegion.Min = (byte)Region.Australia;
            this.EmRegion.Max = (byte)Region.NewZealand;
            this.EmRegion.Value = (byte)Region.Australia;

            this.EmDurationTestAcceptTime.Min = 0;
            this.EmDurationTestAcceptTime.Max = 60;
            this.EmDurationTestAcceptTime.Value = 60;

            this.EmSelfTestMode.Min = 0;
            this.EmSelfTestMode.Max = (byte)SelfTestMode.Visual;
            this.EmSelfTestMode.Value = 0;

            this.EmFunctionTestInterval.Min = 0;
            this.EmFunctionTestInterval.Max = 21;
            this.EmFunctionTestInterval.Value = FUNCTION_TEST_INTERVAL_DEFAULT;

            this.EmDurationTestInterval.Min = 0;
            this.EmDurationTestInterval.Max = DURATION_TEST_INTERVAL_DEFAULT;
            // The default of 52 equals Max, and DurationTestIntervalFixedMode (24) lies
            // within it.
            this.EmDurationTestInterval.Value = DURATION_TEST_INTERVAL_DEFAULT;

            // The range is bounded by the NiMH and LFP enum values. The NiMH default matches the
            // fallback table in GetBatteryCapacityOptions.
            this.EmBatteryType.Min = (byte)BatteryType.Nimh;
            this.EmBatteryType.Max = (byte)BatteryType.Lfp;
            this.EmBatteryType.Value = (byte)BatteryType.Nimh;

            // Capacity starts at 0, the key GetBatteryCapacity falls back to. It is capped by one
            // enum value whatever the battery type.
            this.EmBatteryCapacity.Min = 0;
            this.EmBatteryCapacity.Max = (byte)BatteryCapacity.NineHoursForLfp;
            this.EmBatteryCapacity.Value = 0;

            // Setting this to true makes EqualsViewModelFromDevice include battery capacity in its
            // comparison.
            this.EnableManualSelection = true;
        }
    }
}
