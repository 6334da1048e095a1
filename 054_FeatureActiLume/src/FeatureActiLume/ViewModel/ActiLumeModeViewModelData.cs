/*
 * Holds the settings of one ActiLume mode as a dictionary of typed parameters: seven integer
 * settings, one boolean, five per-group records and two lists of linking values. The constructor
 * builds the dictionary through InitializeParameterDictionary and then narrows each integer
 * parameter's Min and Max to the smallest and largest key of the matching table in
 * ActiLumeModeViewModelDefaults. ApplyModeDefaults fills the values from a device-specific
 * defaults source for the current Mode. EqualsViewModelFromDevice compares against another
 * instance, and some settings are compared only when FullFunctionality is set. Clone and Copy
 * rebuild the dictionary first and then call base.Copy, so the parameter layout exists before any
 * values are copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// One instance per mode; Mode selects which defaults ApplyModeDefaults reads, and Mode plus
    /// FullFunctionality identify the instance in ExtendedEquals.
    /// </summary>
    public class ActiLumeModeViewModelData : FeatureViewModelWithFullFunctionality
    {
        /// <summary>
        /// Count of entries in the mode-based linking container, one per mode, labelled 1 to 16.
        /// </summary>
        private const int NUMBER_OF_MODES = 16;
        /// <summary>
        /// Count of group records built in InitializeParameterDictionary; ApplyModeDefaults indexes
        /// GroupData from 0 to this value minus one, so both must match.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 5;

        /// <summary>
        /// Builds the parameters, then sets their ranges; mode is fixed here and changes only
        /// through Copy.
        /// </summary>
        public ActiLumeModeViewModelData(string featureId, string readableName, int mode, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // This feature has no enable switch; EqualsViewModelFromDevice still compares
            // HasEnabled, so both sides must agree on it.
            HasEnabled = false;

            this.Mode = mode;

            this.FullFunctionality = fullFunctionality;

            // Validation and correction are handed to ActiLumeModeValidator through the base class
            // delegates.
            ValidateModelDelegate = ActiLumeModeValidator.Validate;
            CorrectModelDelegate = ActiLumeModeValidator.ValidateViewModel;

            // Must run before the range setup below, which looks up each key in Parameters and
            // casts it; a missing key or a different parameter type would throw.
            InitializeParameterDictionary();

            // Each range spans the table's lowest to highest key: keys {1, 5, 10} give Min 1 and
            // Max 10, so values between the keys are not excluded by the range. An empty table
            // would make Keys.Min() throw.
            var holdTimerValues = ActiLumeModeViewModelDefaults.HoldTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Min = holdTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]).Max = holdTimerValues.Keys.Max();
            var prolongTimerValues = ActiLumeModeViewModelDefaults.ProlongTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Min = prolongTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]).Max = prolongTimerValues.Keys.Max();
            var smartTimerValues = ActiLumeModeViewModelDefaults.SmartTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Min = smartTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]).Max = smartTimerValues.Keys.Max();
            var graceTimerValues = ActiLumeModeViewModelDefaults.GraceTimerValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Min = graceTimerValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]).Max = graceTimerValues.Keys.Max();
            var lightStatusValues = ActiLumeModeViewModelDefaults.LightStatusValues;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Min = lightStatusValues.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]).Max = lightStatusValues.Keys.Max();
            var backgroundLevels = ActiLumeModeViewModelDefaults.BackgroundLevels;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Min = backgroundLevels.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]).Max = backgroundLevels.Keys.Max();
            var retentionTimes = ActiLumeModeViewModelDefaults.RetentionTimes;
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Min = retentionTimes.Keys.Min();
            ((Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]).Max = retentionTimes.Keys.Max();

            // One range, taken from the linking options table, is shared by every mode-based and
            // group-based linking entry.
            int min = ActiLumeModeViewModelDefaults.LinkingOptions.Keys.Min();
            int max = ActiLumeModeViewModelDefaults.LinkingOptions.Keys.Max();

            // Applies the shared range to all 16 mode-based linking entries.
            for (int currentIndex = 0; currentIndex < ModeBasedLinkingValues.Parameters.Count; currentIndex = (currentIndex + 1))
            {
                ModeBasedLinkingValues.Parameters[currentIndex].Min = min;
                ModeBasedLinkingValues.Parameters[currentIndex].Max = max;
            }

            // Applies the same range to both group-based linking entries.
            for (int currentIndex = 0; currentIndex < GroupBasedLinkingValues.Parameters.Count; currentIndex = (currentIndex + 1))
            {
                GroupBasedLinkingValues.Parameters[currentIndex].Min = min;
                GroupBasedLinkingValues.Parameters[currentIndex].Max = max;
            }
        }

        /// <summary>
        /// Used only by Clone. It rebuilds a fresh dictionary so the clone has its own parameter
        /// objects, then lets base.Copy fill them from the source model.
        /// </summary>
        private ActiLumeModeViewModelData(ActiLumeModeViewModelData model)
            :base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Mode and FullFunctionality are set before base.Copy, the same order that the public
            // Copy uses.
            this.Mode = model.Mode;
            this.FullFunctionality = model.FullFunctionality;
            ValidateModelDelegate = ActiLumeModeValidator.Validate;
            CorrectModelDelegate = ActiLumeModeValidator.ValidateViewModel;
            InitializeParameterDictionary();
            base.Copy(model);
        }

        #region Properties

        /// <summary>
        /// Written only by the constructors and Copy.
        /// </summary>
        public int Mode { get; private set; }
        /// <summary>
        /// Each accessor below casts the dictionary entry created in InitializeParameterDictionary;
        /// changing an entry's type there breaks the matching cast here.
        /// </summary>
        public Parameter<int> HoldTimer {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.HoldTimer]; } 
        }
        public Parameter<int> ProlongTimer {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimer]; }
        }
        public Parameter<int> SmartTimer {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.SmartTimer]; }
        }
        public Parameter<int> GraceTimer {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.GraceTimer]; }
        }
        public Parameter<int> LightStatus {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.LightStatus]; }
        }
        public Parameter<int> ProlongTimeBackgroundLevel {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.ProlongTimeBackgroundLevel]; }
        }
        public Parameter<bool> GraceFading {
            get { return (Parameter<bool>)Parameters[ActiLumeModeParameters.GraceFading]; }
        }
        public Parameter<int> RetentionTime {
            get { return (Parameter<int>)Parameters[ActiLumeModeParameters.RetentionTime]; }
        }
        /// <summary>
        /// Holds the five per-group records in group order.
        /// </summary>
        public ContainerParameter<ActiLumeModeGroupData> GroupData
        {
            get { return (ContainerParameter<ActiLumeModeGroupData>)Parameters[ActiLumeModeParameters.GroupData]; }
        }
        /// <summary>
        /// Sixteen linking values, where index 0 is mode 1.
        /// </summary>
        public ContainerParameter<Parameter<int>> ModeBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.ModeBasedLinking]; }
        }
        /// <summary>
        /// Two linking values stored under the same parameter key, told apart only by their
        /// position in the list.
        /// </summary>
        public ContainerParameter<Parameter<int>> GroupBasedLinkingValues
        {
            get { return (ContainerParameter<Parameter<int>>)Parameters[ActiLumeModeParameters.GroupBasedLinking]; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a separate instance built by the private copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new ActiLumeModeViewModelData(this);
        }

        /// <summary>
        /// Returns false when other is null or not this type. Otherwise every check is combined
        /// with &amp;=, so all of them run, and any single mismatch makes the result false.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as ActiLumeModeViewModelData;
            var result = true;

            if (ReferenceEquals(model, null) == false)
            {
                result &= this.HasEnabled == model.HasEnabled;
                // When compareEnable is false, FeatureEnabled is ignored and only HasEnabled is
                // compared.
                result &= compareEnable ? this.FeatureEnabled == model.FeatureEnabled : true;

                result &= this.FeatureVersion == model.FeatureVersion;
                result &= Mode == model.Mode;
                result &= FullFunctionality == model.FullFunctionality;
                // Parameter values are compared only on request; otherwise equal identity and
                // version are enough.
                result &= compareConfiguration ? EqualsConfigurationFromDevice(model) : true;

                return result;
            }

            return false;
        }

        /// <summary>
        /// Accepts only this type; null fails the pattern as well and so reaches the
        /// ArgumentException.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (model is ActiLumeModeViewModelData otherViewModel)
            {
                this.Mode = otherViewModel.Mode;
                this.FullFunctionality = otherViewModel.FullFunctionality;

                // Base copy runs after the identity fields are set, and the change notification is
                // raised with false once everything has been copied.
                base.Copy(model);
                base.InvokeViewModelChanged(false);

                return;
            }
            throw new ArgumentException("Type of model is incompatible with this ViewModel.");
        }

        /// <summary>
        /// Compares identity only, FullFunctionality first and then Mode, and ignores every
        /// parameter value.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var model = other as ActiLumeModeViewModelData;
            if (model != null)
            {
                if (FullFunctionality == model.FullFunctionality)
                    return Mode == model.Mode;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Sealed because both constructors call it and the property getters depend on its exact
        /// keys and types. It replaces the whole dictionary, so it leaves any earlier parameter
        /// objects and their ranges behind.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Container of group records, filled below with labels numbered from 1.
            ContainerParameter<ActiLumeModeGroupData> groupData = new ContainerParameter<ActiLumeModeGroupData>(ActiLumeModeParameters.GroupData, Strings.Common_GroupConfiguration);

            for (int groupNumber = 0; groupNumber < NUMBER_OF_GROUPS; groupNumber++)
            {
                // Every group record shares the GroupModeValue key, so groups are told apart only
                // by their position and label.
                groupData.Parameters.Add(new ActiLumeModeGroupData(ActiLumeModeParameters.GroupModeValue, string.Format(Strings.Common_Group, groupNumber + 1)));
            }

            var modeBasedLinking = new ContainerParameter<Parameter<int>>(ActiLumeModeParameters.ModeBasedLinking, Strings.ActiLume_ModeBasedLinking);
            // Mode labels are numbered from 1, so modeNumber 0 is shown as mode 1.
            for (int modeNumber = 0; modeNumber < ActiLumeModeViewModelData.NUMBER_OF_MODES; modeNumber = modeNumber + 1)
            {
                modeBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.ModeBasedLinkingValue, string.Format(Strings.ActiLume_Mode, modeNumber + 1), true));
            }
            var groupBasedLinking = new ContainerParameter<Parameter<int>>(ActiLumeModeParameters.GroupBasedLinking, Strings.Common_GroupBasedLinking);
            // Exactly two group-based linking entries exist, and ApplyModeDefaults writes them by
            // index.
            groupBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.GroupBasedLinkingValue, Strings.ActiLume_GroupBasedLinkingValue1, true));
            groupBasedLinking.Parameters.Add(new Parameter<int>(ActiLumeModeParameters.GroupBasedLinkingValue, Strings.ActiLume_GroupBasedLinkingValue2, true));

            // Single-value parameters get empty labels; where a unit is given it is minutes,
            // seconds or a percentage. LightStatus has no unit.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    ActiLumeModeParameters.HoldTimer,
                    new Parameter<int>(ActiLumeModeParameters.HoldTimer, "", true) { Unit = FeatureGenericStrings.ViewModel_Minutes }
                },
                {
                    ActiLumeModeParameters.ProlongTimer,
                    new Parameter<int>(ActiLumeModeParameters.ProlongTimer, "", true) { Unit = FeatureGenericStrings.ViewModel_Minutes }
                },
                {
                    ActiLumeModeParameters.SmartTimer,
                    new Parameter<int>(ActiLumeModeParameters.SmartTimer, "", true) { Unit = FeatureGenericStrings.ViewModel_Minutes }
                },
                {
                    ActiLumeModeParameters.GraceTimer,
                    new Parameter<int>(ActiLumeModeParameters.GraceTimer, "", true) { Unit = FeatureGenericStrings.ViewModel_Seconds }
                },
                {
                    ActiLumeModeParameters.LightStatus,
                    new Parameter<int>(ActiLumeModeParameters.LightStatus, "", true) 
                },
                {
                    ActiLumeModeParameters.ProlongTimeBackgroundLevel,
                    new Parameter<int>(ActiLumeModeParameters.ProlongTimeBackgroundLevel, "", true)  { Unit = FeatureGenericStrings.ViewModel_Percentage }
                },
                {
                    ActiLumeModeParameters.RetentionTime,
                    new Parameter<int>(ActiLumeModeParameters.RetentionTime, "", true) { Unit = FeatureGenericStrings.ViewModel_Minutes }
                },
                {
                    ActiLumeModeParameters.GraceFading,
                    new Parameter<bool>(ActiLumeModeParameters.GraceFading, "", true)
                },
                {
                    ActiLumeModeParameters.GroupData,
                    groupData
                },
                {
                    ActiLumeModeParameters.ModeBasedLinking,
                    modeBasedLinking
                },
                {
                    ActiLumeModeParameters.GroupBasedLinking,
                    groupBasedLinking
                }
            };
        }

        /// <summary>
        /// Copies each default for the current Mode into the existing parameters without replacing
        /// them. The linking arrays are written by position, so an array longer than its container,
        /// 2 or 16 entries, would index past it, while a shorter array leaves the remaining entries
        /// unchanged.
        /// </summary>
        internal void ApplyModeDefaults(IActiLumeModeDeviceSpecificDefaults modeDefaults)
        {
            this.HoldTimer.Value = modeDefaults.GetHoldTimer(Mode);
            this.ProlongTimer.Value = modeDefaults.GetProlongTimer(Mode);
            this.SmartTimer.Value = modeDefaults.GetSmartTimer(Mode);
            this.GraceTimer.Value = modeDefaults.GetGraceTimer(Mode);
            this.GraceFading.Value = modeDefaults.GetGraceFading(Mode);
            this.ProlongTimeBackgroundLevel.Value = modeDefaults.GetBackgroundLevel(Mode);
            this.RetentionTime.Value = modeDefaults.GetRetentionTime(Mode);
            this.LightStatus.Value = modeDefaults.GetLightStatus(Mode);

            int[] groupBasedLinkingValue = modeDefaults.GetGroupBasedLinkingValues(Mode);
            for (int index = 0; index < groupBasedLinkingValue.Length; index = index + 1)
            {
                GroupBasedLinkingValues.Parameters[index].Value = groupBasedLinkingValue[index];
            }
            int[] modeBasedLinkingValues = modeDefaults.GetModeBasedLinkingValues(Mode);
            for (int index = 0; index < modeBasedLinkingValues.Length; index = index + 1)
            {
                ModeBasedLinkingValues.Parameters[index].Value = modeBasedLinkingValues[index];
            }

            // Each group record receives six values, looked up by mode and by zero-based group
            // index.
            for (int i = 0; i < NUMBER_OF_GROUPS; i += 1)
            {
                GroupData.Parameters[i].OccupancyMode.Value = modeDefaults.GetOccupancyMode(Mode, i);
                GroupData.Parameters[i].ActivateDaylightRegulation.Value = modeDefaults.GetActivateDaylightRegulation(Mode, i);
                GroupData.Parameters[i].DaylightRegulation.Value = modeDefaults.GetDaylightRegulation(Mode, i);
                GroupData.Parameters[i].DaylightOffset.Value = modeDefaults.GetDaylightRegulationOffset(Mode, i);
                GroupData.Parameters[i].DaylightOverride.Value = modeDefaults.GetDaylightOverride(Mode, i);
                GroupData.Parameters[i].DaylightSwitching.Value = modeDefaults.GetDaylightSwitching(Mode, i);
            }
        }

        /// <summary>
        /// Checks against this instance's FullFunctionality flag, not the other model's. Five
        /// settings, the group data and the group-based linking are always compared; grace timer,
        /// grace fading, retention time and mode-based linking are compared only in
        /// full-functionality mode.
        /// </summary>
        private bool EqualsConfigurationFromDevice(ActiLumeModeViewModelData otherViewModel)
        {
            var result = true;
            result &= this.LightStatus.Equals(otherViewModel.LightStatus);
            result &= this.HoldTimer.Equals(otherViewModel.HoldTimer);
            result &= this.SmartTimer.Equals(otherViewModel.SmartTimer);
            result &= this.ProlongTimeBackgroundLevel.Equals(otherViewModel.ProlongTimeBackgroundLevel);
            result &= this.ProlongTimer.Equals(otherViewModel.ProlongTimer);
            if(FullFunctionality)
            {
                result &= this.GraceTimer.Equals(otherViewModel.GraceTimer);
                result &= this.GraceFading.Equals(otherViewModel.GraceFading);
                result &= this.RetentionTime.Equals(otherViewModel.RetentionTime);

                // Loops over this model's count, so the other model must have at least as many
                // mode-based entries.
                for (int index = 0; index < this.ModeBasedLinkingValues.Parameters.Count; index = index + 1)
                {
                    result &= this.ModeBasedLinkingValues.Parameters[index].Equals(otherViewModel.ModeBasedLinkingValues.Parameters[index]);
                }
            }
            
            // The group comparison applies the same FullFunctionality rule to
            // ActivateDaylightRegulation.
            result &= EqualGroupData(otherViewModel);


            // Group-based linking is compared in both modes, by position.
            for (int index = 0; index < this.GroupBasedLinkingValues.Parameters.Count; index = index + 1)
            {
                result &= this.GroupBasedLinkingValues.Parameters[index].Equals(otherViewModel.GroupBasedLinkingValues.Parameters[index]);
            }
            
            return result;
        }

        /// <summary>
        /// A different number of groups gives false at once. Otherwise the groups are compared
        /// pairwise by position, and every comparison is combined with &amp;= so that all of them
        /// run.
        /// </summary>
        private bool EqualGroupData(ActiLumeModeViewModelData viewModel)
        {
            bool result = true;
            var amountGroups = this.GroupData.Parameters.Count;

            if (amountGroups != viewModel.GroupData.Parameters.Count)
                return false;

            for (int i = 0; i < GroupData.Parameters.Count; i = i + 1)
            {
                var g = GroupData.Parameters[i];
                var other = viewModel.GroupData.Parameters[i];

                result &= g.OccupancyMode.Equals(other.OccupancyMode);
                // ActivateDaylightRegulation counts only in full-functionality mode, in line with
                // the scalar settings in EqualsConfigurationFromDevice.
                if(FullFunctionality)
                {
                    result &= g.ActivateDaylightRegulation.Equals(other.ActivateDaylightRegulation);
                }
                result &= g.DaylightRegulation.Equals(other.DaylightRegulation);
                result &= g.DaylightOffset.Equals(other.DaylightOffset);
                result &= g.DaylightOverride.Equals(other.DaylightOverride);
                result &= g.DaylightSwitching.Equals(other.DaylightSwitching);
            }

            return result;
        }
        #endregion
    }
}
