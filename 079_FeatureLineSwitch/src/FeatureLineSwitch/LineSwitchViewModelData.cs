/*
 * Holds the line switch feature's settings as nine typed parameters stored in the base class's
 * Parameters dictionary, plus four display flags kept as plain properties. Both constructors first
 * build that dictionary through InitializeParameterDictionary, because every parameter property
 * reads from it. The public constructor then sets default values and ranges, and the private one
 * copies the flags and base state for Clone. Copy, ExtendedEquals and EqualsViewModelFromDevice
 * accept only another LineSwitchViewModelData. The flags travel through Copy and ExtendedEquals,
 * while EqualsViewModelFromDevice compares enable state, version and parameter values.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace FeatureLineSwitch
{
    /// <summary>
    /// View model representing the line switch settings
    /// </summary>
    public class LineSwitchViewModelData : FeatureViewModel
    {
        public LineSwitchViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must run before the defaults below: each parameter property casts an entry of
            // Parameters, so without the dictionary those reads fail.
            InitializeParameterDictionary();

            //Initialize the view model
            _enabled = false;
            // Every integer parameter defaults to 2 except LowVoltageLevel, which starts at 5.
            // Each Min/Max pair set below bounds one parameter; for example, SwitchOffDelayTime
            // spans 2 to 20 and LevelTwo spans 2 to 34.
            HighVoltageLevel.Value = 2;
            LowVoltageLevel.Value = 5;
            MinDimLevel.Value = 2;
            FadeOnTime.Value = 2;
            FadeOffTime.Value = 2;
            SwitchOffDelayTime.Value = 2;
            SwitchOffDelayTime.Min = 2;
            SwitchOffDelayTime.Max = 20;
            LevelTwoSwitchOffDelayTime.Value = 2;
            LevelTwoSwitchOffDelayTime.Min = 2;
            LevelTwoSwitchOffDelayTime.Max = 33;
            LevelTwo.Value = 2;
            LevelTwoEnabled.Value = false;
            HighVoltageLevel.Min = 2;
            HighVoltageLevel.Max = 5;
            LowVoltageLevel.Min = 2;
            LowVoltageLevel.Max = 5;
            MinDimLevel.Min = 2;
            MinDimLevel.Max = 5;
            FadeOnTime.Min = 2;
            FadeOnTime.Max = 19;
            FadeOffTime.Min = 2;
            FadeOffTime.Max = 19;
            LevelTwo.Min = 2;
            LevelTwo.Max = 34;
            // Display flags start false and Note1HighVoltageMaxValue starts at 31;
            // LineSwitchModelBinder overwrites these from device properties wherever the device
            // reports a value.
            HasSecondEnabled = false;
            Note1HighVoltageMaxValue = 31;
            ShowNote2 = false;
            HasFadeValues = false;
        }

        /// <summary>
        /// Private and called only by Clone, so a copy keeps the source's identity, version and
        /// extension through the base constructor.
        /// </summary>
        private LineSwitchViewModelData(LineSwitchViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Gives the clone its own new dictionary of parameter objects instead of sharing the
            // source's dictionary.
            InitializeParameterDictionary();

            Note1HighVoltageMaxValue = model.Note1HighVoltageMaxValue;
            ShowNote2 = model.ShowNote2;
            HasFadeValues = model.HasFadeValues;
            HasSecondEnabled = model.HasSecondEnabled;

            // Calls the base Copy directly, so the flags above are not assigned twice and the
            // override's InvokeViewModelChanged call is skipped.
            base.Copy(model);
        }

        /// <summary>
        /// Gets the high voltage level
        /// </summary>
        public Parameter<int> HighVoltageLevel
        {
            // The cast must match the type created for this key in InitializeParameterDictionary;
            // a mismatch throws InvalidCastException.
            get { return (Parameter<int>)Parameters[ParameterNames.HighVoltageLevelName]; }
        }

        /// <summary>
        /// Gets the low voltage level
        /// </summary>
        public Parameter<int> LowVoltageLevel
        {
            get { return (Parameter<int>)Parameters[ParameterNames.LowVoltageLevelName]; }
        }

        /// <summary>
        /// Gets the minimum dim level
        /// </summary>
        public Parameter<int> MinDimLevel
        {
            get { return (Parameter<int>)Parameters[ParameterNames.MinDimLevelName]; }
        }

        /// <summary>
        /// Gets the fade on time
        /// </summary>
        public Parameter<int> FadeOnTime
        {
            get { return (Parameter<int>)Parameters[ParameterNames.FadeOnTimeName]; }
        }

        /// <summary>
        /// Gets the fade off time
        /// </summary>
        public Parameter<int> FadeOffTime
        {
            get { return (Parameter<int>)Parameters[ParameterNames.FadeOffTimeName]; }
        }

        /// <summary>
        /// Gets the switch off delay time
        /// </summary>
        public Parameter<int> SwitchOffDelayTime
        {
            get { return (Parameter<int>)Parameters[ParameterNames.SwitchOffDelayTimeName]; }
        }

        /// <summary>
        /// Gets the level two switch off delay time
        /// </summary>
        public Parameter<int> LevelTwoSwitchOffDelayTime
        {
            get { return (Parameter<int>)Parameters[ParameterNames.LevelTwoSwitchOffDelayTimeName]; }
        }

        /// <summary>
        /// Gets the level two new level
        /// </summary>
        public Parameter<int> LevelTwo
        {
            get { return (Parameter<int>)Parameters[ParameterNames.LevelTwoName]; }
        }

        /// <summary>
        /// Gets whether level two is enabled
        /// </summary>
        public Parameter<bool> LevelTwoEnabled
        {
            // The only bool parameter, so its cast differs from the int ones above; changing its
            // type in InitializeParameterDictionary requires changing this cast too.
            get { return (Parameter<bool>)Parameters[ParameterNames.LevelTwoEnabledName]; }
        }

        /// <summary>
        /// Gets and sets the default visibility of the fade time options.
        /// </summary>
        public bool HasFadeValues { get; set; }

        /// <summary>
        /// Gets and sets the default visibility of the level 2 settings options.
        /// </summary>
        public bool HasSecondEnabled { get; set; }

        /// <summary>
        /// Gets and sets whether note 2 is shown
        /// </summary>
        public bool ShowNote2 { get; set; }

        /// <summary>
        /// Gets and sets the maximum value for the high voltage level
        /// </summary>
        public int Note1HighVoltageMaxValue { get; set; }

        /// <summary>
        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.Clone"/>
        /// </summary>
        public override object Clone()
        {
            return new LineSwitchViewModelData(this);
        }

        /// <summary>
        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.EqualsViewModelFromDevice"/>
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or one of another feature type becomes null here and so yields
            // false.
            var otherModel = other as LineSwitchViewModelData;

            if (otherModel == null)
            {
                return false;
            }

            // HasEnabled and FeatureVersion are always compared; the two flags add the enable
            // state and the parameter values on top.
            var result = (HasEnabled == otherModel.HasEnabled);
            result &= (FeatureVersion == otherModel.FeatureVersion);

            if (compareEnable)
            {
                result &= (FeatureEnabled == otherModel.FeatureEnabled);
            }

            if (compareConfiguration)
            {
                // MinDimLevel is left out, so two models that differ only in minimum dim level
                // still count as equal. The display flags are not compared here at all.
                result &= ParametersAreEqualExcept(new List<string>() { ParameterNames.MinDimLevelName }, otherModel);
            }

            return result;
        }

        /// <summary>
        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.Copy"/>
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            LineSwitchViewModelData data;

            // A null argument also fails this type test and throws ArgumentException.
            if ((data = model as LineSwitchViewModelData) == null)
            {
                throw new ArgumentException("Object not of type LineSwitchViewModelData");
            }

            // The flags are assigned before base.Copy, so all state is in place by the time
            // InvokeViewModelChanged runs below.
            HasFadeValues = (data.HasFadeValues);
            HasSecondEnabled = (data.HasSecondEnabled);
            Note1HighVoltageMaxValue = (data.Note1HighVoltageMaxValue);
            ShowNote2 = (data.ShowNote2);

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.ExtendedEquals"/>
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherModel = other as LineSwitchViewModelData;

            if (otherModel == null)
            {
                return false;
            }

            // Compares only ShowNote2, Note1HighVoltageMaxValue and HasFadeValues; the result is
            // true only when all three match.
            if (ShowNote2 != otherModel.ShowNote2)
            {
                return false;
            }

            if (Note1HighVoltageMaxValue != otherModel.Note1HighVoltageMaxValue)
            {
                return false;
            }
            if (HasFadeValues != otherModel.HasFadeValues)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// <see cref="FeatureGenerics.ViewModel.FeatureViewModel.InitializeParameterDictionary"/>
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Sealed, so derived types cannot change what the constructors call. Each key is also
            // that parameter's name, and the properties above look entries up by the same names.
            // Levels use the percentage unit, times use seconds, and LevelTwoEnabled has no unit.
            var parameters = new Dictionary<string, Parameter>
            {
                {ParameterNames.HighVoltageLevelName, new Parameter<int>(ParameterNames.HighVoltageLevelName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Percentage}},
                {ParameterNames.LowVoltageLevelName, new Parameter<int>(ParameterNames.LowVoltageLevelName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Percentage}},
                {ParameterNames.MinDimLevelName, new Parameter<int>(ParameterNames.MinDimLevelName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Percentage}},
                {ParameterNames.FadeOnTimeName, new Parameter<int>(ParameterNames.FadeOnTimeName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Seconds}},
                {ParameterNames.FadeOffTimeName, new Parameter<int>(ParameterNames.FadeOffTimeName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Seconds}},
                {ParameterNames.SwitchOffDelayTimeName, new Parameter<int>(ParameterNames.SwitchOffDelayTimeName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Seconds}},
                {ParameterNames.LevelTwoSwitchOffDelayTimeName, new Parameter<int>(ParameterNames.LevelTwoSwitchOffDelayTimeName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Seconds}},
                {ParameterNames.LevelTwoName, new Parameter<int>(ParameterNames.LevelTwoName, "", false, 0, true) {Unit = FeatureGenericStrings.ViewModel_Percentage}},
                {ParameterNames.LevelTwoEnabledName, new Parameter<bool>(ParameterNames.LevelTwoEnabledName, "", false, 0, true)}
            };
            // Replaces the whole dictionary, so values held by earlier parameter objects are not
            // carried over.
            Parameters = parameters;
        }

        /// <summary>
        /// Supplies the dictionary keys. Each getter returns a fixed literal, and the same property
        /// serves both to build the dictionary and to read from it, which keeps keys and lookups in
        /// step.
        /// </summary>
        private static class ParameterNames
        {
            public static string LowVoltageLevelName
            {
                get { return "LowVoltageLevel"; }
            }

            public static string HighVoltageLevelName
            {
                get { return "HighVoltageLevel"; }
            }

            public static string MinDimLevelName
            {
                get { return "MinDimLevel"; }
            }

            public static string FadeOnTimeName
            {
                get { return "FadeOnTime"; }
            }

            public static string FadeOffTimeName
            {
                get { return "FadeOffTime"; }
            }

            public static string SwitchOffDelayTimeName
            {
                get { return "SwitchOffDelayTime"; }
            }

            public static string LevelTwoSwitchOffDelayTimeName
            {
                get { return "LevelTwoSwitchOffDelayTime"; }
            }

            public static string LevelTwoName
            {
                get { return "LevelTwo"; }
            }

            public static string LevelTwoEnabledName
            {
                get { return "LevelTwoEnabled"; }
            }
        }
    }
}
