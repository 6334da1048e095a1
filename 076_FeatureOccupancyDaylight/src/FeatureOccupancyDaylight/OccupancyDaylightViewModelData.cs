/*
 * Holds the occupancy and daylight feature's settings as typed entries in the base class's
 * Parameters dictionary, with typed properties that look each entry up by a fixed name and cast
 * it. The public constructor builds the dictionary and then sets ranges and starting values. The
 * private copy constructor builds a fresh dictionary, then pulls values from another instance
 * through base.Copy, and Clone relies on it. Both constructors wire validation and correction to
 * OccupancyDaylightValidator. Comparison against device data checks ProlongTimeInfinite first and
 * then leaves the rest to the base parameter comparison.
 */
using System;
using System.Collections.Generic;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureOccupancyDaylight
{
    public class OccupancyDaylightViewModelData : FeatureViewModel
    {
        public OccupancyDaylightViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            ValidateModelDelegate = OccupancyDaylightValidator.ValidateModel;
            CorrectModelDelegate = OccupancyDaylightValidator.Validate;
            // This must run before any range or value below is set, because each parameter
            // property reads an entry that this call creates.
            InitializeParameterDictionary();
            HoldTimeMultiplyFactor = 0;
            int HoldTimeMaxValue = 2;
            HoldTime.Min = 0;
            HoldTime.Max = HoldTimeMaxValue;
            HoldTime.Value = 2;
            ProlongTime.Min = 2;
            ProlongTime.Max = 11;
            ProlongTime.Value = 2;
            GraceFading.Min = 2;
            GraceFading.Max = 12;
            GraceFading.Value = 2;
            BackgroundLightLevel.Min = 2;
            BackgroundLightLevel.Max = 12;
            BackgroundLightLevel.Value = 10;
            LedIndicator.Value = false;
            Occupancy.Value = false;
            DaylightBasedControl.Value = false;
            // The default featureVersion of 1 takes this branch. A version of 0 or less leaves
            // OccupancyMode and EcoLevel as the Parameter<byte> constructor made them.
            if (featureVersion >= 1)
            {
                OccupancyMode.Min = 0;
                // The range covers modes 0 to 2.
                OccupancyMode.Max = 2;
                OccupancyMode.Value = 2;
                EcoLevel.Min = 8;
                EcoLevel.Max = 12;
                EcoLevel.Value = 12;
            }
            // A fresh instance starts with this true. EqualsViewModelFromDevice therefore reports
            // it unequal to any model holding false, whatever the parameters hold.
            ProlongTimeInfinite = true;
        }

        /// <summary>
        /// Clone uses this constructor. Unlike Copy, it also carries HasScriptV2Values, and it
        /// raises no change notification.
        /// </summary>
        private OccupancyDaylightViewModelData(OccupancyDaylightViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = OccupancyDaylightValidator.ValidateModel;
            CorrectModelDelegate = OccupancyDaylightValidator.Validate;
            HoldTimeMultiplyFactor = model.HoldTimeMultiplyFactor;
            ProlongTimeInfinite = model.ProlongTimeInfinite;
            HasScriptV2Values = model.HasScriptV2Values;
            // A new dictionary is built before base.Copy, so the clone holds its own Parameter
            // objects rather than the source's.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// These strings serve both as the dictionary keys and as the Parameter names, and the
        /// typed properties below look entries up by the same strings.
        /// </summary>
        private static class ParameterNames
        {
            public static string HoldTimeName { get { return "holdTime"; } }
            public static string ProlongTimeName { get { return "prolongTime"; } }
            public static string GraceFadingName { get { return "graceFading"; } }
            public static string BackgroundLightLevelName { get { return "backgroundLightLevel"; } }
            public static string LedIndicatorName { get { return "ledIndicator"; } }
            public static string OccupancyName { get { return "occupancy"; } }
            public static string DaylightBasedControlName { get { return "daylightBasedControl"; } }
            public static string OccupancyModeName { get { return "occupancyMode"; } }
            public static string EcoLevelName { get { return "ecoLevel"; } }
        }

        /// <summary>
        /// Set from outside by the updater, to FeatureVersion &gt; 0. The copy constructor carries
        /// it over, but Copy does not.
        /// </summary>
        public bool HasScriptV2Values { get; set; }
        /// <summary>
        /// Neither scalar lives in Parameters, so the copy constructor and Copy each carry them
        /// over by explicit assignment. The public constructor sets this one to 0.
        /// </summary>
        public double HoldTimeMultiplyFactor { get; set; }
        public bool ProlongTimeInfinite { get; set; }

        /// <summary>
        /// Each cast must match the generic type used in InitializeParameterDictionary. For
        /// example, OccupancyMode is stored as Parameter&lt;byte&gt;, so casting its entry to
        /// Parameter&lt;int&gt; would throw InvalidCastException.
        /// </summary>
        public Parameter<int> HoldTime { get { return (Parameter<int>)Parameters[ParameterNames.HoldTimeName]; } }
        public Parameter<int> ProlongTime { get { return (Parameter<int>)Parameters[ParameterNames.ProlongTimeName]; } }
        public Parameter<int> GraceFading { get { return (Parameter<int>)Parameters[ParameterNames.GraceFadingName]; } }
        public Parameter<int> BackgroundLightLevel { get { return (Parameter<int>)Parameters[ParameterNames.BackgroundLightLevelName]; } }
        public Parameter<bool> LedIndicator { get { return (Parameter<bool>)Parameters[ParameterNames.LedIndicatorName]; } }
        public Parameter<bool> Occupancy { get { return (Parameter<bool>)Parameters[ParameterNames.OccupancyName]; } }
        public Parameter<bool> DaylightBasedControl { get { return (Parameter<bool>)Parameters[ParameterNames.DaylightBasedControlName]; } }
        public Parameter<byte> OccupancyMode { get { return (Parameter<byte>)Parameters[ParameterNames.OccupancyModeName]; } }
        public Parameter<byte> EcoLevel { get { return (Parameter<byte>)Parameters[ParameterNames.EcoLevelName]; } }

        public override object Clone()
        {
            return new OccupancyDaylightViewModelData(this);
        }

        /// <summary>
        /// A difference in ProlongTimeInfinite returns false right away without comparing
        /// parameters; otherwise the result comes from EqualsWithParams. Passing any other view
        /// model type throws ArgumentException.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            OccupancyDaylightViewModelData data = other as OccupancyDaylightViewModelData;
            if (data == null) throw new ArgumentException("other is not of type OccupancyDaylightViewModelData");
            if (this.ProlongTimeInfinite != data.ProlongTimeInfinite) return false;
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Any other view model type throws ArgumentException. The two scalars are copied first,
        /// then the parameter values through base.Copy.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            OccupancyDaylightViewModelData data = model as OccupancyDaylightViewModelData;
            if (data == null) throw new ArgumentException("model is not of type OccupancyDaylightViewModelData");
            HoldTimeMultiplyFactor = data.HoldTimeMultiplyFactor;
            ProlongTimeInfinite = data.ProlongTimeInfinite;
            base.Copy(model);
            // The notification comes last, so listeners see the fully copied state.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// The method is sealed, so the calls from both constructors always run this body.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // All nine entries share parameter group A and the same flags. Hold time is labelled
            // in half minutes, prolong time and grace fading in seconds, and background light
            // level in percent.
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
            parameters.Add(ParameterNames.HoldTimeName, new Parameter<int>(ParameterNames.HoldTimeName, Strings.HoldTimeLabel, false, (ulong)Device.ParameterGroups.A, true) { Unit = FeatureGenericStrings.ViewModel_HalfMinutes });
            parameters.Add(ParameterNames.ProlongTimeName, new Parameter<int>(ParameterNames.ProlongTimeName, Strings.ProlongTimeLabel, false, (ulong)Device.ParameterGroups.A, true) { Unit = FeatureGenericStrings.ViewModel_Seconds });
            parameters.Add(ParameterNames.GraceFadingName, new Parameter<int>(ParameterNames.GraceFadingName, Strings.GraceFadingLabel, false, (ulong)Device.ParameterGroups.A, true) { Unit = FeatureGenericStrings.ViewModel_Seconds });
            parameters.Add(ParameterNames.BackgroundLightLevelName, new Parameter<int>(ParameterNames.BackgroundLightLevelName, Strings.BackgroundLightLevelLabel, false, (ulong)Device.ParameterGroups.A, true) { Unit = FeatureGenericStrings.ViewModel_Percentage });
            parameters.Add(ParameterNames.LedIndicatorName, new Parameter<bool>(ParameterNames.LedIndicatorName, Strings.LedIndicatorLabel, false, (ulong)Device.ParameterGroups.A, true));
            parameters.Add(ParameterNames.OccupancyName, new Parameter<bool>(ParameterNames.OccupancyName, Strings.OccupancyLabel, false, (ulong)Device.ParameterGroups.A, true));
            parameters.Add(ParameterNames.DaylightBasedControlName, new Parameter<bool>(ParameterNames.DaylightBasedControlName, Strings.DaylightBasedControlLabel, false, (ulong)Device.ParameterGroups.A, true));
            parameters.Add(ParameterNames.OccupancyModeName, new Parameter<byte>(ParameterNames.OccupancyModeName, Strings.OccupancyModeLabel, false, (ulong)Device.ParameterGroups.A, true));
            parameters.Add(ParameterNames.EcoLevelName, new Parameter<byte>(ParameterNames.EcoLevelName, Strings.EcoLevelLabel, false, (ulong)Device.ParameterGroups.A, true));
            // The whole dictionary is replaced, so any earlier entries and their values are
            // dropped.
            Parameters = parameters;
        }
    }
}
