using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// This class represents the view model for wired ActiLume sub-features. The sub-feature is
    /// responsible for one specific mode of the device and, additionally, the parameter values
    /// that link that mode to one or all other modes, and other parameter values that determine
    /// whether groups of ActiCore or ActiWave fixtures are light-controlled using the separate
    /// modes.
    /// </summary>
    public class ActiLumeWiredModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Five groups are always created and always filled with defaults. Without full
        /// functionality only the first four take part in the comparison with device data.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// This fixes how many entries the mode-based linking container gets. It must be set before
        /// InitializeParameterDictionary runs.
        /// </summary>
        private readonly int _numberOfModes;

        private int _mode;

        #region public Properties

        /// <summary>
        /// This property serves to provide specific device default values of the wired ActiLume
        /// mode this view model is responsible for.
        /// </summary>
        public IActiLumeWiredModeDeviceSpecificDefaults DeviceRealDefaults { get; set; }

        /// <summary>
        /// This property is the number of the wired ActiLume mode this view model is responsible
        /// for.
        /// </summary>
        public int Mode { get => _mode; }

        /// <summary>
        /// This property contains the value whether the device is appropriate for group-based
        /// linking of ActiCore and ActiWave fixtures. This is only valid if
        /// <see cref="FeatureViewModel.DataLost"/> is false.
        /// </summary>
        public bool HasGroupBasedLinking { get; set; }

        /// <summary>
        /// This property contains the value whether the device is appropriate for mode-based
        /// linking with the other modes. This is only valid if
        /// <see cref="FeatureViewModel.DataLost"/> is false.
        /// </summary>
        public bool HasModeBasedLinking { get; set; }

        /// <summary>
        /// This property contains the value whether the device is appropriate for use of group
        /// number 5 of ActiCore and ActiWave fixtures.
        /// </summary>
        public bool HasGroup5 { get; set; }

        /// <summary>
        /// This property serves to access the color capture hold parameter of this mode.
        /// </summary>
        public Parameter<int> HoldTimer
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.HoldTimer];
        }

        /// <summary>
        /// This property serves to access the color capture prolong parameter of this mode.
        /// </summary>
        public Parameter<int> ProlongTimer
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.ProlongTimer];
        }

        /// <summary>
        /// This property serves to access the parameter that marks if the color capture prolong
        /// time is infinite on this mode.
        /// </summary>
        public Parameter<bool> ProlongTimeInfinite
        {
            get => (Parameter<bool>)Parameters[ActiLumeWiredModeParameters.ProlongTimeInfinite];
        }

        /// <summary>
        /// This property serves to access the smart timer parameter of this mode.
        /// </summary>
        public Parameter<int> SmartTimer
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.SmartTimer];
        }

        /// <summary>
        /// This property serves to access the panic light output parameter of this mode.
        /// </summary>
        public Parameter<int> LightStatus
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.LightStatus];
        }

        /// <summary>
        /// This property serves to access the full light turn off level parameter of the
        /// background (energy saving) luminaires of this mode.
        /// </summary>
        public Parameter<int> BackgroundLevel
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.BackgroundLevel];
        }

        /// <summary>
        /// This property serves to access the PIR dwell time parameter of this mode.
        /// </summary>
        public Parameter<int> DwellTime
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.DwellTime];
        }

        /// <summary>
        /// This property serves to access the DR setpoint parameter of this mode.
        /// </summary>
        public Parameter<int> CalibratedSetpoint
        {
            get => (Parameter<int>)Parameters[ActiLumeWiredModeParameters.CalibratedSetpoint];
        }

        /// <summary>
        /// This property serves to access the daylight regulation cutoff parameter of this mode.
        /// </summary>
        public Parameter<byte> DaylightRegulationCutoff
        {
            get => (Parameter<byte>)Parameters[ActiLumeWiredModeParameters.DaylightRegulationCutoff];
        }

        /// <summary>
        /// This property serves to access the group view model data of this mode.
        /// </summary>
        public ContainerParameter<ActiLumeWiredModeGroupData> GroupData
        {
            get => (ContainerParameter<ActiLumeWiredModeGroupData>)Parameters[ActiLumeWiredModeParameters.GroupData];
        }

        /// <summary>
        /// This property serves to access the parameters which link the various modes to this
        /// mode.
        /// </summary>
        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues
        {
            get => (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.ModeBasedLinking];
        }

        /// <summary>
        /// This property serves to access the parameters which link the groups of ActiCore and
        /// ActiWave fixtures that are controlled by this mode to the other groups controlled by
        /// the other modes.
        /// </summary>
        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues
        {
            get => (ContainerParameter<Parameter<int>>)Parameters[ActiLumeWiredModeParameters.GroupBasedLinking];
        }

        /// <summary>
        /// This property serves to access the Grace Timer of this mode.
        /// </summary>
        public Parameter<int> GraceTimer
        {
            get => (Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer];
        }

        /// <summary>
        /// This property serves to access the grace fading parameter of this mode
        /// </summary>
        public Parameter<bool> GraceFading
        {
            get => (Parameter<bool>)Parameters[ActiLumeModeParameters.GraceFading];
        }

        /// <summary>
        /// This property serves to access the retention time of this mode.
        /// </summary>
        public Parameter<int> RetentionTime
        {
            get => (Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime];
        }

        #endregion

        /// <summary>
        /// This constructor instantiates this sub-feature for wired ActiLume devices.
        /// </summary>
        /// <param name="featureId">
        /// This parameter is the ID for the feature represented by this view model.
        /// </param>
        /// <param name="readableName">
        /// This parameter is the readable name for the feature represented by this view model.
        /// </param>
        /// <param name="mode">
        /// This parameter is the number of the wired ActiLume mode this view model is responsible
        /// for.
        /// </param>
        /// <param name="numberOfModes">
        /// This parameter is the number of wired ActiLume modes available.
        /// </param>
        /// <param name="featureVersion">
        /// This parameter is the version of the ActiLume feature.
        /// </param>
        /// <param name="fullFunctionality">
        /// This parameter is true if the devices featuring this feature have the opportunity to be
        /// reset manually.
        /// </param>
        /// <param name="featureIdExtension">
        /// This parameter is the extension of the ID for the feature represented by this view
        /// model.
        /// </param>
        public ActiLumeWiredModeViewModelData(string featureId,
                                              string readableName,
                                              int mode,
                                              int numberOfModes,
                                              bool fullFunctionality,
                                              int featureVersion = 1,
                                              int? featureIdExtension = null)
                                             : base(featureId,
                                                    readableName,
                                                    featureVersion,
                                                    featureIdExtension)
        {
            // This sub-feature has no enable switch of its own.
            HasEnabled = false;
            _mode = mode;
            // This must be assigned before InitializeParameterDictionary below, because that
            // method sizes the mode-based linking container from this field.
            _numberOfModes = numberOfModes;

            FullFunctionality = fullFunctionality;

            ValidateModelDelegate = ActiLumeWiredModeValidator.Validate;
            CorrectModelDelegate = ActiLumeWiredModeValidator.ValidateViewModel;
            // Every typed property below reads from the Parameters dictionary, so the ranges can
            // only be set after it has been built.
            InitializeParameterDictionary();

            HoldTimer.Min = ActiLumeWiredModeViewModelDefaults.MinHoldTimer;
            HoldTimer.Max = ActiLumeWiredModeViewModelDefaults.MaxHoldTimer;

            ProlongTimer.Min = ActiLumeWiredModeViewModelDefaults.MinProlongTimer;
            ProlongTimer.Max = ActiLumeWiredModeViewModelDefaults.MaxProlongTimer;

            SmartTimer.Min = ActiLumeWiredModeViewModelDefaults.MinSmartTimer;
            SmartTimer.Max = ActiLumeWiredModeViewModelDefaults.MaxSmartTimer;

            BackgroundLevel.Min = ActiLumeWiredModeViewModelDefaults.MinBackgroundLevel;
            BackgroundLevel.Max = ActiLumeWiredModeViewModelDefaults.MaxBackgroundLevel;

            DwellTime.Min = ActiLumeWiredModeViewModelDefaults.MinDwellTime;
            DwellTime.Max = ActiLumeWiredModeViewModelDefaults.MaxDwellTime;

            CalibratedSetpoint.Min = ActiLumeWiredModeViewModelDefaults.MinCalibratedSetpoint;
            CalibratedSetpoint.Max = ActiLumeWiredModeViewModelDefaults.MaxCalibratedSetpoint;

            DaylightRegulationCutoff.Min = ActiLumeWiredModeViewModelDefaults.MinDaylightRegulationCutoff;

            DaylightRegulationCutoff.Max =
                ActiLumeWiredModeViewModelDefaults.MaxDaylightRegulationCutoff;

            // This initial value is set after Min and Max, so it sits inside a range that is
            // already in place.
            DaylightRegulationCutoff.Value = 1;

            var lightStatusValues = ActiLumeWiredModeViewModelDefaults.LightStatusValues;
            // The allowed light status range runs from the smallest to the largest key of the
            // lookup table. For example, keys 0, 1 and 2 give Min 0 and Max 2.
            LightStatus.Min = lightStatusValues.Keys.Min();
            LightStatus.Max = lightStatusValues.Keys.Max();

            // Both linking containers use the same range, taken from the keys of the linking
            // options table.
            int minLinkingValue = ActiLumeWiredModeViewModelDefaults.LinkingOptions.Keys.Min();
            int maxLinkingValue = ActiLumeWiredModeViewModelDefaults.LinkingOptions.Keys.Max();

            // Grace timer, retention time and mode-based linking ranges are only set for
            // full-functionality devices. Otherwise those parameters keep the limits they were
            // created with.
            if (fullFunctionality)
            {
                var graceTimerValues = ActiLumeWiredModeViewModelDefaults.GraceTimerValues;

                GraceTimer.Min = graceTimerValues.Keys.Min();
                GraceTimer.Max = graceTimerValues.Keys.Max();

                var retentionTimes = ActiLumeWiredModeViewModelDefaults.RetentionTimes;

                RetentionTime.Min = retentionTimes.Keys.Min();
                RetentionTime.Max = retentionTimes.Keys.Max();

                // Mode based linking configuration parameters.
                for (int parameter = 0; parameter < ModeBasedLinkingValues.Parameters.Count; ++parameter)
                {
                    ModeBasedLinkingValues.Parameters[parameter].Min = minLinkingValue;
                    ModeBasedLinkingValues.Parameters[parameter].Max = maxLinkingValue;
                }
            }

            // Group based linking configuration parameters.
            for (int parameter = 0; parameter < GroupBasedLinkingValues.Parameters.Count; ++parameter)
            {
                GroupBasedLinkingValues.Parameters[parameter].Min = minLinkingValue;
                GroupBasedLinkingValues.Parameters[parameter].Max = maxLinkingValue;
            }
        }

        #region private Class Constructor for Copy

        /// <summary>
        /// Creates a clone with its own new parameter objects and copies the other model's values
        /// into them. It does not raise ViewModelChanged, unlike Copy.
        /// </summary>
        private ActiLumeWiredModeViewModelData(ActiLumeWiredModeViewModelData model)
                                              : base(model.FeatureId,
                                                     model.ReadableName,
                                                     model.FeatureVersion,
                                                     model.FeatureIdExtension)
        {
            this._mode = model.Mode;
            _numberOfModes = model._numberOfModes;
            HasGroupBasedLinking = model.HasGroupBasedLinking;
            HasModeBasedLinking = model.HasModeBasedLinking;
            FullFunctionality = model.FullFunctionality;
            ValidateModelDelegate = ActiLumeWiredModeValidator.Validate;
            CorrectModelDelegate = ActiLumeWiredModeValidator.ValidateViewModel;
            // The fresh dictionary must exist before base.Copy, because that call fills the
            // parameters created here.
            InitializeParameterDictionary();

            base.Copy(model);
        }

        #endregion

        #region public Methods

        #region IViewModelData Implementations

        /// <summary>
        /// This method returns an identical clone of this data object.
        /// </summary>
        /// <returns>
        /// This method returns an identical data object copy of this data object.
        /// </returns>
        public override object Clone() => new ActiLumeWiredModeViewModelData(this);

        /// <summary>
        /// This method checks this object for equality with a given object ignoring
        /// read-only-parameters and current values.
        /// </summary>
        /// <param name="other">
        /// The object this object is check for equality with.
        /// </param>
        /// <param name="compareEnable">
        /// This parameter determines whether the enable state of the models need to be identical
        /// or not.
        /// </param>
        /// <param name="compareConfiguration">
        /// This parameter determines whether the configuration parameters of the models need to
        /// be identical or not.
        /// </param>
        /// <returns>
        /// True if the content of this object is identical with the given object, false otherwise.
        /// </returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other,
                                                       bool compareEnable,
                                                       bool compareConfiguration)
        {
            // Any other type, including null, compares as unequal instead of throwing.
            var otherModel = other as ActiLumeWiredModeViewModelData;

            if (otherModel == null) return false;

            // Grace fading, grace timer and retention time are compared here even when
            // compareConfiguration is false.
            bool result = HasEnabled == otherModel.HasEnabled;
            result &= ((Parameter)GraceFading).Equals(otherModel.GraceFading);
            result &= HasGroupBasedLinking == otherModel.HasGroupBasedLinking;
            result &= ((Parameter)GraceTimer).Equals(otherModel.GraceTimer);
            result &= FeatureIdExtension == otherModel.FeatureIdExtension;
            result &= FeatureVersion == otherModel.FeatureVersion;
            result &= FullFunctionality == otherModel.FullFunctionality;
            // When compareEnable is false, the enable state is ignored completely.
            result &= compareEnable ? FeatureEnabled == otherModel.FeatureEnabled : true;
            result &= ((Parameter)RetentionTime).Equals(otherModel.RetentionTime);
            result &= HasModeBasedLinking == otherModel.HasModeBasedLinking;
            result &= Mode == otherModel.Mode;
            // The configuration is compared only on request. See EqualsConfigurationFromDevice for
            // the fields it skips.
            result &= compareConfiguration ? EqualsConfigurationFromDevice(otherModel) : true;

            return result;
        }

        /// <summary>
        /// This method copies the configuration parameters from the device and the parameters that
        /// never come from the device but never change of a given parameter to this data object.
        /// </summary>
        /// <param name="model">
        /// The parameters of this parameter is copied to this data object.
        /// </param>
        public override void Copy(FeatureViewModel model)
        {
            // Unlike the equality methods, this method rejects a model of another type with an
            // exception.
            var otherModel = model as ActiLumeWiredModeViewModelData;

            if (otherModel == null)
                throw new ArgumentException(ResourceStrings.GetString(23741));

            this._mode = otherModel.Mode;
            HasGroupBasedLinking = otherModel.HasGroupBasedLinking;
            HasModeBasedLinking = otherModel.HasModeBasedLinking;
            base.Copy(otherModel);
            // Listeners are notified only after mode, linking flags and parameters have all been
            // copied, so they never see a half-copied state.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// This method performs an extended equals operation comparing feature level data
        /// like support for mode based linking with this object and the given one and ignoring the
        /// set level the given feature and its subs are based on as defined by
        /// <see cref="FeatureGenerics.Interfaces.IFeatureData.FeatureVersion"/> and
        /// <see cref="FeatureGenerics.Interfaces.IFeatureData.FeatureIdExtension"/>.
        /// </summary>
        /// <param name="other">
        /// This parameter is another feature data object which is different regarding extension
        /// and version of a common feature.
        /// </param>
        /// <returns>
        /// True if feature level data is identical between the given object and this object,
        /// false otherwise.
        /// </returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // Only the mode number and the two linking capability flags are compared. Version,
            // extension and parameter values are not compared.
            var otherModel = other as ActiLumeWiredModeViewModelData;

            if (otherModel == null) return false;
            if (Mode != otherModel.Mode) return false;
            if (HasGroupBasedLinking != otherModel.HasGroupBasedLinking) return false;
            if (HasModeBasedLinking != otherModel.HasModeBasedLinking) return false;

            return true;
        }

        /// <summary>
        /// This method initializes the <see cref="FeatureViewModel.Parameters"/> dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The group container always holds NUMBER_OF_GROUPS entries, regardless of HasGroup5
            // or FullFunctionality.
            var groupData = new ContainerParameter<ActiLumeWiredModeGroupData>(
                    ActiLumeWiredModeParameters.GroupData,
                    Strings.ViewModel_LIV_Group_Data);

            for (int group = 0; group < NUMBER_OF_GROUPS; ++group)
            {
                // Captions are 1-based, so index 0 is shown as group 1 and index 4 as group 5.
                int readableNumber = group + 1;
                groupData.Parameters.Add(
                    new ActiLumeWiredModeGroupData(ActiLumeWiredModeParameters.GroupModeValue,
                          string.Format(Strings.ViewModel_LIV_Group_ForMode_X, readableNumber)));
            }

            var modeBasedLinking = new ContainerParameter<Parameter<int>>(
                ActiLumeWiredModeParameters.ModeBasedLinking,
                Strings.ViewModel_LIV_Configuration_Mode);

            // The number of entries equals _numberOfModes. When that is zero, the container stays
            // empty.
            for (int mode = 0; mode < _numberOfModes; ++mode)
            {
                // This is the 1-based mode number used in the caption. For example, index 2 gives
                // "3".
                int readableMode = mode + 1;
                modeBasedLinking.Parameters.Add(
                        new Parameter<int>(ActiLumeWiredModeParameters.ModeBasedLinkingValue,
                                           string.Format(Strings.ViewModel_LIV_Configuration_ModeX,
                                           readableMode),
                                           true,
                                           ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                           false));
            }

            var groupBasedLinking = new ContainerParameter<Parameter<int>>(
                ActiLumeWiredModeParameters.GroupBasedLinking,
                Strings.ViewModel_LIV_Configuration_Group);

            // Group-based linking has exactly two entries in this order: index 0 is schedule and
            // index 1 is motion. ApplyDeviceDefaults fills them by position.
            groupBasedLinking.Parameters.Add(
                         new Parameter<int>(
                             ActiLumeWiredModeParameters.GroupBasedLinkingValue,
                             Strings.ViewModel_LIV_Configuration_Schedule_X,
                             true,
                             ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                             false)
                        );
            groupBasedLinking.Parameters.Add(
                 new Parameter<int>(ActiLumeWiredModeParameters.GroupBasedLinkingValue,
                                     Strings.ViewModel_LIV_Configuration_Motion_X,
                                     true,
                                     ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                     false)
                );

            // This replaces the whole dictionary. Every parameter object and every Min or Max
            // limit set earlier is discarded, so limits must be set after this call.
            Parameters = new Dictionary<string, Parameter>
                {
                    {ActiLumeWiredModeParameters.HoldTimer, new Parameter<int>(
                                       ActiLumeWiredModeParameters.HoldTimer,
                                       Strings.ViewModel_LIV_Caption_Capture_Hold_Timer_Mode_X,
                                       true,
                                       ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                       false)
                                      {
                                          Unit = FeatureGenericStrings.ViewModel_HalfMinutes
                                      }
                    },
                    {ActiLumeWiredModeParameters.ProlongTimer, new Parameter<int>(
                                       ActiLumeWiredModeParameters.ProlongTimer,
                                       Strings.ViewModel_LIV_Caption_Capture_Prolong_Timer_Mode_X,
                                       true,
                                       ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                       false)
                                       {
                                           Unit = FeatureGenericStrings.ViewModel_Minutes
                                       }
                    },
                    {ActiLumeWiredModeParameters.ProlongTimeInfinite, new Parameter<bool>(
                                            ActiLumeWiredModeParameters.ProlongTimeInfinite,
                                            Strings.ViewModel_LIV_Caption_Capture_Prolong_Infinite_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                    },
                    {ActiLumeWiredModeParameters.SmartTimer, new Parameter<int>(
                                            ActiLumeWiredModeParameters.SmartTimer,
                                            Strings.ViewModel_LIV_Caption_Smart_Timer_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Minutes
                                            }
                    },
                    {ActiLumeWiredModeParameters.LightStatus, new Parameter<int>(
                                            ActiLumeWiredModeParameters.LightStatus,
                                            Strings.ViewModel_LIV_Caption_Light_Status_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                    },
                    {ActiLumeWiredModeParameters.BackgroundLevel, new Parameter<int>(
                                            ActiLumeWiredModeParameters.BackgroundLevel,
                                            Strings.ViewModel_LIV_Caption_Background_Level_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Percentage
                                            }
                    },
                    {ActiLumeWiredModeParameters.DwellTime, new Parameter<int>(
                                            ActiLumeWiredModeParameters.DwellTime,
                                            Strings.ViewModel_LIV_Caption_Dwell_Time_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Seconds
                                            }
                    },
                    {ActiLumeWiredModeParameters.CalibratedSetpoint, new Parameter<int>(
                                            ActiLumeWiredModeParameters.CalibratedSetpoint,
                                            Strings.ViewModel_LIV_Caption_DR_Calibrated_Setpoint_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Lux
                                            }
                    },
                    {ActiLumeWiredModeParameters.DaylightRegulationCutoff, new Parameter<byte>(
                                            ActiLumeWiredModeParameters.DaylightRegulationCutoff,
                                            Strings.ViewModel_LIV_Caption_DRCutoff_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Percentage
                                            }
                    },
                    {ActiLumeWiredModeParameters.GroupData, groupData},
                    {ActiLumeWiredModeParameters.ModeBasedLinking, modeBasedLinking},
                    {ActiLumeWiredModeParameters.GroupBasedLinking, groupBasedLinking},
                    { ActiLumeWiredModeParameters.GraceTimer, new Parameter<int>(
                                             ActiLumeWiredModeParameters.GraceTimer,
                                             Strings.ViewModel_LIV_Caption_Grace_Timer_Mode_X,
                                             true,
                                             ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                             false)
                                             {
                                                 Unit = FeatureGenericStrings.ViewModel_Seconds
                                             }
                    },
                    { ActiLumeWiredModeParameters.GraceFading, new Parameter<bool>(
                                            ActiLumeWiredModeParameters.GraceFading,
                                            Strings.ViewModel_LIV_Caption_Grace_Fading_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                    },
                    { ActiLumeWiredModeParameters.RetentionTime, new Parameter<int>(
                                            ActiLumeWiredModeParameters.RetentionTime,
                                            Strings.ViewModel_LIV_Caption_Retention_Time_Mode_X,
                                            true,
                                            ReadOnlyFlags.NoIdAndNotWritable | ReadOnlyFlags.ViewMandatory,
                                            false)
                                            {
                                                Unit = FeatureGenericStrings.ViewModel_Minutes
                                            }
                    }
                };
        }

        #endregion

        #region DeviceSpecificDefaults

        /// <summary>
        /// This method applies view model defaults which can be provided through device
        /// specific defaults.
        /// They overwrite any view model defaults set in the constructor. This method is invoked
        /// from <see cref="FeatureGenerics.Communication.CommunicationController.IViewModelMapping"/>
        /// objects to assimilate devices of a newer generation to older ones as far as possible.
        /// </summary>
        /// <param name="deviceDefaults">
        /// These are the device defaults this method uses to set the view model values.
        /// </param>
        internal void ApplyDeviceDefaults(
            IActiLumeWiredModeDeviceSpecificDefaults deviceDefaults)
        {
            // Every value is indexed by this view model's own mode, so one set of device defaults
            // can serve every mode instance.
            HoldTimer.Value = deviceDefaults.GetHoldTimer(_mode);

            // The length of this array must not exceed the two group-based linking entries,
            // because each element is written by position.
            var groupBasedLinkingDefaults = deviceDefaults.GetGroupBasedLinkingValues(_mode);

            // The loop bound comes from the defaults array, not from the container. A shorter
            // array leaves the remaining entries unchanged.
            for (int mode = 0; mode < groupBasedLinkingDefaults.Length; ++mode)
            {
                GroupBasedLinkingValues.Parameters[mode].Value =
                    groupBasedLinkingDefaults[mode];
            }

            // The length of this array must not exceed _numberOfModes, the size of the mode-based
            // linking container.
            var modeBasedLinkingDefaults = deviceDefaults.GetModeBasedLinkingValues(_mode);

            for (int mode = 0; mode < modeBasedLinkingDefaults.Length; ++mode)
            {
                ModeBasedLinkingValues.Parameters[mode].Value =
                    modeBasedLinkingDefaults[mode];
            }

            // All five groups receive defaults, including group 5 on devices without it.
            for (int group = 0; group < NUMBER_OF_GROUPS; group += 1)
            {
                GroupData.Parameters[group].OccupancyMode.Value =
                    deviceDefaults.GetOccupancyMode(_mode, group);

                GroupData.Parameters[group].DaylightRegulation.Value =
                    deviceDefaults.GetDaylightRegulation(_mode, group);

                GroupData.Parameters[group].DaylightSwitching.Value =
                    deviceDefaults.GetDaylightSwitching(_mode, group);

                GroupData.Parameters[group].DaylightOverride.Value =
                    deviceDefaults.GetDaylightOverride(_mode, group);

                GroupData.Parameters[group].SwitchOnLevel.Value =
                    deviceDefaults.GetSwitchOnLevel(_mode, group);

                GroupData.Parameters[group].DaylightOffset.Value =
                    deviceDefaults.GetDaylightRegulationOffset(_mode, group);
            }

            DwellTime.Value = deviceDefaults.GetDwellTime(_mode);
            GraceFading.Value = deviceDefaults.GetGraceFading(_mode);
            GraceTimer.Value = deviceDefaults.GetGraceTimer(_mode);
            ProlongTimer.Value = deviceDefaults.GetProlongTimer(_mode);
            // This must follow the prolong timer assignment. The infinite flag is derived from it:
            // int.MaxValue means infinite, and any other value means finite.
            ProlongTimeInfinite.Value = ProlongTimer.Value == int.MaxValue;
            LightStatus.Value = deviceDefaults.GetLightStatus(_mode);
            SmartTimer.Value = deviceDefaults.GetSmartTimer(_mode);
            RetentionTime.Value = deviceDefaults.GetRetentionTime(_mode);
            CalibratedSetpoint.Value = deviceDefaults.GetCalibratedSetpoint(_mode);
            BackgroundLevel.Value = deviceDefaults.GetBackgroundLevel(_mode);
        }

        #endregion

        #endregion

        #region private Methods

        private bool EqualsConfigurationFromDevice(ActiLumeWiredModeViewModelData viewModel)
        {
            // The prolong timer is left out of the general comparison. It is compared below only
            // when it is finite.
            bool result = ParametersAreEqualExcept(new List<string>
                                                   {ActiLumeWiredModeParameters.ProlongTimer},
                                                   viewModel);

            // When the prolong time is infinite, a differing prolong timer value does not count as
            // a mismatch.
            if (!ProlongTimeInfinite.Value)
            {
                result &= ((Parameter)ProlongTimer).Equals(viewModel.ProlongTimer);
            }

            // The group data container is checked separately, and with group-specific rules.
            result &= EqualGroupData(viewModel);

            // Grace timer, grace fading, retention time and mode-based linking are compared only
            // for full-functionality devices.
            if (FullFunctionality)
            {
                result &= ((Parameter)GraceTimer).Equals(viewModel.GraceTimer);
                result &= ((Parameter)GraceFading).Equals(viewModel.GraceFading);
                result &= ((Parameter)RetentionTime).Equals(viewModel.RetentionTime);

                // Mode-based linking values count only when the device supports that kind of
                // linking. Both models are expected to have equally many entries, because the
                // other list is indexed by this one's count.
                if (HasModeBasedLinking)
                {
                    for (int value = 0;
                         value < ModeBasedLinkingValues.Parameters.Count;
                         ++value)
                    {
                        result &= ((Parameter)ModeBasedLinkingValues.Parameters[value])
                                              .Equals(viewModel.ModeBasedLinkingValues.Parameters[value]);
                    }
                }
            }

            // Group-based linking is compared only when the device supports it, for both the
            // schedule entry and the motion entry.
            if (HasGroupBasedLinking)
            {
                for (int value = 0;
                     value < GroupBasedLinkingValues.Parameters.Count;
                     ++value)
                {
                    result &= ((Parameter)GroupBasedLinkingValues.Parameters[value])
                                          .Equals(viewModel.GroupBasedLinkingValues.Parameters[value]);
                }
            }

            return result;
        }

        private bool EqualGroupData(ActiLumeWiredModeViewModelData viewModel)
        {
            int numberOfGroups = GroupData.Parameters.Count;
            int otherNumberOfGroups = viewModel.GroupData.Parameters.Count;

            // Containers of different sizes are unequal, even if the compared groups match.
            if (numberOfGroups != otherNumberOfGroups)
                return false;

            // With full functionality all five groups are compared. Otherwise only the first four
            // are compared, so group 5 (index 4) is ignored.
            int groupsToCompare = FullFunctionality ? NUMBER_OF_GROUPS : NUMBER_OF_GROUPS - 1;

            // This guard keeps the loop below from indexing past a container that holds fewer
            // groups than it has to compare.
            if (numberOfGroups < groupsToCompare)
                return false;

            // The loop stops at the first differing field of any group, so later groups are not
            // checked.
            for (int group = 0; group < groupsToCompare; group += 1)
            {
                var parameters = GroupData.Parameters[group];
                var otherParameters = viewModel.GroupData.Parameters[group];

                if (!((Parameter)parameters.OccupancyMode).Equals(otherParameters.OccupancyMode))
                    return false;

                if (!((Parameter)parameters.DaylightRegulation).Equals(otherParameters.DaylightRegulation))
                    return false;

                if (!((Parameter)parameters.DaylightSwitching).Equals(otherParameters.DaylightSwitching))
                    return false;

                if (!((Parameter)parameters.DaylightOverride).Equals(otherParameters.DaylightOverride))
                    return false;

                if (!((Parameter)parameters.SwitchOnLevel).Equals(otherParameters.SwitchOnLevel))
                    return false;

                if (!((Parameter)parameters.DaylightOffset).Equals(otherParameters.DaylightOffset))
                    return false;
            }

            return true;
        }

        #endregion
    }
}
