/*
 * Holds an ActiLume wireless mode's configuration as a dictionary of typed parameters: hold and
 * prolong timers, an infinite-prolong flag, light status, background level, calibrated setpoint,
 * retention time and a group container. The public constructor builds the dictionary through
 * InitializeParameterDictionary, then seeds values and ranges from
 * ActiLumeWirelessModeViewModelDefaults. ApplyDeviceDefaults later overwrites those values with
 * device defaults chosen by the mode. Mode and HasRetentionTime are not parameters, so Clone, Copy
 * and both equality checks carry or compare them explicitly. While the infinite flag is set, the
 * stored prolong timer is left out of configuration comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceLayerInterface;
using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
        public class ActiLumeWirelessModeViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Both group loops run off this constant, so the entries InitializeParameterDictionary
        /// creates match the indices ApplyDeviceDefaults writes, from 0 to NUMBER_OF_GROUPS-1.
        /// </summary>
        private const int NUMBER_OF_GROUPS = 1;

        /// <summary>
        /// Mode key passed to every device-defaults getter; it is set by the constructors and Copy,
        /// and read through Mode.
        /// </summary>
        private int _mode;

        public ActiLumeWirelessModeViewModelData(string featureId, string readableName, int mode,
            int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            _mode = mode;

            // build a default spec with all feature extensions
            HasRetentionTime = featureVersion > 1;

            // Retention time is enabled only from feature version 2 upward, so version 1 gives
            // false. HasEnabled is fixed to false here, and EqualsViewModelFromDevice compares it
            // between instances.
            HasEnabled = false;

            // Must run before the casts below, since it creates every entry they look up; calling
            // it again later would replace the dictionary and drop these defaults and ranges.
            InitializeParameterDictionary();

            // default value of light hold timer (hms) bulb ON time
            ((Parameter<int>)Parameters[ResourceTexts.HoldTimer]).Value = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;

            // minimum value of light hold timer (hms) bulb ON time
            ((Parameter<int>)Parameters[ResourceTexts.HoldTimer]).Min = ActiLumeWirelessModeViewModelDefaults.MinHoldTimer;

            // maximum value of light hold timer (hms) bulb ON time
            ((Parameter<int>)Parameters[ResourceTexts.HoldTimer]).Max = ActiLumeWirelessModeViewModelDefaults.MaxHoldTimer;

            // default value of Prolong Time Infinite
            ((Parameter<bool>)Parameters[ResourceTexts.ProlongTimeInfinite]).Value = false;

            // default value of  prolong timer (hms) Bulb Stay ON after Occupancy
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimer]).Value = 0;

            // minimum value of of prolong timer (hms) Bulb Stay ON after Occupancy
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimer]).Min = ActiLumeWirelessModeViewModelDefaults.MinProlongTimer;

            // maximum value of prolong timer (hms) Bulb Stay ON after Occupancy
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimer]).Max = ActiLumeWirelessModeViewModelDefaults.MaxProlongTimer;

            // Light status runs from the smallest to the largest key and starts at the smallest:
            // keys {1, 3, 5} give Value 1, Min 1, Max 5, and 2 still lies in range. Min and Max
            // over an empty key set throw InvalidOperationException.
            Dictionary<int, string> lightStatusValues = ActiLumeWirelessModeViewModelDefaults.LightStatusValues;

            // default value of light status 
            ((Parameter<int>)Parameters[ResourceTexts.LightStatus]).Value = lightStatusValues.Keys.Min();

            // minimum value of light status 
            ((Parameter<int>)Parameters[ResourceTexts.LightStatus]).Min = lightStatusValues.Keys.Min();

            // maximum value of light status 
            ((Parameter<int>)Parameters[ResourceTexts.LightStatus]).Max = lightStatusValues.Keys.Max();

            // default value of Prolong Time background level 
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimeBackgroundLevel]).Value = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;

            // minimum value of Prolong Time background level 
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimeBackgroundLevel]).Min = ActiLumeWirelessModeViewModelDefaults.MinBackgroundLevel;

            // maximum value of Prolong Time background level 
            ((Parameter<int>)Parameters[ResourceTexts.ProlongTimeBackgroundLevel]).Max = ActiLumeWirelessModeViewModelDefaults.MaxBackgroundLevel;

            // default value of calibrated setpoint
            ((Parameter<int>)Parameters[ResourceTexts.CalibratedSetpoint]).Value = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;

            // minimum value of calibrated setpoint from HVAC
            ((Parameter<int>)Parameters[ResourceTexts.CalibratedSetpoint]).Min = ActiLumeWirelessModeViewModelDefaults.MinCalibratedSetpoint;

            // maximum value of calibrated setpoint from HVAC
            ((Parameter<int>)Parameters[ResourceTexts.CalibratedSetpoint]).Max = ActiLumeWirelessModeViewModelDefaults.MaxCalibratedSetpoint;

            // Retention bounds come from the keys of the RetentionTime defaults table and are set
            // only when the version enables retention time, although the RetentionTime entry
            // exists in every instance.
            if (HasRetentionTime)
            {
                RetentionTime.Min = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Min();
                RetentionTime.Max = ActiLumeWirelessModeViewModelDefaults.RetentionTime.Keys.Max();
            }
        }

        /// <summary>
        /// Used by Clone: it takes Mode and HasRetentionTime from the source and builds its own
        /// dictionary, then calls the base Copy for the parameter values. Calling base.Copy rather
        /// than this class's override raises no change notification.
        /// </summary>
        private ActiLumeWirelessModeViewModelData(ActiLumeWirelessModeViewModelData model):base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            _mode = model.Mode;

            HasRetentionTime = model.HasRetentionTime;
            InitializeParameterDictionary();
            base.Copy(model);

        }

        public int Mode => _mode;

        /// <summary>
        /// Setting this neither adds nor removes the RetentionTime entry. It only decides whether
        /// ranges and device defaults are applied and how instances compare.
        /// </summary>
        public bool HasRetentionTime { get; set; }

        /// <summary>
        /// These accessors cast a dictionary entry on every read, so each key must have been stored
        /// by InitializeParameterDictionary with the matching generic type.
        /// </summary>
        public Parameter<int> HoldTimer => (Parameter<int>)Parameters[ResourceTexts.HoldTimer];

        public Parameter<int> ProlongTimer => (Parameter<int>)Parameters[ResourceTexts.ProlongTimer];

        public Parameter<int> LightStatus => (Parameter<int>)Parameters[ResourceTexts.LightStatus];

        public Parameter<int> ProlongTimeBackgroundLevel => (Parameter<int>)Parameters[ResourceTexts.ProlongTimeBackgroundLevel];

        public Parameter<bool> ProlongTimeInfinite => (Parameter<bool>)Parameters[ResourceTexts.ProlongTimeInfinite];

        public Parameter<int> CalibratedSetpoint => (Parameter<int>)Parameters[ResourceTexts.CalibratedSetpoint];

        // retention time is in deci hours
        public Parameter<int> RetentionTime => (Parameter<int>)Parameters[ResourceTexts.RetentionTime];


        /// <summary>
        /// Container of per-group data, holding NUMBER_OF_GROUPS entries.
        /// </summary>
        public ContainerParameter<ActiLumeWirelessModeGroupData> GroupData => (ContainerParameter<ActiLumeWirelessModeGroupData>)Parameters[ResourceTexts.GroupData];

        public override object Clone()
        {
            // Returns a new instance built by the private copy constructor, with its own parameter
            // dictionary.
            return new ActiLumeWirelessModeViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other type, null included, compares as unequal.
            var otherActiLumeWirelessViewModel = other as ActiLumeWirelessModeViewModelData;
            if (otherActiLumeWirelessViewModel == null)
            {
                return false;
            }

            // Enabled flag, version, mode and retention flag are always compared, whatever the two
            // switches say.
            var isEqual = (HasEnabled == otherActiLumeWirelessViewModel.HasEnabled);

            isEqual &= (FeatureVersion == otherActiLumeWirelessViewModel.FeatureVersion);
            isEqual &= (Mode == otherActiLumeWirelessViewModel.Mode);
            isEqual &= (HasRetentionTime == otherActiLumeWirelessViewModel.HasRetentionTime);

            if (compareEnable)
            {
                isEqual &= (FeatureEnabled == otherActiLumeWirelessViewModel.FeatureEnabled);
            }
          
            if (compareConfiguration)
            {
                // Every parameter except ProlongTimer is compared here, ProlongTimeInfinite
                // included. The timer is compared below only when this instance's infinite flag is
                // false, so two instances with the flag set and timers 0 and 30 still compare
                // equal.
                isEqual &= ParametersAreEqualExcept(
                    new List<string>() { ResourceTexts.ProlongTimer },
                    otherActiLumeWirelessViewModel
                );

                // if ProlongTimeInfinite is false then compare the ProlongTimer values
                if (!ProlongTimeInfinite.Value)
                {
                    isEqual &= ProlongTimer.Equals(otherActiLumeWirelessViewModel.ProlongTimer);
                }
            }
            return isEqual;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Any other type, null included, is rejected with an ArgumentException whose message
            // names this class.
            if (!(model is ActiLumeWirelessModeViewModelData otherActiLumeWirelessViewModel))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, nameof(ActiLumeWirelessModeViewModelData)));
            }

            // Mode and HasRetentionTime live outside Parameters, so they are copied here;
            // base.Copy handles the parameter values, and the notification follows once everything
            // is copied.
            _mode = otherActiLumeWirelessViewModel.Mode;
            HasRetentionTime = otherActiLumeWirelessViewModel.HasRetentionTime;

            base.Copy(otherActiLumeWirelessViewModel);
            InvokeViewModelChanged(false);
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // Only type, Mode and HasRetentionTime are compared; parameter values, feature version
            // and enable state play no part.
            var otherActiLumeWirelessModel = other as ActiLumeWirelessModeViewModelData;
            if (otherActiLumeWirelessModel == null)
            {
                return false;
            }

            if (Mode != otherActiLumeWirelessModel.Mode)
            {
                return false;
            }

            return (HasRetentionTime == otherActiLumeWirelessModel.HasRetentionTime);

        }

        /// <summary>
        /// Replaces Parameters with a new dictionary of eight entries: seven scalar parameters and
        /// the group container. No values or ranges are set here, so the public constructor sets
        /// them afterward and the copy constructor fills them through base.Copy.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // *** Group Data Container Initialization ***
            var groupDataContainer =
                new ContainerParameter<ActiLumeWirelessModeGroupData>(ResourceTexts.GroupData, "");


            // Adds NUMBER_OF_GROUPS new group entries, which ApplyDeviceDefaults indexes from 0.
            for (int i = 0; i < NUMBER_OF_GROUPS; i++)
            {
                groupDataContainer.Parameters.Add(new ActiLumeWirelessModeGroupData());
            }

            // Every entry passes the same arguments after its label, ConstantTable.arr(19) cast to
            // ulong. Units are set only for the two timers, in minutes, and for the background
            // level, as a percentage.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    ResourceTexts.HoldTimer,
                    new Parameter<int>(ResourceTexts.HoldTimer,
                        Strings.ActiLumeWirelessMode_LightHoldTimerLabel, true, (ulong)ConstantTable.arr(19), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },

                {
                    ResourceTexts.ProlongTimer,
                    new Parameter<int>(ResourceTexts.ProlongTimer,
                        Strings.ActiLumeWirelessMode_ProlongTimerLabel, true, (ulong)ConstantTable.arr(19), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Minutes
                    }
                },

                {
                    ResourceTexts.LightStatus,
                    new Parameter<int>(ResourceTexts.LightStatus,
                        Strings.ActiLumeWirelessMode_LightStatusLabel, true, (ulong)ConstantTable.arr(19), false)
                },
                {
                    ResourceTexts.ProlongTimeBackgroundLevel,
                    new Parameter<int>(ResourceTexts.ProlongTimeBackgroundLevel,
                        Strings.ActiLumeWirelessMode_ProlongBackgroundLevelLabel, true, (ulong)ConstantTable.arr(19), false)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    ResourceTexts.GroupData,
                    groupDataContainer
                },

                {
                    ResourceTexts.ProlongTimeInfinite,
                    new Parameter<bool>(ResourceTexts.ProlongTimeInfinite,
                        Strings.ActiLumeWirelessMode_ProlongTimeInfiniteLabel, true, (ulong)ConstantTable.arr(19), false)
                },
                {
                    ResourceTexts.CalibratedSetpoint,
                    new Parameter<int>(ResourceTexts.CalibratedSetpoint,
                        Strings.ActiLumeWirelessMode_CalibratedSetpointLabel, true, (ulong)ConstantTable.arr(19), false)
                },
                {
                    ResourceTexts.RetentionTime,
                    new Parameter<int>(ResourceTexts.RetentionTime,
                        Strings.ActiLumeWirelessMode_RetentionTimeLabel, true, (ulong)ConstantTable.arr(19), false)
                }
            };
        }

        /// <summary>
        /// Loads the parameter defaults of the device for the current mode.
        /// </summary>
        /// <param name="deviceDefaults">The deviceDefaults.</param>
        internal void ApplyDeviceDefaults(IActiLumeWirelessModeDeviceSpecificDefaults deviceDefaults)
        {
            // Every getter is keyed by _mode, so the values loaded depend on the mode set at
            // construction or by the last Copy.
            HoldTimer.Value = deviceDefaults.GetHoldTimer(_mode);

            var prolongTime = deviceDefaults.GetProlongTimer(_mode);

            // A prolong default equal to ConstantTable.arr(20) is stored as infinite, with timer 0
            // and the flag set. Any other value is stored as the timer with the flag cleared.
            if (prolongTime == ConstantTable.arr(20))
            {
                ((Parameter<int>)Parameters[ResourceTexts.ProlongTimer]).Value = 0;
                ((Parameter<bool>)Parameters[ResourceTexts.ProlongTimeInfinite]).Value =
                    true;
            }
            else
            {
                ((Parameter<bool>)Parameters[ResourceTexts.ProlongTimeInfinite]).Value =
                    false;
                ((Parameter<int>)Parameters[ResourceTexts.ProlongTimer]).Value = prolongTime;
            }

            LightStatus.Value = deviceDefaults.GetLightStatus(_mode);
            ProlongTimeBackgroundLevel.Value = deviceDefaults.GetBackgroundLevel(_mode);
            CalibratedSetpoint.Value = deviceDefaults.GetCalibratedSetpoint(_mode);

            // Retention time is loaded only when the version supports it, matching the
            // constructor, which sets its range only in that case.
            if (HasRetentionTime)
            {
                RetentionTime.Value = deviceDefaults.GetRetentionTime(_mode);
            }

            // set occupancy mode on ActiLume light groups
            for (var parameterGroupNumber = 0;
                parameterGroupNumber < NUMBER_OF_GROUPS;
                parameterGroupNumber++)
            {
                // Each group number from 0 to NUMBER_OF_GROUPS-1 is passed along with the mode, so
                // every group can receive its own occupancy mode.
                GroupData.Parameters[parameterGroupNumber].OccupancyMode.Value =
                    deviceDefaults.GetOccupancyMode(_mode, parameterGroupNumber);
            }
        }
    }
}
