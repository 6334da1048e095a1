using System;
using System.Collections.Generic;
using System.Linq;

using FeatureGenerics;
using FeatureGenerics.ViewModel;

using FeatureActiLume.ViewModelDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;

namespace FeatureActiLume.ViewModel
{
    public class ActiLumeWirelessGeneralViewModelData : FeatureViewModel
    {
        private static class ParameterNames
        {
            public static string RegionParameter { get { return "Region"; } }
            public static string Mode { get { return "Mode"; } }
            public static string CalibratedSetpointParameter { get { return "CalibratedSetpoint"; } }
            public static string IrChannelParameter { get { return "IrChannel"; } }
            public static string BurnInParameter { get { return "BurnIn"; } }
            public static string SetpointCorrectionFactorParameter { get { return "SetpointCorrectionFactor"; } }
            public static string OccupancyModeOverrideParameter { get { return "OccupancyModeOverride"; } }
        }

        /// <summary>
        /// Copy constructor used by Clone; the available modes list is copied so the clone and the
        /// source never share one list.
        /// </summary>
        protected ActiLumeWirelessGeneralViewModelData(ActiLumeWirelessGeneralViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Assigned before base.Copy, matching the order in Copy.
            AvailableModes = new List<int>(model.AvailableModes);

            ValidateModelDelegate = ActiLumeWirelessGeneralValidator.Validate;
            CorrectModelDelegate = ActiLumeWirelessGeneralValidator.ValidateViewModel;

            // The parameter dictionary must exist before base.Copy, which copies values into it,
            // and before any typed parameter property is read.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        public ActiLumeWirelessGeneralViewModelData(string featureId, string readableName, List<int> availableModes,
            int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;

            // The caller's list is kept as given, not copied, so later changes to it show up here.
            AvailableModes = availableModes;

            ValidateModelDelegate = ActiLumeWirelessGeneralValidator.Validate;
            CorrectModelDelegate = ActiLumeWirelessGeneralValidator.ValidateViewModel;

            InitializeParameterDictionary();

            // With no available modes, Mode value and range collapse to 0; otherwise the value
            // starts at the lowest mode and the range spans lowest to highest, e.g. modes {2,5,7}
            // give value 2, range 2..7.
            Mode.Value = (AvailableModes.Any() ? 1 : 0) != 0 ? AvailableModes.Min() : 0;
            Mode.Min = (AvailableModes.Any() ? 1 : 0) != 0 ? AvailableModes.Min() : 0;
            Mode.Max = (AvailableModes.Any() ? 1 : 0) != 0 ? AvailableModes.Max() : 0;

            var irChannels = ActiLumeWirelessGeneralViewModelDefaults.IrChannels;
            // IrChannels must hold at least one key; Min on an empty key set throws.
            IrChannel.Value = irChannels.Keys.Min();
            IrChannel.Min = irChannels.Keys.Min();
            IrChannel.Max = irChannels.Keys.Max();

            Region.Value = 0;
            Region.Min = ActiLumeWirelessGeneralViewModelDefaults.MinRegion;
            Region.Max = ActiLumeWirelessGeneralViewModelDefaults.MaxRegion;

            CalibratedSetpoint.Value = 0;
            CalibratedSetpoint.Min = ActiLumeWirelessGeneralViewModelDefaults.MinCalibratedSetpoint;
            CalibratedSetpoint.Max = ActiLumeWirelessGeneralViewModelDefaults.MaxCalibratedSetpoint;

            BurnIn.Value = false;

            SetpointCorrectionFactor.Value = ActiLumeWirelessGeneralViewModelDefaults.MinSetpointCorrectionFactor;
            SetpointCorrectionFactor.Min = ActiLumeWirelessGeneralViewModelDefaults.MinSetpointCorrectionFactor;
            SetpointCorrectionFactor.Max = ActiLumeWirelessGeneralViewModelDefaults.MaxSetpointCorrectionFactor;

            var occupancyModeOverrideValues = ActiLumeWirelessGeneralViewModelDefaults.OccupancyModeOverrideValues;
            // OccupancyModeOverrideValues must hold at least one key, for the same reason as the
            // infrared channels.
            OccupancyModeOverride.Value = occupancyModeOverrideValues.Keys.Min();
            OccupancyModeOverride.Min = occupancyModeOverrideValues.Keys.Min();
            OccupancyModeOverride.Max = occupancyModeOverrideValues.Keys.Max();
        }

        #region IFeatureViewModelData
        public List<int> AvailableModes { get; private set; }

        public Parameter<int> Region { get { return (Parameter<int>)Parameters[ParameterNames.RegionParameter]; } }

        public Parameter<int> Mode { get { return (Parameter<int>)Parameters[ParameterNames.Mode]; } }

        public Parameter<int> CalibratedSetpoint { get { return (Parameter<int>)Parameters[ParameterNames.CalibratedSetpointParameter]; } }

        public Parameter<int> IrChannel { get { return (Parameter<int>)Parameters[ParameterNames.IrChannelParameter]; } }

        public Parameter<bool> BurnIn { get { return (Parameter<bool>)Parameters[ParameterNames.BurnInParameter]; } }

        public Parameter<int> SetpointCorrectionFactor { get { return (Parameter<int>)Parameters[ParameterNames.SetpointCorrectionFactorParameter]; } }

        public Parameter<int> OccupancyModeOverride { get { return (Parameter<int>)Parameters[ParameterNames.OccupancyModeOverrideParameter]; } }
        #endregion

        #region Methods
        public override object Clone()
        {
            return new ActiLumeWirelessGeneralViewModelData(this);
        }

        /// <summary>
        /// Feature version, enabled flag and the exact order of available modes must match;
        /// configuration parameters are compared only when compareConfiguration is set.
        /// compareEnable is not read here.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as ActiLumeWirelessGeneralViewModelData;

            if (otherModel == null)
            {
                return false;
            }

            bool areEqual = FeatureVersion == otherModel.FeatureVersion;

            areEqual &= HasEnabled == otherModel.HasEnabled;

            // SequenceEqual is order-sensitive, so the same modes in another order compare
            // unequal.
            areEqual &= AvailableModes.SequenceEqual(otherModel.AvailableModes);
            if (compareConfiguration)
            {
                // Calibrated setpoint and region are left out of the configuration comparison, so
                // a device differing only in those two still counts as equal.
                areEqual &= ParametersAreEqualExcept(new List<string> { ParameterNames.CalibratedSetpointParameter, ParameterNames.RegionParameter }, otherModel);
            }

            return areEqual;
        }

        /// <summary>
        /// Throws ArgumentException when model is not this type, before any field changes.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var m = model as ActiLumeWirelessGeneralViewModelData;
            if (m == null)
            {
                throw new ArgumentException(Strings.NotCorrectModelType);
            }

            AvailableModes = new List<int>(m.AvailableModes);

            base.Copy(m);

            // Raised only after both the modes and the parameter values are copied, so listeners
            // see a complete state.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only the available modes, element by element and in order; parameter values are
        /// not part of this check.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherModel = other as ActiLumeWirelessGeneralViewModelData;

            if (otherModel == null)
            {
                return false;
            }

            if (AvailableModes.Count != otherModel.AvailableModes.Count)
            {
                return false;
            }

            for (int i = 0; i < AvailableModes.Count; ++i)
            {
                if (AvailableModes[i] != otherModel.AvailableModes[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sealed because the constructors call it; every typed property above casts its entry, so
        /// each name here must map to a Parameter of the matching type.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { ParameterNames.RegionParameter, new Parameter<int>(ParameterNames.RegionParameter, Strings.ActiLumeWirelessGeneral_Region, true) },
                { ParameterNames.Mode, new Parameter<int>(ParameterNames.Mode, Strings.ActiLumeWirelessGeneral_Mode, true) },
                { ParameterNames.CalibratedSetpointParameter, new Parameter<int>(ParameterNames.CalibratedSetpointParameter, Strings.ActiLumeWirelessGeneral_CalibratedSetpoint, true) { Unit = FeatureGenericStrings.ViewModel_Lux } },
                { ParameterNames.IrChannelParameter, new Parameter<int>(ParameterNames.IrChannelParameter, Strings.ActiLumeWirelessGeneral_IrChannel, true) },
                { ParameterNames.BurnInParameter, new Parameter<bool>(ParameterNames.BurnInParameter, Strings.ActiLumeWirelessGeneral_BurnIn, true) },
                { ParameterNames.SetpointCorrectionFactorParameter, new Parameter<int>(ParameterNames.SetpointCorrectionFactorParameter, Strings.ActiLumeWirelessGeneral_SetpointCorrectionFactor, true) { Unit = FeatureGenericStrings.ViewModel_Percentage } },
                { ParameterNames.OccupancyModeOverrideParameter, new Parameter<int>(ParameterNames.OccupancyModeOverrideParameter, Strings.ActiLumeWirelessGeneral_OccupancyModeOverride, true) },
            };
        }

        /// <summary>
        /// Sets values only; ranges stay as the constructor set them.
        /// </summary>
        internal void ApplyDeviceDefaults(IActiLumeWirelessGeneralDeviceSpecificDefaults deviceDefaults)
        {
            Mode.Value = deviceDefaults.Mode;
            IrChannel.Value = deviceDefaults.IrChannel;
            Region.Value = deviceDefaults.Region;
            CalibratedSetpoint.Value = deviceDefaults.CalibratedSetpoint;
            BurnIn.Value = deviceDefaults.BurnIn;
            SetpointCorrectionFactor.Value = deviceDefaults.SetpointCorrectionFactor;
            OccupancyModeOverride.Value = deviceDefaults.OccupancyModeOverride;
        }
        #endregion
    }
}
