using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureTouchAndDim
{
    public class TouchAndDimViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Creates an instance of the TouchAndDimViewModelData object, using an instance feature id.
        /// </summary>
        /// <param name="featureId">The GUID string for this instance of the feature.</param>
        /// <param name="readableName">The readable name for this instance of the feature's settings.</param>
        /// <param name="featureVersion">The feature's instance version number.</param>
        /// <param name="featureIdExtension">An extension to the base feature ID, used to expand functionality and backwards compatibility</param>
        public TouchAndDimViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            BrownOutLevel.Min = 0;
            BrownOutLevel.Max = 100;
            BrownOutLevel.Value = 0;
            UseLastKnownLevel.Value = true;
            IgnoreToggleLimits.Value = false;
            TouchAndDimTWEnabled.Value = false;
            PowerOnCCT.Min = 2700;
            PowerOnCCT.Max = 6500;
            PowerOnCCT.Value = 3000;
        }


        /// <summary>
        /// Used for cloning
        /// </summary>
        /// <param name="model">The model to clone.</param>
        private TouchAndDimViewModelData(TouchAndDimViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Whether the device supports the Tunable White setting.
        /// </summary>
        public bool HasTWEnabled { get; set; }

        /// <summary>
        /// Whether the device supports the toggle limits setting.
        /// </summary>
        public bool HasIgnoreToggleLimits { get; set; }

        #region Parameter accessors

        /// <summary>
        /// Brown Out Level
        /// </summary>
        public Parameter<int> BrownOutLevel { get { return (Parameter<int>)Parameters[ParameterKeys.BrownOutLevelKey]; } }
        /// <summary>
        /// Use Last Known Brown Out Level
        /// </summary>
        public Parameter<bool> UseLastKnownLevel { get { return (Parameter<bool>)Parameters[ParameterKeys.UseLastKnownLevelKey]; } }

        /// <summary>
        /// Ignore Toggle Limits
        /// </summary>
        public Parameter<bool> IgnoreToggleLimits { get { return (Parameter<bool>)Parameters[ParameterKeys.IgnoreToggleLimitsKey]; } }

        /// <summary>
        /// Power On CCT
        /// </summary>
        public Parameter<int> PowerOnCCT { get { return (Parameter<int>)Parameters[ParameterKeys.PowerOnCctKey]; } }

        /// <summary>
        /// Touch & Dim TW Enabled
        /// </summary>
        public Parameter<bool> TouchAndDimTWEnabled { get { return (Parameter<bool>)Parameters[ParameterKeys.TouchAndDimTwEnabledKey]; } }

        #endregion

        #region Keys

        private static class ParameterKeys
        {
            public static string BrownOutLevelKey { get { return "BrownOutLevel"; } }

            public static string UseLastKnownLevelKey { get { return "UseLastKnownLevel"; } }

            public static string IgnoreToggleLimitsKey { get { return "IgnoreToggleLimits"; } }

            public static string PowerOnCctKey { get { return "PowerOnCCT"; } }

            public static string TouchAndDimTwEnabledKey { get { return "TouchAndDimTWEnabled"; } }

            public static string ReservedKey { get { return "BrightnessLimitsEnabled"; } }
        }

        #endregion

        /// <inheritdoc/>
        public override object Clone()
        {
            return new TouchAndDimViewModelData(this);
        }

        /// <inheritdoc/>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return (other as TouchAndDimViewModelData != null) &&
                   EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <inheritdoc/>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Init's the Values in the Parameter Dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Dictionary<string, Parameter> dict = new Dictionary<string, Parameter>();
            dict.Add(ParameterKeys.BrownOutLevelKey, new Parameter<int>(ParameterKeys.BrownOutLevelKey, Strings.LocalizedTextPrimary, true, 7, false) { Unit = FeatureGenericStrings.ViewModel_Percentage });
            dict.Add(ParameterKeys.UseLastKnownLevelKey, new Parameter<bool>(ParameterKeys.UseLastKnownLevelKey, Strings.LocalizedTextQuaternary, true, 7, false));
            dict.Add(ParameterKeys.IgnoreToggleLimitsKey, new Parameter<bool>(ParameterKeys.IgnoreToggleLimitsKey, Strings.LocalizedTextTertiary, true, 7, false));
            dict.Add(ParameterKeys.PowerOnCctKey, new Parameter<int>(ParameterKeys.PowerOnCctKey, Strings.LocalizedTextQuinary, true, 7, false));
            dict.Add(ParameterKeys.TouchAndDimTwEnabledKey, new Parameter<bool>(ParameterKeys.TouchAndDimTwEnabledKey, Strings.LocalizedTextSenary, true, 7, false));
            Parameters = dict;
        }
    }
}
