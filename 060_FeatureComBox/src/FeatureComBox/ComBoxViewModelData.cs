using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureComBox
{
    /// <summary>
    /// Model data for FeatureComBox feature.
    /// </summary>
    public class ComBoxViewModelData : FeatureViewModel
    {
        #region Constructor

        /// <summary>
        /// Instantiates a new instance of the <see cref="ComBoxViewModelData" /> class.
        /// </summary>
        /// <param name="featureId">FeatureID of the node.</param>
        /// <param name="readableName">Name of the feature.</param>
        /// <param name="featureVersion">FeatureVersion of the node.</param>
        /// <param name="featureIdExtension">FeatureId extension parameter of the node. This value is added to node's feature id.</param>
        public ComBoxViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary must exist before SetDefaultValues runs, because every
            // typed property getter looks its parameter up in Parameters by key; swapping these
            // two calls would fail on the first lookup.
            InitializeParameterDictionary();
            // Sets the limits and starting values for all ten parameters. These are the values a
            // fresh model holds before anything is read from or copied into it.
            this.SetDefaultValues();
            this.HasEnabled = false;

            // The validation and correction delegates are assigned after the defaults, so the
            // model already holds in-range values when they are first used.
            this.ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
            this.CorrectModelDelegate = ComBoxModelValidator.Validate;
        }

        /// <summary>
        /// Instantiates a new instance of the <see cref="ComBoxViewModelData" /> class.
        /// </summary>
        /// <param name="model">An instance of the <see cref="ComBoxViewModelData" /> class.</param>
        public ComBoxViewModelData(ComBoxViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The copy constructor does not call SetDefaultValues. Limits and values rely on
            // base.Copy, and the delegates are set again here because this path skips the other
            // constructor.
            this.ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
            this.CorrectModelDelegate = ComBoxModelValidator.Validate;
            // The dictionary is built before base.Copy, since copying goes through Parameters and
            // the keys must already be present.
            this.InitializeParameterDictionary();
            base.Copy(model);
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Property for the IntelligentLuminaire parameter.
        /// </summary>
        /// <value>The IntelligentLuminaire parameter.</value>
        public Parameter<int> IntelligentLuminaire => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.IntelligentLuminaireKey];

        /// <summary>
        /// Property for the Switching parameter.
        /// </summary>
        /// <value>The Switching parameter.</value>
        public Parameter<int> Switching => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.SwitchingKey];

        /// <summary>
        /// Property for the PhotocellOnLevel parameter.
        /// </summary>
        /// <value>The PhotocellOnLevel parameter.</value>
        public Parameter<int> PhotocellOnLevel => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.PhotocellOnLevelKey];

        /// <summary>
        /// Property for the PhotocellOffLevel parameter.
        /// </summary>
        /// <value>The PhotocellOffLevel parameter.</value>
        public Parameter<int> PhotocellOffLevel => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.PhotocellOffLevelKey];

        /// <summary>
        /// Property for the LampLifeTime parameter.
        /// </summary>
        /// <value>The LampLifeTime parameter.</value>
        public Parameter<int> LampLifeTime => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.LampLifeTimeKey];

        /// <summary>
        /// Property for the DimmingInterface parameter.
        /// </summary>
        /// <value>The DimmingInterface parameter.</value>
        public Parameter<int> DimmingInterface => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.DimmingInterfaceKey];

        /// <summary>
        /// Property for the NumberOfDrivers parameter.
        /// </summary>
        /// <value>The NumberOfDrivers parameter.</value>
        public Parameter<int> NumberOfDrivers => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.NumberOfDriversKey];

        /// <summary>
        /// Property for the NumberOfLamps parameter.
        /// </summary>
        /// <value>The NumberOfLamps parameter.</value>
        public Parameter<int> NumberOfLamps => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.NumberOfLampsKey];

        /// <summary>
        /// Property for the LampTechnology parameter.
        /// </summary>
        /// <value>The LampTechnology parameter.</value>
        public Parameter<int> LampTechnology => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.LampTechnologyKey];

        /// <summary>
        /// Property for the LuxLumGain parameter.
        /// </summary>
        /// <value>The LuxLumGain parameter.</value>
        public Parameter<int> LuxLumGain => (Parameter<int>)this.Parameters[ComBoxViewModelData.ParameterKeys.LuxLumGainKey];

        #endregion Properties
        #region ICloneable

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Cloned ComBox model.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which calls base.Copy directly. Unlike
            // the Copy override, a clone therefore raises no InvokeViewModelChanged notification.
            return new ComBoxViewModelData(this);
        }
        #endregion ICloneable
        #region IFeatureViewModel

        /// <summary>
        /// Copy viewModel data from another ViewModel.
        /// </summary>
        /// <param name="model">The ViewModel to Copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Copying first and notifying afterwards means listeners see the finished state, never
            // a half-copied model.
            base.Copy(model);
            this.InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares this and other <see cref="ViewModel" /> objects in terms of parameter enabled flags and values obtained from the device.
        /// </summary>
        /// <param name="other"><see cref="ViewModel" /> to be compared to the current one in a terms device related flags and values.</param>
        /// <param name="compareEnable">True to compare enable flags, false otherwise.</param>
        /// <param name="compareConfiguration">True to compare configuration parameters, false otherwise.</param>
        /// <returns>True if data received from the device are equal between objects, false otherwise.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // The switch on a null pattern acts as a type test. Any other FeatureViewModel type,
            // and null itself, compares as unequal before the base comparison runs.
            switch (other as ComBoxViewModelData)
            {
                case null:
                    return false;
            }

            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <inheritdoc />
        public override sealed void InitializeParameterDictionary()
        {
            // The keys are the nameof values of the matching properties, so a key and its property
            // always carry the same name. A duplicate key in this initializer would throw when it
            // is constructed.
            this.Parameters = new System.Collections.Generic.Dictionary<string, Parameter>
            {
                { ComBoxViewModelData.ParameterKeys.IntelligentLuminaireKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.IntelligentLuminaireKey, readableValueName: Strings.IntelligentLuminaireLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.SwitchingKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.SwitchingKey, readableValueName: Strings.SwitchingLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.PhotocellOnLevelKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.PhotocellOnLevelKey, readableValueName: Strings.PhotocellOnLevelLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false){ Unit = FeatureGenericStrings.ViewModel_Lux } },
                { ComBoxViewModelData.ParameterKeys.PhotocellOffLevelKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.PhotocellOffLevelKey, readableValueName: Strings.PhotocellOffLevelLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false){ Unit = FeatureGenericStrings.ViewModel_Lux } },
                { ComBoxViewModelData.ParameterKeys.LampLifeTimeKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.LampLifeTimeKey, readableValueName: Strings.LampLifeTimeLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false){ Unit = FeatureGenericStrings.ViewModel_Hours } },
                { ComBoxViewModelData.ParameterKeys.DimmingInterfaceKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.DimmingInterfaceKey, readableValueName: Strings.DimmingInterfaceLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.NumberOfDriversKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.NumberOfDriversKey, readableValueName: Strings.NumberOfDriversLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.NumberOfLampsKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.NumberOfLampsKey, readableValueName: Strings.NumberOfLampsLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.LampTechnologyKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.LampTechnologyKey, readableValueName: Strings.LampTechnologyLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
                { ComBoxViewModelData.ParameterKeys.LuxLumGainKey, new Parameter<int>(ComBoxViewModelData.ParameterKeys.LuxLumGainKey, readableValueName: Strings.LuxLumGainLabel, canClip: true, maskValue: (ulong)ColumnIndex.mq(19), checkMaskMinus1: false) },
            };
        }

        /// <summary>
        /// Set some default values to viewModel's parameters.
        /// </summary>
        private void SetDefaultValues()
        {
            // IntelligentLuminaire is a 0/1 flag that starts at 0.
            this.IntelligentLuminaire.Min = 0;
            this.IntelligentLuminaire.Max = 1;
            this.IntelligentLuminaire.Value = 0;
            // The Switching range is taken from the keys of SwitchingOptions. For example, keys 0,
            // 1 and 3 give Min 0 and Max 3. The default is the first listed entry, which is 0.
            this.Switching.Min = ComBoxViewModelDefaults.SwitchingOptions.Keys.Min();
            this.Switching.Max = ComBoxViewModelDefaults.SwitchingOptions.Keys.Max();
            this.Switching.Value = ComBoxViewModelDefaults.SwitchingOptions.Keys.First();
            // Both photocell levels share the same upper bound, but each takes its own default
            // value from ColumnIndex.mq.
            this.PhotocellOnLevel.Min = 0;
            this.PhotocellOnLevel.Max = ColumnIndex.mq(30);
            this.PhotocellOnLevel.Value = ColumnIndex.mq(31);
            this.PhotocellOffLevel.Min = 0;
            this.PhotocellOffLevel.Max = ColumnIndex.mq(30);
            this.PhotocellOffLevel.Value = ColumnIndex.mq(32);
            // A LampLifeTime of 0 hours is both the minimum and the starting value.
            this.LampLifeTime.Min = 0;
            this.LampLifeTime.Max = ColumnIndex.mq(33);
            this.LampLifeTime.Value = 0;
            // DimmingInterface runs from 0 to 3 and starts at 0.
            this.DimmingInterface.Min = 0;
            this.DimmingInterface.Max = 3;
            this.DimmingInterface.Value = 0;
            // NumberOfDrivers and NumberOfLamps start at 1, so 0 falls outside their allowed
            // range.
            this.NumberOfDrivers.Min = 1;
            this.NumberOfDrivers.Max = ColumnIndex.mq(30);
            this.NumberOfDrivers.Value = 1;
            this.NumberOfLamps.Min = 1;
            this.NumberOfLamps.Max = ColumnIndex.mq(30);
            this.NumberOfLamps.Value = 1;
            this.LampTechnology.Min = 0;
            this.LampTechnology.Max = ColumnIndex.mq(30);
            this.LampTechnology.Value = 0;
            // The upper bound of LuxLumGain uses the same ColumnIndex.mq(19) value that every
            // parameter above uses as its version.
            this.LuxLumGain.Min = 0;
            this.LuxLumGain.Max = ColumnIndex.mq(19);
            this.LuxLumGain.Value = ColumnIndex.mq(34);
        }
        #endregion IFeatureViewModel

        /// <summary>
        /// Collection of ComBoxViewModel parameter names.
        /// </summary>
        private static class ParameterKeys
        {
            /// <summary>
            /// Gets the name of the IntelligentLuminaire parameter.
            /// </summary>
            public static string IntelligentLuminaireKey => nameof(ComBoxViewModelData.IntelligentLuminaire);

            /// <summary>
            /// Gets the name of the Switching parameter.
            /// </summary>
            public static string SwitchingKey => nameof(ComBoxViewModelData.Switching);

            /// <summary>
            /// Gets the name of the PhotocellOnLevel parameter.
            /// </summary>
            public static string PhotocellOnLevelKey => nameof(ComBoxViewModelData.PhotocellOnLevel);

            /// <summary>
            /// Gets the name of the PhotocellOffLevel parameter.
            /// </summary>
            public static string PhotocellOffLevelKey => nameof(ComBoxViewModelData.PhotocellOffLevel);

            /// <summary>
            /// Gets the name of the LampLifeTime parameter.
            /// </summary>
            public static string LampLifeTimeKey => nameof(ComBoxViewModelData.LampLifeTime);

            /// <summary>
            /// Gets the name of the DimmingInterface parameter.
            /// </summary>
            public static string DimmingInterfaceKey => nameof(ComBoxViewModelData.DimmingInterface);

            /// <summary>
            /// Gets the name of the NumberOfDrivers parameter.
            /// </summary>
            public static string NumberOfDriversKey => nameof(ComBoxViewModelData.NumberOfDrivers);

            /// <summary>
            /// Gets the name of the NumberOfLamps parameter.
            /// </summary>
            public static string NumberOfLampsKey => nameof(ComBoxViewModelData.NumberOfLamps);

            /// <summary>
            /// Gets the name of the LampTechnology parameter.
            /// </summary>
            public static string LampTechnologyKey => nameof(ComBoxViewModelData.LampTechnology);
            /// <summary>
            /// Gets the name of the LuxLumGain parameter.
            /// </summary>
            public static string LuxLumGainKey => nameof(ComBoxViewModelData.LuxLumGain);
        }
    }

    /// <summary>
    /// Static class containing default values for parameters of <see cref="ComBoxViewModel" /> class.
    /// </summary>
    public static class ComBoxViewModelDefaults
    {
        /// <summary>
        /// Gets a dictionary with available defined values for SwitchingOptions parameter.
        /// </summary>
        public static System.Collections.Generic.Dictionary<int, string> SwitchingOptions { get; } = new System.Collections.Generic.Dictionary<int, string>()
        {
            {0, DataConverter.ToString(ComBoxModelValidatorDefaults.SwitchingNo) },
            {1, DataConverter.ToString(ComBoxModelValidatorDefaults.SwitchingBy1) },
            {3, DataConverter.ToString(ComBoxModelValidatorDefaults.SwitchingBy3) }
        };
    }
}
