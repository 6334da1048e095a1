/*
 * Holds the editable settings of an indoor dimming feature as named parameters and exposes typed
 * views of them. Construction builds the parameter dictionary, fills starting values and a
 * resistance list whose first entry the setter always makes a Custom one. It then derives the
 * schedule's allowed resistance ranges from the selected entry's beta and resistance at MIN_TEMP
 * and MAX_TEMP. Cloning, copying and the device comparison all work on the same dictionary, with
 * the schedule compared field by field. The resistance list and the selected index together decide
 * which beta and resistance drive the range calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureMtpIndoor
{
    public class MTPIndoorViewModelData : FeatureViewModel
    {      
        /// <summary>
        /// Identifies each resistance entry; only Custom and Ntc1 to Ntc4 have display names in
        /// GetDisplayableResistanceName, and the other options throw there.
        /// </summary>
        public enum NtcOptions
        {
            Custom,
            Ntc1,
            Ntc2,
            Ntc3,
            Ntc4,
            Analog,
            Beta,
            Multi,
            St68,
            Vintronics,
            Semitron
        }
       
        public const int MIN_TEMP = 50;
        /// <summary>
        /// MAX_TEMP minus MIN_TEMP, here 115, is the upper bound of MinValueDistance, and both
        /// temperatures are passed to TemperatureToResistance to set the schedule's resistance
        /// bounds.
        /// </summary>
        public const int MAX_TEMP = 165;
        public const int MIN_DIMLEVEL = 1;
        public const int MAX_DIMLEVEL = 100;
        /// <summary>
        /// A clone gets this same list object, since the cloning constructor assigns the reference;
        /// the AvailableResistances setter refills it in place rather than replacing it.
        /// </summary>
        private readonly List<MtpIndoorResistance> _availableResistances = new List<MtpIndoorResistance>();
        private const int MIN_VALUES_DISTANCE = 5;
        /// <summary>
        /// Order matters: the dictionary must exist before Init writes values into it, and Init
        /// must fill the resistance list before InitMinMaxDefaults indexes it with
        /// SelectedResistanceIndex.
        /// </summary>
        public MTPIndoorViewModelData(string featureId, string readableName,
            ViewModelValidator.ValidateModel modelValidator, ViewModelValidator.CorrectModel modelCorrector,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = false;           
            ValidateModelDelegate = modelValidator;
            CorrectModelDelegate = modelCorrector;
            InitializeParameterDictionary();
            Init();           
            InitMinMaxDefaults();
        }

        /// <summary>
        /// Used by Clone; it installs the MtpIndoorValidator delegates rather than those of the
        /// source, copies base state and reuses the source's resistance list.
        /// </summary>
        private MTPIndoorViewModelData(MTPIndoorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = MtpIndoorValidator.ValidateIndoorModel;
            CorrectModelDelegate = MtpIndoorValidator.ValidateAndApply;
            InitializeParameterDictionary();
            base.Copy(model);
            HasLedLightEngines = model.HasLedLightEngines;
            _availableResistances = model._availableResistances;
            Startstopdimhasvalue = model.Startstopdimhasvalue;
        }

        public MTPIndoorSchedule Schedule
        {
            // The schedule groups RStartDim, RStopDim, RTurnOff and DimLevel, which are bounded in
            // InitMinMaxDefaults and compared one by one in EqualsViewModelFromDevice.
            get { return (MTPIndoorSchedule) Parameters[MTPIndoorParameters.Schedule]; }
        }

        public bool HasLedLightEngines { get; set; }

        public Parameter<int> BetaValue
        {
            get { return (Parameter<int>) Parameters[MTPIndoorParameters.Betavalue]; }
        }

        public Parameter<int> ResistanceValue
        {
            get { return (Parameter<int>) Parameters[MTPIndoorParameters.Resistancevalue]; }
        }

        public Parameter<int> MinValueDistance
        {
            get { return (Parameter<int>) Parameters[MTPIndoorParameters.MinValueDistance]; }
        }

        public Parameter<bool> HasTurnOffPoint
        {
            get { return (Parameter<bool>) Parameters[MTPIndoorParameters.HasTurnOffPoint]; }
        }

        public Parameter<bool> LightEnginesEnabled
        {
            get { return (Parameter<bool>) Parameters[MTPIndoorParameters.LedLightEnginesEnabled]; }
        }

        public Parameter<int> SelectedResistanceIndex
        {
            get { return (Parameter<int>) Parameters[MTPIndoorParameters.SelectedResistance]; }
        }

        public List<MtpIndoorResistance> AvailableResistances
        {
            get { return _availableResistances; }
            // Rebuilds the list in place: Custom first, built from the current BetaValue and
            // ResistanceValue, then the supplied entries, and resets the index range to cover
            // them. For example, three supplied entries give four items and an index range of 0 to
            // 3, while an empty list leaves only Custom with range 0 to 0.
            set
            {
                _availableResistances.Clear();
                _availableResistances.Add(new MtpIndoorResistance(NtcOptions.Custom,
                    BetaValue.Value, ResistanceValue.Value, 0, false));
                _availableResistances.AddRange(value);
                SelectedResistanceIndex.Min = 0;
                SelectedResistanceIndex.Max = _availableResistances.Count - 1;
            }
        }

        /// <summary>
        /// Maps an option to its localized name; any option other than Custom and Ntc1 to Ntc4
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetDisplayableResistanceName(NtcOptions ntcOption)
        {
            switch (ntcOption)
            {
                case NtcOptions.Custom:
                    return Strings.ResourceString07;
                case NtcOptions.Ntc1:
                    return Strings.ResourceString03;
                case NtcOptions.Ntc2:
                    return Strings.ResourceString04;
                case NtcOptions.Ntc3:
                    return Strings.ResourceString05;
                case NtcOptions.Ntc4:
                    return Strings.ResourceString06;
                default:
                    throw new ArgumentOutOfRangeException(Strings.ResourceString08);
            }            
        }

        /// <summary>
        /// Throws if the selected index lies outside the list or the selected entry's option has no
        /// display name.
        /// </summary>
        public string GetDisplayableSelectedResistanceName()
        {
            var selectedOption = AvailableResistances[SelectedResistanceIndex.Value].Name;
            return GetDisplayableResistanceName(selectedOption);
        }

        public override object Clone()
        {
            return new MTPIndoorViewModelData(this);
        }

        /// <summary>
        /// Compares this ViewModel to the other ViewModel that was loaded from the device.
        /// </summary>
        /// <param name="other">The configuration to compare this viewmodel to.</param>
        /// <param name="compareConfiguration">If false the configurations are not compared.</param>
        /// <returns>True if equal false otherwise</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            var otherMtpIndoor = other as MTPIndoorViewModelData;
            // A model of another type never matches, even when configuration is not compared.
            if (otherMtpIndoor == null)
            {
                return false;
            }

            var equal = true;
            // With compareConfiguration false, any model of this type counts as equal.
            if (!compareConfiguration)
            {
                return equal;
            }

            // The schedule is left out of the generic parameter comparison and checked below field
            // by field.
            equal &= ParametersAreEqualExcept(
                new List<string>() { MTPIndoorParameters.Schedule }, otherMtpIndoor);

            equal &= Schedule.RStartDim.Value == otherMtpIndoor.Schedule.RStartDim.Value;
            equal &= Schedule.RStopDim.Value == otherMtpIndoor.Schedule.RStopDim.Value;
            // The turn-off resistance counts only when this model, not the other one, has a
            // turn-off point.
            if (HasTurnOffPoint.Value)
            {
                equal &= Schedule.RTurnOff.Value == otherMtpIndoor.Schedule.RTurnOff.Value;
            }
            equal &= Schedule.DimLevel.Value == otherMtpIndoor.Schedule.DimLevel.Value;

            return equal;
        }

        /// <summary>
        /// Rejects other model types, copies base state and HasLedLightEngines, then raises the
        /// change notification; the resistance list is left as it is.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            var castedModel = model as MTPIndoorViewModelData;
            if (castedModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(MTPIndoorViewModelData)));
            }

            base.Copy(model);
            HasLedLightEngines = castedModel.HasLedLightEngines;
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Creates fresh parameters under seven keys; every typed property above reads one of these
        /// entries, so removing a key makes that property throw on access.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    MTPIndoorParameters.Schedule, new MTPIndoorSchedule()
                },
                {
                    MTPIndoorParameters.Betavalue, new Parameter<int>(MTPIndoorParameters.Betavalue,
                        Strings.ResourceString10)
                },
                {
                    MTPIndoorParameters.Resistancevalue, new Parameter<int>(
                        MTPIndoorParameters.Resistancevalue, Strings.ResourceString15)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Ohm,
                    }
                },
                {
                    MTPIndoorParameters.MinValueDistance, new Parameter<int>(
                        MTPIndoorParameters.MinValueDistance, Strings.ResourceString14)
                },
                {
                    MTPIndoorParameters.HasTurnOffPoint, new Parameter<bool>(
                        MTPIndoorParameters.HasTurnOffPoint, Strings.ResourceString12)
                },
                {
                    MTPIndoorParameters.SelectedResistance, new Parameter<int>(MTPIndoorParameters.SelectedResistance,
                        Strings.ResourceString19)
                },
                {
                    MTPIndoorParameters.LedLightEnginesEnabled, new Parameter<bool>(
                        MTPIndoorParameters.LedLightEnginesEnabled,
                        Strings.ResourceString13)
                },
            };
        }

        /// <summary>
        /// Sets fixed bounds on the parameters, then derives the schedule's resistance bounds from
        /// the entry at the selected index, which must exist in the list.
        /// </summary>
        protected void InitMinMaxDefaults()
        {
            var schedule = _availableResistances[SelectedResistanceIndex.Value];
            // A Custom entry takes beta and resistance from the live parameters, so user edits are
            // used; any other entry uses its own stored values. The series resistor always comes
            // from the entry.
            var beta = schedule.Name != NtcOptions.Custom ? schedule.BetaValue : BetaValue.Value;
            var resistance = schedule.Name != NtcOptions.Custom ? schedule.ResistanceValue : ResistanceValue.Value;

            ((Parameter<int>)Parameters[MTPIndoorParameters.MinValueDistance]).Min = 0;
            ((Parameter<int>)Parameters[MTPIndoorParameters.MinValueDistance]).Max = MAX_TEMP - MIN_TEMP;

            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Min = 100;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Max = 500000;

            ((Parameter<int>)Parameters[MTPIndoorParameters.SelectedResistance]).Max = _availableResistances.Count - 1;
            ((Parameter<int>)Parameters[MTPIndoorParameters.SelectedResistance]).Min = 0;

            ((Parameter<int>)Parameters[MTPIndoorParameters.Betavalue]).Max = 10000;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Max = 100;

            ((Parameter<bool>)Parameters[MTPIndoorParameters.LedLightEnginesEnabled]).Min = false;
            ((Parameter<bool>)Parameters[MTPIndoorParameters.LedLightEnginesEnabled]).Max = true;

            ((Parameter<int>)Parameters[MTPIndoorParameters.Betavalue]).Min = 1000;

            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Min = ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Min;

            // The resistance at MAX_TEMP becomes the upper bound and the one at MIN_TEMP the lower
            // bound, and the same pair is applied to start-dim, stop-dim and turn-off resistance.
            var maxResRtTemp = Calculation.TemperatureToResistance(MAX_TEMP, beta, resistance, schedule.SeriesResistor);
            var minResRtTemp = Calculation.TemperatureToResistance(MIN_TEMP, beta, resistance, schedule.SeriesResistor);

            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStartDim.Max = maxResRtTemp;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStartDim.Min = minResRtTemp;

            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStopDim.Max = maxResRtTemp;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStopDim.Min = minResRtTemp;

            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Min = minResRtTemp;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Max = maxResRtTemp;
        }

        /// <summary>
        /// Sets starting values. Assigning AvailableResistances here builds the one-item list
        /// holding Custom, which makes index 0 a valid selection so InitMinMaxDefaults can run
        /// afterwards.
        /// </summary>
        private void Init()
        {
            _enabled = true;
            AvailableResistances = new List<MtpIndoorResistance>();
            ((Parameter<bool>)Parameters[MTPIndoorParameters.LedLightEnginesEnabled]).Value =
                false;
            ((Parameter<bool>)Parameters[MTPIndoorParameters.HasTurnOffPoint]).Value = true;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Value = 10000;
            ((Parameter<int>)Parameters[MTPIndoorParameters.SelectedResistance]).Value = 0;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStopDim.Value = 5000;
            ((MTPIndoorSchedule) Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Value = 4800;
            ((Parameter<int>) Parameters[MTPIndoorParameters.MinValueDistance]).Value = 10;
            ((MTPIndoorSchedule) Parameters[MTPIndoorParameters.Schedule]).RStartDim.Value = 7000;
            ((Parameter<int>) Parameters[MTPIndoorParameters.Betavalue]).Value = 3435;
            HasLedLightEngines = false;
            ((MTPIndoorSchedule) Parameters[MTPIndoorParameters.Schedule]).DimLevel.Value = 70;
        }
    }
}
