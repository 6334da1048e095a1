/*
 * Holds the fourteen settings of a wired general feature as typed parameters in the base class's
 * Parameters dictionary, keyed by the outer property names. The public constructor builds that
 * dictionary, attaches the validator delegates and sets each integer parameter's Min and Max from
 * the key range of a defaults lookup table or from the supplied mode list. Clone goes through the
 * protected copy constructor, which rebuilds the dictionary and then lets base.Copy bring over the
 * source's state. EqualsViewModelFromDevice, Copy and ExtendedEquals also compare or copy the
 * AvailableModes list, which lives outside the dictionary, and ApplyDeviceDefaults fills every
 * value from a device-specific defaults object.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// The feature's parameters are reached through typed accessor properties, each of which casts
    /// the dictionary entry stored under its name.
    /// </summary>
    public class ActiLumeWiredGeneralViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Setup order matters: the mode list is checked first, then InitializeParameterDictionary
        /// creates the entries, and only then can the bounds be set, because each bounds line casts
        /// an existing dictionary entry.
        /// </summary>
        public ActiLumeWiredGeneralViewModelData(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;
            AvailableModes = availableModes;
            // A null or empty list is rejected here, which also keeps AvailableModes.Min() and
            // Max() below from throwing on an empty sequence; the exception reports the name
            // "AvailableModes".
            if (AvailableModes is null || !AvailableModes.Any())
                throw new ArgumentNullException(nameof(AvailableModes));

            // Validate is used for checking and ValidateViewModel for correcting; the copy
            // constructor assigns the same pair.
            ValidateModelDelegate = ActiLumeWiredGeneralValidator.Validate;
            CorrectModelDelegate = ActiLumeWiredGeneralValidator.ValidateViewModel;

            // Must run before the casts below, which would otherwise fail with a missing key.
            InitializeParameterDictionary();

            // Only Min and Max are taken from these tables, so for keys {1, 2, 5} the range is 1
            // to 5, and 3 and 4 fall inside the bounds even though they are not keys.
            var configurations = ActiLumeWiredGeneralViewModelDefaults.Configurations;
            var irChannels = ActiLumeWiredGeneralViewModelDefaults.IrChannels;
            var regions = ActiLumeWiredGeneralViewModelDefaults.Regions;
            var nightModeProlongTimes = ActiLumeWiredGeneralViewModelDefaults.NightModeProlongTimes;
            var occupancyModes = ActiLumeWiredGeneralViewModelDefaults.OccupancyModes;
            var nightModeBackgroundLevels = ActiLumeWiredGeneralViewModelDefaults.NightModeBackgroundLevels;
            var nightModeHoldTimes = ActiLumeWiredGeneralViewModelDefaults.NightModeHoldTimes;

            ((Parameter<int>)(Parameters[ParameterNames.ConfigurationName])).Min = configurations.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.ConfigurationName])).Max = configurations.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.Mode])).Min = AvailableModes.Min();
            ((Parameter<int>)(Parameters[ParameterNames.Mode])).Max = AvailableModes.Max();
            ((Parameter<int>)(Parameters[ParameterNames.IrChannelName])).Min = irChannels.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.IrChannelName])).Max = irChannels.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.RegionName])).Min = regions.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.RegionName])).Max = regions.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.OccupancySharingName])).Min = occupancyModes.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.OccupancySharingName])).Max = occupancyModes.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.PresenceSensorSensitivityName])).Min = ActiLumeWiredGeneralViewModelDefaults.PresenceSensorSensitivityValues.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.PresenceSensorSensitivityName])).Max = ActiLumeWiredGeneralViewModelDefaults.PresenceSensorSensitivityValues.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.CalibratedSetpointName])).Min = ActiLumeWiredGeneralViewModelDefaults.MinCalibratedSetpoint;
            ((Parameter<int>)(Parameters[ParameterNames.CalibratedSetpointName])).Max = ActiLumeWiredGeneralViewModelDefaults.MaxCalibratedSetpoint;
            ((Parameter<int>)(Parameters[ParameterNames.NightModeHoldTimeName])).Min = nightModeHoldTimes.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.NightModeHoldTimeName])).Max = nightModeHoldTimes.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.NightModeBackgroundLevelName])).Min = nightModeBackgroundLevels.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.NightModeBackgroundLevelName])).Max = nightModeBackgroundLevels.Keys.Max();
            ((Parameter<int>)(Parameters[ParameterNames.NightModeProlongTimeName])).Min = nightModeProlongTimes.Keys.Min();
            ((Parameter<int>)(Parameters[ParameterNames.NightModeProlongTimeName])).Max = nightModeProlongTimes.Keys.Max();
        }

        /// <summary>
        /// Called only from Clone here; it does not repeat the constructor's empty-list check or
        /// bounds setup and relies on base.Copy for the parameter state.
        /// </summary>
        protected ActiLumeWiredGeneralViewModelData(ActiLumeWiredGeneralViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A new list, so that changing the clone's modes never alters the source's list.
            AvailableModes = new List<int>(model.AvailableModes);

            ValidateModelDelegate = ActiLumeWiredGeneralValidator.Validate;
            CorrectModelDelegate = ActiLumeWiredGeneralValidator.ValidateViewModel;

            // Creates this instance's own Parameter objects before base.Copy brings over the
            // source's state.
            InitializeParameterDictionary();

            base.Copy(model);
        }

        #region Private helper class containing parameter names

        /// <summary>
        /// Each key is produced with nameof from the matching outer property, so renaming a
        /// property renames its dictionary key too; ConfigurationName, for example, yields
        /// "Configuration".
        /// </summary>
        private static class ParameterNames
        {
            #region Parameter Names

            public static string ConfigurationName => nameof(Configuration);
            /// <summary>
            /// Unlike its neighbours this member has no Name suffix, and nameof(Mode) here resolves
            /// to this member itself, giving the same "Mode" string.
            /// </summary>
            public static string Mode => nameof(Mode);
            public static string IrChannelName => nameof(IrChannel);
            public static string RegionName => nameof(Region);
            public static string OccupancySharingName => nameof(OccupancySharing);
            public static string LocalDaylightSensingName => nameof(LocalDaylightSensing);
            public static string LocalPresenceSensingName => nameof(LocalPresenceSensing);
            public static string PresenceSensorSensitivityName => nameof(PresenceSensorSensitivity);
            public static string CalibratedSetpointName => nameof(CalibratedSetpoint);
            public static string NightModeHoldTimeName => nameof(NightModeHoldTime);
            public static string NightModeBackgroundLevelName => nameof(NightModeBackgroundLevel);
            public static string NightModeProlongTimeName => nameof(NightModeProlongTime);
            public static string SendHvacMessagesName => nameof(SendHvacMessages);
            public static string DaliOccupancyReportingName => nameof(DaliOccupancyReporting);

            #endregion
        }

        #endregion

        /// <summary>
        /// Kept outside the Parameters dictionary, so code that handles only parameters ignores it;
        /// Copy and the copy constructor replace it with a copied list.
        /// </summary>
        public List<int> AvailableModes { get; private set; }
        /// <summary>
        /// Every accessor looks up and casts on each call, so it throws if the dictionary is
        /// missing the key or holds a Parameter of another value type.
        /// </summary>
        public Parameter<int> Configuration => (Parameter<int>)Parameters[ParameterNames.ConfigurationName];
        public Parameter<int> Mode => (Parameter<int>)Parameters[ParameterNames.Mode];
        public Parameter<int> IrChannel => (Parameter<int>)Parameters[ParameterNames.IrChannelName];
        public Parameter<int> Region => (Parameter<int>)Parameters[ParameterNames.RegionName];
        public Parameter<int> OccupancySharing => (Parameter<int>)Parameters[ParameterNames.OccupancySharingName];
        public Parameter<bool> LocalDaylightSensing => (Parameter<bool>)Parameters[ParameterNames.LocalDaylightSensingName];
        public Parameter<bool> LocalPresenceSensing => (Parameter<bool>)Parameters[ParameterNames.LocalPresenceSensingName];
        public Parameter<int> PresenceSensorSensitivity => (Parameter<int>)Parameters[ParameterNames.PresenceSensorSensitivityName];
        public Parameter<int> CalibratedSetpoint => (Parameter<int>)Parameters[ParameterNames.CalibratedSetpointName];
        public Parameter<int> NightModeHoldTime => (Parameter<int>)Parameters[ParameterNames.NightModeHoldTimeName];
        public Parameter<int> NightModeBackgroundLevel => (Parameter<int>)Parameters[ParameterNames.NightModeBackgroundLevelName];
        public Parameter<int> NightModeProlongTime => (Parameter<int>)Parameters[ParameterNames.NightModeProlongTimeName];
        public Parameter<bool> SendHvacMessages => (Parameter<bool>)Parameters[ParameterNames.SendHvacMessagesName];
        public Parameter<bool> DaliOccupancyReporting => (Parameter<bool>)Parameters[ParameterNames.DaliOccupancyReportingName];

        /// <summary>
        /// The copy constructor gives the clone its own mode list and its own dictionary entries.
        /// </summary>
        public override object Clone()
        {
            return new ActiLumeWiredGeneralViewModelData(this);
        }

        /// <summary>
        /// The result is built with &amp;= so every check runs even after one fails; a non-matching
        /// type returns false at once.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is ActiLumeWiredGeneralViewModelData otherViewModel))
                return false;

            var equal = FeatureVersion == otherViewModel.FeatureVersion;

            equal &= HasEnabled == otherViewModel.HasEnabled;

            // SequenceEqual is order-sensitive, so [1, 2] and [2, 1] count as different.
            equal &= AvailableModes.SequenceEqual(otherViewModel.AvailableModes);

            //Actilume gets the CalibratedSetpoint from daylighting config, but if it is 0 it wont send it
            //This particular case is not very relevant to the user, however for debugging purposes we do not want to lose track of this value in the app:
            //if the setpoint is changed from 0 to another number when the actilume uses what is in the configwriter will send the level of the 
            //daylighting channel as setpoint. When reinjecting the parameters the devices value will be the level of the daylighting channel so as
            //long a this does not change the right value will be sent
            //I.e. we simply ignore this condition in consistency with the device and engineers
            if (compareConfiguration)
                equal &= ParametersAreEqualExcept(
                    new List<string> { ParameterNames.CalibratedSetpointName },
                    otherViewModel);

            // Without compareConfiguration, only version, HasEnabled and the mode list decide the
            // result.
            return equal;
        }

        /// <summary>
        /// Replaces this instance's state with the given model's and then raises a single change
        /// notification.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            // Any other FeatureViewModel subtype is rejected, including null, because the is test
            // fails for null.
            if (!(model is ActiLumeWiredGeneralViewModelData))
                throw new ArgumentException("Invalid model type! Model is not compatible with FeatureViewModel!");

            var derivedModel = (ActiLumeWiredGeneralViewModelData)model;
            // Copied before base.Copy so the list is already in place when the parameter state
            // changes.
            AvailableModes = new List<int>(derivedModel.AvailableModes);

            base.Copy(derivedModel);
            // Raised last, so listeners only see the fully copied state.
            InvokeViewModelChanged(false);
        }


        /// <summary>
        /// Compares only AvailableModes, position by position, and ignores parameter values and
        /// version.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            ActiLumeWiredGeneralViewModelData concreteViewModel = other as ActiLumeWiredGeneralViewModelData;
            // When other is null or of another type, the null-conditional yields null, the
            // comparison with an int is false and the method returns false.
            bool isEqualDataType = AvailableModes.Count == concreteViewModel?.AvailableModes.Count;
            if (!isEqualDataType)
                return false;

            // Any index where the values differ makes the result false; [1, 2, 3] against [1, 2,
            // 4] differs at index 2 and gives false.
            bool isEqualContent = !AvailableModes.Where((t, i) => t != concreteViewModel.AvailableModes[i]).Any();
            return isEqualContent;

        }

        /// <summary>
        /// Sealed because both constructors call it, so a subclass cannot swap in a dictionary that
        /// lacks the keys the accessors and bounds code expect.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Assigning a new dictionary drops any previous entries and their values; the units
            // are attached here for the setpoint (lux), the two minute-based night-mode times and
            // the background level (percentage).
            Parameters = new Dictionary<string, Parameter>
                {
                    {ParameterNames.ConfigurationName, new Parameter<int>(ParameterNames.ConfigurationName, Strings.ConfigurationMemberName)},
                    {ParameterNames.Mode, new Parameter<int>(ParameterNames.Mode, Strings.ModeMemberName)},
                    {ParameterNames.IrChannelName, new Parameter<int>(ParameterNames.IrChannelName, Strings.IrchannelMemberName)},
                    {ParameterNames.RegionName, new Parameter<int>(ParameterNames.RegionName, Strings.RegionMemberName)},
                    {ParameterNames.OccupancySharingName, new Parameter<int>(ParameterNames.OccupancySharingName, Strings.OccsharingMemberName)},
                    {ParameterNames.LocalDaylightSensingName, new Parameter<bool>(ParameterNames.LocalDaylightSensingName, Strings.LocaldaylightsensingMemberName)},
                    {ParameterNames.LocalPresenceSensingName, new Parameter<bool>(ParameterNames.LocalPresenceSensingName, Strings.LocalpresencesensingMemberName)},
                    {ParameterNames.PresenceSensorSensitivityName, new Parameter<int>(ParameterNames.PresenceSensorSensitivityName, Strings.PresenceSensorSensitivityMemberName)},
                    {ParameterNames.CalibratedSetpointName, new Parameter<int>(ParameterNames.CalibratedSetpointName, Strings.CalibratedSetpointMemberName){Unit = FeatureGenericStrings.ViewModel_Lux } },
                    {ParameterNames.NightModeHoldTimeName, new Parameter<int>(ParameterNames.NightModeHoldTimeName, Strings.NightModeHoldTimeMemberName){Unit = FeatureGenericStrings.ViewModel_Minutes} },
                    {ParameterNames.NightModeBackgroundLevelName, new Parameter<int>(ParameterNames.NightModeBackgroundLevelName, Strings.NightModeBackgroundLevelMemberName){Unit = FeatureGenericStrings.ViewModel_Percentage} },
                    {ParameterNames.NightModeProlongTimeName, new Parameter<int>(ParameterNames.NightModeProlongTimeName, Strings.NightModeProlongTimeMemberName){Unit = FeatureGenericStrings.ViewModel_Minutes} },
                    {ParameterNames.SendHvacMessagesName, new Parameter<bool>(ParameterNames.SendHvacMessagesName, Strings.SendHvacMessagesMemberName)},
                    {ParameterNames.DaliOccupancyReportingName, new Parameter<bool>(ParameterNames.DaliOccupancyReportingName, Strings.DaliOccReportMemberName)}
                };
        }

        /// <summary>
        /// Overwrites all fourteen values from the defaults object but leaves the Min and Max
        /// bounds and AvailableModes untouched.
        /// </summary>
        internal void ApplyDeviceDefaults(ViewModelDefaults.DeviceSpecificDefaults.IActiLumeWiredGeneralDeviceSpecificDefaults deviceDefaults)
        {
            // Values are assigned directly, without a range check here, so a default outside the
            // constructor's bounds is stored as given and left to the validator delegates.
            Configuration.Value = deviceDefaults.Configuration;
            Mode.Value = deviceDefaults.Mode;
            IrChannel.Value = deviceDefaults.IrChannel;
            Region.Value = deviceDefaults.Region;
            OccupancySharing.Value = deviceDefaults.OccupancySharing;
            LocalDaylightSensing.Value = deviceDefaults.LocalDaylightSensing;
            LocalPresenceSensing.Value = deviceDefaults.LocalPresenceSensing;
            PresenceSensorSensitivity.Value = deviceDefaults.PresenceSensorSensitivity;
            CalibratedSetpoint.Value = deviceDefaults.CalibratedSetpoint;
            NightModeHoldTime.Value = deviceDefaults.NightModeHoldTime;
            NightModeBackgroundLevel.Value = deviceDefaults.NightModeBackgroundLevel;
            NightModeProlongTime.Value = deviceDefaults.NightModeProlongTime;
            SendHvacMessages.Value = deviceDefaults.SendHvacMessages;
            DaliOccupancyReporting.Value = deviceDefaults.DaliOccupancyReporting;
        }
    }
}
