namespace FeatureActiLume.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FeatureActiLume.ViewModelDefaults;
    using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;

    using FeatureGenerics;
    using FeatureGenerics.ViewModel;

    using Utility;

    /// <summary>
    /// View model for the ActiLume general feature
    /// </summary>
    public class ActiLumeGeneralViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeGeneralViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">Feature identifier the model is being created for</param>
        /// <param name="readableName">Display name of the feature</param>
        /// <param name="fullFunctionality">Indicates whether or not the device supports full functionality</param>
        /// <param name="featureVersion">Version of the feature</param>
        /// <param name="featureIdExtension">Extension of the feature ID</param>
        public ActiLumeGeneralViewModelData(string featureId, string readableName, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature has no enable switch of its own. This flag is also compared in
            // EqualsViewModelFromDevice.
            this.HasEnabled = false;

            // Set before the parameters are built. EqualsViewModelFromDevice uses it to decide
            // whether FadeTime counts.
            this.FullFunctionality = fullFunctionality;

            // Must run before the Min/Max assignments below, because every parameter property
            // indexes this dictionary and would throw KeyNotFoundException if it were not filled
            // yet.
            this.InitializeParameterDictionary();

            // Each range is taken from the keys of a defaults lookup, so the bounds follow
            // whatever entries the lookup holds. An empty lookup makes Min()/Max() throw
            // InvalidOperationException here.
            var regions = ActiLumeGeneralViewModelDefaults.Regions;
            var modes = ActiLumeGeneralViewModelDefaults.Modes;
            var configurations = ActiLumeGeneralViewModelDefaults.Configurations;
            var irChannels = ActiLumeGeneralViewModelDefaults.IrChannels;
            var fadeTimes = ActiLumeGeneralViewModelDefaults.FadeTimes;
            var occupancyModes = ActiLumeGeneralViewModelDefaults.OccupancyModes;

            // If the region keys are 0..3, for example, Region accepts 0 to 3, even if a key in
            // between is missing.
            this.Region.Min = regions.Keys.Min();
            this.Region.Max = regions.Keys.Max();

            this.Mode.Min = modes.Keys.Min();
            this.Mode.Max = modes.Keys.Max();

            // The setpoint has no lookup of choices, so it uses fixed bounds instead of key
            // extremes.
            this.CalibratedSetpoint.Min = ActiLumeGeneralViewModelDefaults.MinCalibratedSetpoint;
            this.CalibratedSetpoint.Max = ActiLumeGeneralViewModelDefaults.MaxCalibratedSetpoint;

            this.Configuration.Min = configurations.Keys.Min();
            this.Configuration.Max = configurations.Keys.Max();

            this.OccupancySharing.Min = occupancyModes.Keys.Min();
            this.OccupancySharing.Max = occupancyModes.Keys.Max();

            this.FadeTime.Min = fadeTimes.Keys.Min();
            this.FadeTime.Max = fadeTimes.Keys.Max();

            this.IrChannel.Min = irChannels.Keys.Min();
            this.IrChannel.Max = irChannels.Keys.Max();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model">The model to copy</param>
        protected ActiLumeGeneralViewModelData(ActiLumeGeneralViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // FullFunctionality is not in the parameter dictionary, so the base copy cannot carry
            // it and it is copied here.
            this.FullFunctionality = model.FullFunctionality;
            // A fresh dictionary is built so the clone never shares Parameter instances with the
            // source before values are copied in.
            this.InitializeParameterDictionary();
            // base.Copy is called directly, not the override, so building a clone raises no
            // view-model-changed notification.
            base.Copy(model);
        }

        /// <summary>
        /// Gets the ActiLume region
        /// </summary>
        public Parameter<int> Region => (Parameter<int>)this.Parameters[ParameterKeys.RegionKey];

        /// <summary>
        /// Gets the ActiLume mode
        /// </summary>
        public Parameter<int> Mode => (Parameter<int>)this.Parameters[ParameterKeys.Mode];

        /// <summary>
        /// Gets the ActiLume calibrated setpoint
        /// </summary>
        public Parameter<int> CalibratedSetpoint => (Parameter<int>)this.Parameters[ParameterKeys.CalibratedSetpointKey];

        /// <summary>
        /// Gets the ActiLume configuration
        /// </summary>
        public Parameter<int> Configuration => (Parameter<int>)this.Parameters[ParameterKeys.ConfigurationKey];

        /// <summary>
        /// Gets a value indicating whether HVAC messages should be sent
        /// </summary>
        public Parameter<bool> SendHvacMessages => (Parameter<bool>)this.Parameters[ParameterKeys.SendHvacMessagesKey];

        /// <summary>
        /// Gets how many minutes to remain unoccupied before listening to other ActiLume occupancy sensors
        /// </summary>
        public Parameter<int> OccupancySharing => (Parameter<int>)this.Parameters[ParameterKeys.OccupancySharingKey];

        /// <summary>
        /// Gets the occupancy fade time
        /// </summary>
        public Parameter<int> FadeTime => (Parameter<int>)this.Parameters[ParameterKeys.FadeTimeKey];

        /// <summary>
        /// Gets the ActiLume IR channel
        /// </summary>
        public Parameter<int> IrChannel => (Parameter<int>)this.Parameters[ParameterKeys.IrChannelKey];

        /// <summary>
        /// Gets a value indicating whether burn in is enabled
        /// </summary>
        public Parameter<bool> BurnIn => (Parameter<bool>)this.Parameters[ParameterKeys.BurnInKey];

        /// <summary>
        /// Gets a value indicating whether walk test is enabled
        /// </summary>
        public Parameter<bool> WalkTest => (Parameter<bool>)this.Parameters[ParameterKeys.WalkTestKey];

        /// <inheritdoc />
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone keeps the source's FullFunctionality
            // and parameter values.
            return new ActiLumeGeneralViewModelData(this);
        }

        /// <inheritdoc />
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of any other type, or null, never counts as equal.
            var otherModel = other as ActiLumeGeneralViewModelData;
            if (otherModel == null)
            {
                return false;
            }

            // Every check below folds into this flag with &= instead of returning early. The
            // result is true only if all checks that apply match.
            bool equals = this.HasEnabled == otherModel.HasEnabled;

            if (compareEnable)
            {
                // The enabled state counts only when the caller asks for it. This lets a device
                // read be compared on configuration alone.
                equals &= this.FeatureEnabled == otherModel.FeatureEnabled;
            }

            equals &= this.FeatureVersion == otherModel.FeatureVersion;
            // Models that differ in FullFunctionality are never equal, whatever their parameters
            // hold.
            equals &= this.FullFunctionality == otherModel.FullFunctionality;

            // When compareConfiguration is false, only the flags and version above decide
            // equality.
            if (compareConfiguration)
            {
                equals &= this.Region.Equals(otherModel.Region);
                equals &= this.Mode.Equals(otherModel.Mode);
                equals &= this.CalibratedSetpoint.Equals(otherModel.CalibratedSetpoint);
                equals &= this.Configuration.Equals(otherModel.Configuration);
                equals &= this.OccupancySharing.Equals(otherModel.OccupancySharing);
                equals &= this.IrChannel.Equals(otherModel.IrChannel);
                equals &= this.BurnIn.Equals(otherModel.BurnIn);
                equals &= this.WalkTest.Equals(otherModel.WalkTest);
                equals &= this.SendHvacMessages.Equals(otherModel.SendHvacMessages);
                // FadeTime counts only for full-functionality devices. A limited device can report
                // any fade time and still match. The check reads this side's flag, but the line
                // above has already required both flags to agree.
                if (this.FullFunctionality)
                {
                    equals &= this.FadeTime.Equals(otherModel.FadeTime);
                }
            }

            // A false from the enable, version or full-functionality check cannot be undone by the
            // parameter checks.
            return equals;
        }

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Copying from a different model type is rejected rather than partly applied.
            var other = model as ActiLumeGeneralViewModelData;
            if (other == null)
            {
                throw new ArgumentException("Model must be a ActiLumeGeneralViewModelData");
            }

            // Set before the parameters are copied, so the flag and the values come from the same
            // source.
            this.FullFunctionality = other.FullFunctionality;

            base.Copy(other);
            // Raised only after all values are in place, so listeners never see a half-copied
            // model.
            this.InvokeViewModelChanged(false);
        }

        /// <inheritdoc />
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // Only FullFunctionality takes part in this extended comparison.
            var otherModel = other as ActiLumeGeneralViewModelData;
            // If the other model is null or of another type, the lifted comparison is bool versus
            // null. It yields false, so such models are never extended-equal.
            var fullFunctionality = this.FullFunctionality == otherModel?.FullFunctionality;

            return fullFunctionality;
        }

        /// <inheritdoc/>
        public sealed override void InitializeParameterDictionary()
        {
#pragma warning disable IDE0037 // Use inferred member name, this causes some problems with understanding what the purpose of these are clearer and should remain how it is.
            // Each call replaces the whole dictionary. Any Min/Max set earlier is lost, so the
            // ranges must be assigned after this runs.
            this.Parameters = new Dictionary<string, Parameter>
            {
                { ParameterKeys.RegionKey, new Parameter<int>(ParameterKeys.RegionKey, Strings.Region, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.Mode, new Parameter<int>(ParameterKeys.Mode, Strings.Mode, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.CalibratedSetpointKey, new Parameter<int>(ParameterKeys.CalibratedSetpointKey, Strings.CalibratedSetpoint, false, (ulong)Constants.MaximumIndependentDevices, false) { Unit = FeatureGenericStrings.ViewModel_Lux } },
                { ParameterKeys.ConfigurationKey, new Parameter<int>(ParameterKeys.ConfigurationKey, Strings.Configuration, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.SendHvacMessagesKey, new Parameter<bool>(ParameterKeys.SendHvacMessagesKey, Strings.SendHvacMessages, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.OccupancySharingKey, new Parameter<int>(ParameterKeys.OccupancySharingKey, Strings.OccupancySharing, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.FadeTimeKey, new Parameter<int>(ParameterKeys.FadeTimeKey, Strings.FadeTime, false, (ulong)Constants.MaximumIndependentDevices, false) { Unit = FeatureGenericStrings.ViewModel_Seconds } },
                { ParameterKeys.IrChannelKey, new Parameter<int>(ParameterKeys.IrChannelKey, Strings.IrChannel, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.BurnInKey, new Parameter<bool>(ParameterKeys.BurnInKey, Strings.BurnIn, false, (ulong)Constants.MaximumIndependentDevices, false) },
                { ParameterKeys.WalkTestKey, new Parameter<bool>(ParameterKeys.WalkTestKey, Strings.WalkTest, false, (ulong)Constants.MaximumIndependentDevices, false) }
            };
#pragma warning restore IDE0037 // Use inferred member name
        }

        /// <summary>
        /// Applies the device specific default values in <see cref="IActiLumeGeneralDeviceSpecificDefaults"/> to the view model.
        /// </summary>
        /// <param name="value">Default values to apply</param>
        internal void ApplyDeviceDefaults(IActiLumeGeneralDeviceSpecificDefaults value)
        {
            // Values are assigned as given. No check against the Min/Max ranges happens here.
            this.Region.Value = value.Region;
            this.Mode.Value = value.Mode;
            this.CalibratedSetpoint.Value = value.CalibratedSetpoint;
            this.Configuration.Value = value.Configuration;
            this.SendHvacMessages.Value = value.SendHvacMessages;
            this.OccupancySharing.Value = value.OccupancySharing;
            // FadeTime is set even on devices without full functionality, although device
            // comparison ignores it there.
            this.FadeTime.Value = value.FadeTime;
            this.IrChannel.Value = value.IrChannel;
            this.BurnIn.Value = value.BurnIn;
            this.WalkTest.Value = value.WalkTest;
        }

        /// <summary>
        /// Static class for the parameter keys
        /// </summary>
        private static class ParameterKeys
        {
            /// <summary>
            /// Gets the ActiLume region
            /// </summary>
            public static string RegionKey => "Region";

            /// <summary>
            /// Gets the ActiLume mode
            /// </summary>
            public static string Mode => nameof(Mode);

            /// <summary>
            /// Gets the ActiLume calibrated setpoint
            /// </summary>
            public static string CalibratedSetpointKey => "CalibratedSetpoint";

            /// <summary>
            /// Gets the ActiLume configuration
            /// </summary>
            public static string ConfigurationKey => "Configuration";

            /// <summary>
            /// Gets a value indicating whether HVAC messages should be sent
            /// </summary>
            public static string SendHvacMessagesKey => "SendHvacMessages";

            /// <summary>
            /// Gets a value indicating the ActiLume occupancy sharing state
            /// </summary>
            public static string OccupancySharingKey => "OccupancySharing";

            /// <summary>
            /// Gets the fade time
            /// </summary>
            public static string FadeTimeKey => "FadeTime";

            /// <summary>
            /// Gets the IR channel
            /// </summary>
            public static string IrChannelKey => "IrChannel";

            /// <summary>
            /// Gets a value indicating whether burn in is enabled
            /// </summary>
            public static string BurnInKey => "BurnIn";

            /// <summary>
            /// Gets a value indicating whether walk test is enabled
            /// </summary>
            public static string WalkTestKey => "WalkTest";
        }
    }
}
