using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureDriverTemperatureProtection
{
    /// <summary>
    /// Data of the feature
    /// </summary>
    public class DriverTemperatureProtectionViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Stop-dim must sit at least this many units below shutdown; it is exposed through
        /// StopDimShutdownMinimumMargin.
        /// </summary>
        private const int STOP_DIM_SHUTDOWN_MINIMUM_MARGIN = 2;

        /// <summary>
        /// The shutdown value that means "switched off". It is also the shutdown maximum, so the
        /// top of the range doubles as the off state.
        /// </summary>
        private const byte SHUTDOWN_DISABLED_VALUE = 255;

        /// <summary>
        /// The stop-dim value that means "switched off". It is also the stop-dim maximum, so the
        /// top of the range doubles as the off state.
        /// </summary>
        private const byte STOP_DIM_DISABLED_VALUE = 255;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTemperatureProtectionViewModelData"/> class.
        /// </summary>
        /// <param name="featureId"> feature id </param>
        /// <param name="readableName"> readable name </param>
        /// <param name="featureVersion"> version </param>
        /// <param name="featureIdExtension"> extension id </param>
        public DriverTemperatureProtectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameters must exist before defaults are set, because InitializeDefaultValues
            // reads them through the typed accessors.
            InitializeParameterDictionary();
            InitializeDefaultValues();

            // The validate and correct delegates are assigned in both constructors, so a clone
            // validates like the original.
            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = ViewModelValidator.ApplyViewModelRules;
        }

        /// <summary>
        /// cloning Constructor
        /// </summary>
        /// <param name="model"> model to clone </param>
        private DriverTemperatureProtectionViewModelData(DriverTemperatureProtectionViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ViewModelValidator.ValidateViewModel;
            CorrectModelDelegate = ViewModelValidator.ApplyViewModelRules;

            // The plain properties are copied here because base.Copy only handles the base-class
            // state.
            this.HasDtlEnable = model.HasDtlEnable;
            this.HasShutdown = model.HasShutdown;
            this.HasStopDim = model.HasStopDim;
            this.TMaxStartValue = model.TMaxStartValue;
            this.TMaxStopValue = model.TMaxStopValue;
            this.TMaxShutdownValue = model.TMaxShutdownValue;
            this.ShutDownMaxValue = model.ShutDownMaxValue;
            this.StopDimMaxValue = model.StopDimMaxValue;

            // A fresh dictionary is built so the clone does not share Parameter instances with the
            // source, and stop-dim and shutdown are marked present as the device properties do, so
            // values loaded or read into the clone are kept. base.Copy then fills it from the model.
            InitializeParameterDictionary();
            StopDim.SetHasParameter(HasStopDim);
            ShutDown.SetHasParameter(HasShutdown);
            base.Copy(model);
        }

        /// <summary>
        /// Represent the Shutdown disabled value
        /// </summary>
        public byte ShutDownDisabledValue => SHUTDOWN_DISABLED_VALUE;

        /// <summary>
        /// Represents the Stop Dim disabled value
        /// </summary>
        public byte StopDimDisabledValue => STOP_DIM_DISABLED_VALUE;

        /// <summary>
        /// Represent the Shutdown maximum value
        /// </summary>
        public byte ShutDownMaxValue { get; set; }

        /// <summary>
        /// Represent the Stop Dim maximum value
        /// </summary>
        public byte StopDimMaxValue { get; set; }

        /// <summary>
        /// Represents the Start Dim maximum value
        /// </summary>
        public byte TMaxStartValue { get; set; }

        /// <summary>
        /// Represents the Stop Dim maximum value
        /// </summary>
        public byte TMaxStopValue { get; set; }

        /// <summary>
        /// Represents the Shutdown maximum value
        /// </summary>
        public byte TMaxShutdownValue { get; set; }

        /// <summary>
        /// Represent the Start Dim parameter
        /// </summary>
        public Parameter<byte> StartDim => (Parameter<byte>)Parameters[FeatureSet.DriverTemperatureProtection.StartDim];

        /// <summary>
        /// Represent the Stop Dim parameter
        /// </summary>
        public DynamicVisibilityParameter<byte> StopDim => (DynamicVisibilityParameter<byte>)Parameters[FeatureSet.DriverTemperatureProtection.StopDim];

        /// <summary>
        /// Represent the Shutdown parameter
        /// </summary>
        public DynamicVisibilityParameter<byte> ShutDown => (DynamicVisibilityParameter<byte>)Parameters[FeatureSet.DriverTemperatureProtection.ShutDown];

        /// <summary>
        /// Represent the Dim Level parameter
        /// </summary>
        public Parameter<byte> DimLevel => (Parameter<byte>)Parameters[FeatureSet.DriverTemperatureProtection.DimLevel];

        /// <summary>
        /// Represent the distance between maximum level and minimum level for Dim Level parameter
        /// </summary>
        public int DimDistance => (int)Math.Ceiling((ConstantHelper.GetInt32(15) - DimLevel.Min) / ConstantHelper.GetDouble(0));

        /// <summary>
        /// True if the feature supports the DTL enable
        /// </summary>
        public bool HasDtlEnable { get; set; }

        /// <summary>
        /// Represent the Stop Dim minimum margin with Shutdown
        /// </summary>
        public int StopDimShutdownMinimumMargin => STOP_DIM_SHUTDOWN_MINIMUM_MARGIN;

        /// <summary>
        /// True if shutdown exists
        /// </summary>
        public bool HasShutdown { get; set; }

        /// <summary>
        /// True if Stop Dim exists
        /// </summary>
        public bool HasStopDim { get; set; }

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns> a copy of the object </returns>
        public override object Clone()
        {
            return new DriverTemperatureProtectionViewModelData(this);
        }

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Only this type can be copied from. A null or different model raises
            // ArgumentException before any state is changed.
            var other = model as DriverTemperatureProtectionViewModelData;
            if (other is null)
            {
                throw new ArgumentException(Strings.InvalidNullParam);
            }
            // Base state is copied before the local fields, and the change event fires last so
            // listeners see a complete copy.
            base.Copy(model);

            TMaxStartValue = other.TMaxStartValue;
            TMaxStopValue = other.TMaxStopValue;
            TMaxShutdownValue = other.TMaxShutdownValue;
            HasDtlEnable = other.HasDtlEnable;
            HasShutdown = other.HasShutdown;
            HasStopDim = other.HasStopDim;
            ShutDownMaxValue = other.ShutDownMaxValue;
            StopDimMaxValue = other.StopDimMaxValue;

            InvokeViewModelChanged(false);
        }

        /// <inheritdoc/>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other model type, or null, never compares equal.
            if (!(other is DriverTemperatureProtectionViewModelData pm))
            {
                return false;
            }

            bool compare = FeatureVersion == pm.FeatureVersion;

            // Feature Enabled
            compare &= HasEnabled == pm.HasEnabled;
            if (compareEnable)
            {
                compare &= FeatureEnabled == pm.FeatureEnabled;
            }

            // StopDim can be disabled whatever the value of the disabled parameter need to be applied
            compare &= StopDim.Value.Equals(pm.StopDim.Value);

            // ShutDown can be disabled whatever the value of the disabled parameter need to be applied
            compare &= ShutDown.Value.Equals(pm.ShutDown.Value);

            // A mismatch in version, enable flags, stop-dim or shutdown ends the check here,
            // before any per-parameter comparison.
            if (!compare)
            {
                return false;
            }

            // This collects the parameters whose value is the disabled marker, so they can be left
            // out of the detailed comparison.
            var parametersToCompare = new List<string>();

            // Compare shutdown
            var shutDown = ShutDown.Value;
            if (shutDown == SHUTDOWN_DISABLED_VALUE)
            {
                parametersToCompare.Add(Strings.LocalizedString08);
            }

            // Compare stopdim
            var stopDim = StopDim.Value;
            if (stopDim == STOP_DIM_DISABLED_VALUE)
            {
                parametersToCompare.Add(Strings.LocalizedString10);
            }

            // If configuration is not compared, or nothing is disabled, all parameters are
            // compared. Otherwise the collected ones are skipped.
            return compare && (!compareConfiguration || !parametersToCompare.Any() ?
                EqualsWithParams(pm, compareEnable, compareConfiguration) :
                ParametersAreEqualExcept(parametersToCompare, pm));
        }

        /// <inheritdoc />
        public override sealed void InitializeParameterDictionary()
        {
            // The dictionary is replaced rather than cleared, so existing references to the old
            // parameters no longer follow this model.
            Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {FeatureSet.DriverTemperatureProtection.StartDim,new Parameter<byte>(
                    FeatureSet.DriverTemperatureProtection.StartDim, Strings.LocalizedString09, true, (ulong)ConstantHelper.GetInt32(16), false)},
                {FeatureSet.DriverTemperatureProtection.StopDim,new DynamicVisibilityParameter<byte>(
                    FeatureSet.DriverTemperatureProtection.StopDim, Strings.LocalizedString10, STOP_DIM_DISABLED_VALUE)},
                {FeatureSet.DriverTemperatureProtection.ShutDown,new DynamicVisibilityParameter<byte>(
                    FeatureSet.DriverTemperatureProtection.ShutDown, Strings.LocalizedString08, SHUTDOWN_DISABLED_VALUE)},
                {FeatureSet.DriverTemperatureProtection.DimLevel,new Parameter<byte>(
                    FeatureSet.DriverTemperatureProtection.DimLevel, Strings.LocalizedString01, true, (ulong)ConstantHelper.GetInt32(16), false)}
            };
        }

        /// <summary>
        /// Sets the default values of the feature and its parameters
        /// </summary>
        private void InitializeDefaultValues()
        {
            // The backing field is set directly, so no change notification is raised during
            // construction.
            _enabled = true;

            HasShutdown = true;
            HasStopDim = true;
            ShutDownMaxValue = (byte)ConstantHelper.GetInt32(17);
            StopDimMaxValue = (byte)ConstantHelper.GetInt32(17);
            TMaxStartValue = (byte)ConstantHelper.GetInt32(17);
            // The stop and shutdown limits start at byte.MaxValue, which equals the disabled
            // markers.
            TMaxStopValue = byte.MaxValue;
            TMaxShutdownValue = byte.MaxValue;

            StartDim.Min = (byte)ConstantHelper.GetInt32(18);
            StartDim.Max = (byte)ConstantHelper.GetInt32(17);
            StartDim.Value = (byte)ConstantHelper.GetInt32(19);

            StopDim.Min = (byte)ConstantHelper.GetInt32(18);
            // The maximum equals the disabled value, so selecting the top of the range switches
            // stop-dim off.
            StopDim.Max = STOP_DIM_DISABLED_VALUE;
            StopDim.Value = (byte)ConstantHelper.GetInt32(20);

            ShutDown.Min = (byte)ConstantHelper.GetInt32(18);
            // The maximum equals the disabled value, so selecting the top of the range switches
            // shutdown off.
            ShutDown.Max = SHUTDOWN_DISABLED_VALUE;
            ShutDown.Value = (byte)ConstantHelper.GetInt32(21);

            DimLevel.Min = 0;
            DimLevel.Max = (byte)ConstantHelper.GetInt32(15);
            DimLevel.Value = 1;
        }
    }
}
