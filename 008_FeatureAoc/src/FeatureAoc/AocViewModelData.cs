using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;

namespace FeatureAoc
{
    public class AocViewModelData : FeatureViewModel
    {
        private const int FIXED_PWM_PERIOD = 4000;

        public List<int> AocValues { get; set; } = new List<int>();
        public List<int> PwmWidthValues { get; set; } = new List<int>();
        /// <summary>
        /// AOC value. Wrapper for getting the parameter.
        /// </summary>
        public Parameter<int> AocValue => (Parameter<int>)Parameters[AocParameters.AocValue];
        public bool ShowNtcOnLedSetWarning { get; set; }

        public AocEnablingMode EnablingMode { get; set; }

        public AocDefaultMode DefaultMode { get; set; }

        /// <summary>
        /// The number of calibration point.
        /// </summary>
        public int NumberOfPoints { get; set; }

        /// <summary>
        /// The width of the Pwm in %.
        /// </summary>
        public int PwmWidth { get; set; }

        /// <summary>
        /// The period duration of the Pwm.
        /// </summary>
        public int PwmPeriod { get; set; }

        /// <summary>
        /// Enable/Disable the AOC Pwm mode.
        /// </summary>
        public bool PwmEnabled { get; set; }

        /// <summary>
        /// The Lens is in a range where AOC write attempts are occurring. 
        /// </summary>
        public bool IsAocWrite { get; set; }

        /// <summary>
        /// Enable/Disable the ALO Pwm mode.
        /// </summary>
        public bool AloPwmEnabled { get; set; }

        /// <summary>
        /// Enables/disables automatic AOC adjustment with ALO changes.
        /// </summary>
        public bool AloEnabled { get; set; }

        /// <summary>
        /// The value of the ALO at the time of activation of AOC.
        /// </summary>
        public int AloValue { get; set; }

        public enum AocEnablingMode
        {
            Enable,
            ExternalRSet,
            AOC_READONLY,
            AOC_EDITABLE
        }
        public enum AocDefaultMode
        {
            MinimumValue,
            FixedValue,
            DefaultValue,
            AOC_PWM,
            AOC_ON,
            AOC_VALUE
        }

        public AocViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
             : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before SetAocRangeValues and
            // CalculatePwmWidthValue run, because both read the AocValue parameter from it.
            InitializeParameterDictionary();

            _enabled = false;
            SetAocRangeValues();
            // Computed after SetAocRangeValues, so the width reflects the minimum AOC value and
            // the fixed period of 4000 rather than defaults of zero.
            PwmWidth = AocUtility.CalculatePwmWidthValue(this);
            ShowNtcOnLedSetWarning = false;

            CorrectModelDelegate = FeatureViewModelValidator.ApplyPwmWidth;
            ValidateModelDelegate = FeatureViewModelValidator.ValidateViewModel;
        }

        /// <summary>
        /// Copy constructor used by Clone. The AocValues and PwmWidthValues lists are shared by
        /// reference with the source, not duplicated.
        /// </summary>
        private AocViewModelData(AocViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            EnablingMode = model.EnablingMode;
            DefaultMode = model.DefaultMode;
            AocValues = model.AocValues;
            PwmWidthValues = model.PwmWidthValues;
            PwmWidth = model.PwmWidth;
            PwmPeriod = model.PwmPeriod;
            PwmEnabled = model.PwmEnabled;
            ShowNtcOnLedSetWarning = model.ShowNtcOnLedSetWarning;

            AloValue = model.AloValue;
            AloEnabled = model.AloEnabled;
            AloPwmEnabled = model.AloPwmEnabled;
            IsAocWrite = model.IsAocWrite;

            NumberOfPoints = model.NumberOfPoints;

            CorrectModelDelegate = FeatureViewModelValidator.ApplyPwmWidth;
            ValidateModelDelegate = FeatureViewModelValidator.ValidateViewModel;

            // base.Copy runs last, after this instance has built its own parameter dictionary, so
            // the source's base state is applied onto fresh parameters.
            base.Copy(model);
        }


        public override List<SerializedFeatureItemData> Serialize()
        {
            SerializedFeatureItemData sfid = new SerializedFeatureItemData(ReadableName, "", "");

            sfid.ItemValues.Add(new SerializedFeatureItemData(FeatureGenericStrings.ViewModel_Enabled, FeatureEnabled.ToString(), ""));
            foreach (KeyValuePair<string, Parameter> kvp in Parameters)
            {
                sfid.ItemValues.Add(kvp.Value.Serialize());
            }

            List<SerializedFeatureItemData> data = new List<SerializedFeatureItemData>
            {
                sfid
            };

            return data;
        }

        #region Object functions
        public override object Clone()
        {
            return new AocViewModelData(this);
        }

        /// <summary>
        /// Compare the current AOC model with other AOC model.
        /// </summary>
        /// <param name="other">The view to compare with the current one.</param>
        /// <returns>True if the view models are equal, otherwise false.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            //Check if not null and both AOC models
            if (other is AocViewModelData item)
            {
                //Check if both are not enabled.
                if (compareEnable && FeatureEnabled == false && item.FeatureEnabled == false)
                {
                    // Two disabled features count as equal when enabling is compared, so their
                    // parameters and configuration are ignored.
                    return true;
                }

                return EqualsWithParams(item, compareEnable, compareConfiguration);
            }

            return false;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Throws InvalidCastException when model is not an AocViewModelData; callers must pass
            // the same feature type.
            AocViewModelData vm = (AocViewModelData)model;

            PwmWidthValues = vm.PwmWidthValues;
            IsAocWrite = vm.IsAocWrite;
            AocValues = vm.AocValues;
            AloEnabled = vm.AloEnabled;

            AloPwmEnabled = vm.AloPwmEnabled;
            PwmWidth = vm.PwmWidth;
            NumberOfPoints = vm.NumberOfPoints;
            PwmPeriod = vm.PwmPeriod;
            PwmEnabled = vm.PwmEnabled;
            ShowNtcOnLedSetWarning = vm.ShowNtcOnLedSetWarning;
            AloValue = vm.AloValue;

            base.Copy(vm);

            // Raised only after both the AOC fields and the base state are copied, so listeners
            // see a complete model.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compare the current AOC model with other AOC model.
        /// </summary>
        /// <param name="other">The view to compare with the current one.</param>
        /// <returns>True if the view models are equal, otherwise false.</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            //Check if not null and both AOC models
            if (other is AocViewModelData item)
            {
                //Compare the EnablingMode value.
                if (EnablingMode == item.EnablingMode)
                {
                    //Compare the DefaultMode value.
                    return DefaultMode == item.DefaultMode;
                }
            }
            // Reached when other is null, of another type, or has a different EnablingMode.
            return false;
        }

        /// <summary>
        /// Initialize the parameters of the feature and add them to the list.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> dic = new Dictionary<string, Parameter>();

            // The AOC value is limited by the U10Max validator and shown in milliamperes; its Min
            // and Max are set afterwards by SetAocRangeValues.
            dic.Add(AocParameters.AocValue, new Parameter<int>(AocParameters.AocValue, Strings.LocalizedText, true, RegisterValidator.U10Max, false)
            {
                Unit = FeatureGenericStrings.ViewModel_MilliAmpere
            });

            Parameters = dic;
        }

        /// <summary>
        /// The enabling mode is applied before the default mode, so the enabled flag is current
        /// when the default value is chosen.
        /// </summary>
        internal void SetModes(AocEnablingMode enablingMode, AocDefaultMode defaultMode)
        {
            EnablingMode = enablingMode;
            SetEnableFlag();
            DefaultMode = defaultMode;
            SetDefaultValue();
        }
        #endregion

        #region PRIVATE
        private void SetEnableFlag()
        {
            // The flag is true only when HasEnabled equals RegisterValidator.Enable; any other
            // value disables the feature.
            _enabled = HasEnabled == RegisterValidator.Enable;
        }

        /// <summary>
        /// Set the value of AOC regarding the current DefaultMode.
        /// </summary>
        private void SetDefaultValue()
        {
            //Aoc value to set
            int aocValue = ((Parameter<int>)Parameters[AocParameters.AocValue]).Value;
            // FixedValue falls to the default branch and keeps the current value, so a value
            // already entered is preserved.
            switch (DefaultMode)
            {
                case AocDefaultMode.MinimumValue:
                    // Uses the parameter's current Min, which is RegisterValidator.AocAocValueMin
                    // after SetAocRangeValues.
                    aocValue = ((Parameter<int>)Parameters[AocParameters.AocValue]).Min;
                    break;
                case AocDefaultMode.DefaultValue:
                    aocValue = RegisterValidator.AocDefaultAocValue;
                    break;
                default:
                    break;
            }

            ((Parameter<int>)Parameters[AocParameters.AocValue]).Value = aocValue;
        }

        /// <summary>
        /// Set the min, max and current value of AOC and the Pwm period.
        /// </summary>
        private void SetAocRangeValues()
        {
            ((Parameter<int>)Parameters[AocParameters.AocValue]).Min = RegisterValidator.AocAocValueMin;
            ((Parameter<int>)Parameters[AocParameters.AocValue]).Max = RegisterValidator.AocMaxVal;
            ((Parameter<int>)Parameters[AocParameters.AocValue]).Value = RegisterValidator.AocAocValueMin;

            // The period is a constant and is not derived from the AOC range.
            PwmPeriod = FIXED_PWM_PERIOD;
        }
        #endregion
    }
}
