using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;

namespace FeatureMtpIndoor.Outdoor
{
    /// <summary>
    /// The model data of MTP is populated with both configuration and status parameters prefetched from the device.
    /// User may edit the configuration property and view the status property. Some of these configurations values need
    /// to be verified before being pulled to the device. The updaded model data is then sent as a block of
    /// data to the device.
    /// </summary>
    public class MTPOutdoorViewModelData : FeatureViewModel
    {
        #region Constants

        /// <summary>
        /// Static values read once, when the type is first used.
        /// </summary>
        public static readonly int RDIM_START = ConstantTable.FromCode(9);
        public static readonly int RDIM_STOP = ConstantTable.FromCode(10);

        #endregion

        #region Parameters

        private bool _hasMTPExtend = false;
        /// <summary>
        /// Upper limit for the stop temperature. InitSelectedResistance changes it according to the
        /// resistance, so it is not a constant.
        /// </summary>
        private int _maxTemperature = ConstantTable.FromCode(38);

        private const int MIN_TEMPERATURE = 50;

        // Defines the minimum temperature distance between two temperature points chosen for dimming
        public int MinValueDistance { get; set; } = ConstantTable.FromCode(6);

        #endregion

        /// <summary>
        /// Constructor of FeatureViewModel.
        /// </summary>
        /// <param name="featureId">Feature identification string.</param>
        /// <param name="readableName">Human readable name of the feature.</param>
        /// <param name="featureVersion">Feature version number.</param>
        /// <param name="featureIdExtension">Feature id extension number.</param>
        public MTPOutdoorViewModelData(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // InitializeParameterDictionary must run before InitMaxMin and InitDefaultValues,
            // because both cast entries of Parameters and would fail on a missing key.
            ValidateModelDelegate = ScheduleValidation.ValidateSchedule;
            InitializeParameterDictionary();
            InitMaxMin();
            CorrectModelDelegate = ScheduleValidation.CorrectSchedule;
            InitDefaultValues();
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="model"></param>
        private MTPOutdoorViewModelData(MTPOutdoorViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ScheduleValidation.ValidateSchedule;
            CorrectModelDelegate = ScheduleValidation.CorrectSchedule;
            InitializeParameterDictionary();
            // The field is set directly rather than through HasMTPExtend, so the setter does not
            // overwrite the resistance value or limits before base.Copy runs.
            _hasMTPExtend = model.HasMTPExtend;
            MinValueDistance = model.MinValueDistance;
            base.Copy(model);
        }

        public Parameter<int> SelectedResistance
        {
            get => (Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance];
        }

        public MTPOutdoorSchedule Schedule
        {
            get => (MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule];
        }

        public bool HasMTPExtend
        {
            get => _hasMTPExtend;

            set
            {
                // Acts only on a real change. Setting the same value again leaves the resistance
                // limits and value untouched.
                if (_hasMTPExtend != value)
                {
                    _hasMTPExtend = value;
                    ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Max
                        = _hasMTPExtend ? ConstantTable.FromCode(3) : ConstantTable.FromCode(0);
                    ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Min
                        = ConstantTable.FromCode(2);
                    // Enabling the extended mode also forces the selected resistance. Disabling
                    // narrows Max and moves an extended Value back to the new Max.
                    if (_hasMTPExtend)
                    {
                        ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value
                          = ConstantTable.FromCode(3);
                    }
                    else if (((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value == ConstantTable.FromCode(3))
                    {
                        ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value
                          = ConstantTable.FromCode(0);
                    }
                }
            }
        }

        #region Overridden parental class functions

        /// <summary>
        /// Returns copy of object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new MTPOutdoorViewModelData(this);
        }

        /// <summary>
        /// Returns a collection of the selectable dimming
        /// resistances.
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetAvailableResistances()
        {
            Dictionary<int, string> availableResistances = new Dictionary<int, string>();

            // Dictionary.Add throws on a duplicate key, so these codes must stay distinct.
            availableResistances.Add(ConstantTable.FromCode(2), Strings.ResourceString03);
            availableResistances.Add(ConstantTable.FromCode(0), Strings.ResourceString04);

            if (HasMTPExtend)
            {
                availableResistances.Add(ConstantTable.FromCode(3), Strings.ResourceString02);
            }
            return availableResistances;
        }

        public string GetDisplayableSelectedResistanceName()
        {
            // The indexer throws KeyNotFoundException when the selected value is not among the
            // available keys. For example, this happens when the extended resistance is selected
            // while HasMTPExtend is false.
            return GetAvailableResistances()[SelectedResistance.Value];
        }

        /// <summary>
        /// Compares two <see cref="MTPOutdoorViewModelData"/> models set together.
        /// </summary>
        /// <param name="other">The other model to compare.</param>
        /// <param name="compareEnable">Enables compare the enable part of the model.</param>
        /// <param name="compareConfiguration">Enables compare the configuration part of the model.</param>
        /// <returns></returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            MTPOutdoorViewModelData otherModel = other as MTPOutdoorViewModelData;

            // Any other model type, or null, counts as different from the device data.
            if (otherModel == null)
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Picks the maximum temperature and minimum distance that match the selected resistance,
        /// then rebuilds the limits. A value that matches none of the branches leaves everything
        /// unchanged.
        /// </summary>
        public void InitSelectedResistance()
        {
            if (((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value == 0)
            {
                MinValueDistance = ConstantTable.FromCode(6);
                _maxTemperature = ConstantTable.FromCode(38);
                // Limits are derived from the fields set just above, so this call must come after
                // them.
                InitMaxMin();
            }
            else if (((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value == ConstantTable.FromCode(0))
            {
                MinValueDistance = HasMTPExtend ? ConstantTable.FromCode(22) : ConstantTable.FromCode(6);
                _maxTemperature = HasMTPExtend ? ConstantTable.FromCode(39) : ConstantTable.FromCode(38);
                InitMaxMin();
            }
            else if (((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Value == ConstantTable.FromCode(3))
            {
                // This branch keeps the current MinValueDistance. It writes fixed start and stop
                // values before the limits are rebuilt.
                _maxTemperature = HasMTPExtend ? ConstantTable.FromCode(39) : ConstantTable.FromCode(38);
                ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStopDim.Value = ConstantTable.FromCode(40);
                ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStartDim.Value = ConstantTable.FromCode(41);
                InitMaxMin();
            }
        }

        /// <summary>
        /// Creates a copy of the given module's data.
        /// </summary>
        /// <param name="model">The model to copy.</param>
        public override void Copy(FeatureViewModel model)
        {
            // The type pattern is false for null, so a null model also ends in the
            // ArgumentException below.
            if (model is MTPOutdoorViewModelData copyFromModel)
            {
                // copy additional parameters
                _hasMTPExtend = copyFromModel.HasMTPExtend;
                // Only the distance is copied here. Parameter values and limits come from
                // base.Copy.
                MinValueDistance = copyFromModel.MinValueDistance;
                // copy to and from base class (FeatureViewModel)
                base.Copy(copyFromModel);
            }
            else
            {
                throw new ArgumentException(ResourceStrings.LookupString(35461));
            }
        }

        /// <summary>
        /// Provides standardized comparison of version-spesific datamodels.
        /// </summary>
        /// <param name="other">The Feature ViewModel to be compared.</param>
        /// <returns>True if all excess parameters are equal.</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            // A null or differently typed model is never equal. Otherwise, only the extended-mode
            // flag is compared here.
            if (!(other is MTPOutdoorViewModelData otherViewModel) ||
                _hasMTPExtend != otherViewModel.HasMTPExtend)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Contains all parameters presented in the data model.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { MTPOutdoorParameters.Schedule, new MTPOutdoorSchedule()},
                { MTPOutdoorParameters.SelectedResistance, new Parameter<int>(MTPOutdoorParameters.SelectedResistance, Strings.ResourceString25, ConstantTable.FromCode(0) != 0, (ulong)ConstantTable.FromCode(12), ConstantTable.FromCode(2) != 0)}
            };
        }

        #endregion

        #region Private support functions

        /// <summary>
        /// Sets the limits of the resistance and the schedule. Start may go up to _maxTemperature -
        /// MinValueDistance, and stop must be at least the start minimum + MinValueDistance. This
        /// keeps a gap of at least MinValueDistance between the two temperature points. Call it
        /// again whenever _maxTemperature, MinValueDistance or _hasMTPExtend changes, because the
        /// limits are not recomputed on their own.
        /// </summary>
        private void InitMaxMin()
        {
            ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Max
                = _hasMTPExtend ? ConstantTable.FromCode(3) : ConstantTable.FromCode(0);
            ((Parameter<int>)Parameters[MTPOutdoorParameters.SelectedResistance]).Min
                = ConstantTable.FromCode(2);
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStartDim.Min = ConstantTable.FromCode(42);
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStartDim.Max = _maxTemperature - MinValueDistance;
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStopDim.Min = ConstantTable.FromCode(42) + MinValueDistance;
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStopDim.Max = _maxTemperature;
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).DimLevel.Min = ConstantTable.FromCode(22);
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).DimLevel.Max = ConstantTable.FromCode(13);
        }

        private void InitDefaultValues()
        {
            // The feature starts with a flag derived from the constant table, not a literal.
            _enabled = ConstantTable.FromCode(0) != 0;

            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStartDim.Value = ConstantTable.FromCode(43);
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).TempStopDim.Value = ConstantTable.FromCode(44);
            ((MTPOutdoorSchedule)Parameters[MTPOutdoorParameters.Schedule]).DimLevel.Value = ConstantTable.FromCode(22);
        }

        #endregion
    }
}
