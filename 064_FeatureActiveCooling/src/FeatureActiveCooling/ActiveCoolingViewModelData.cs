using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using Utility;
using FeatureGenerics;

namespace FeatureActiveCooling
{
    /// <inheritdoc />
    /// <summary>
    /// Active Cooling specific implementation of FeatureViewModel.
    /// This class contains all changeable parameters of a Active Cooling instance.
    /// </summary>
    public class ActiveCoolingViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Range in degrees that the derived fan start and full-speed temperatures are clipped to.
        /// </summary>
        public const Int32 MIN_TEMP = 0;
        public const Int32 MAX_TEMP = 150;
        /// <summary>
        /// Upper limit for all three fan levels.
        /// </summary>
        public const Int32 MAX_DIMLEVEL = 100;


        /// <summary>
        /// Create a new Active Cooling model within the UI.
        /// </summary>
        /// <param name="featureId"></param>
        /// <param name="readableName"></param>
        /// <param name="featureVersion"></param>
        /// <param name="featureIdExtension"></param>
        public ActiveCoolingViewModelData(String featureId, String readableName, Int32 featureVersion = 1,
            Int32? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The feature starts disabled.
            HasEnabled = false;
            TempSchedule = new ActiveCoolingTempSchedule();
            // Both delegates are set before InitializeParameterDictionary so a model built either
            // way validates and corrects its schedule the same way.
            ValidateModelDelegate = CoolingScheduleHelper.UpdateFanScheduleStatus;
            CorrectModelDelegate = CoolingScheduleHelper.CheckScheduleValidity;
            InitializeParameterDictionary();
            // The defaults are set after the dictionary exists and before the limits are computed,
            // because InitMinMaxDefaults reads the beta and resistance values set here.
            InitializeDefaults();
            // With false the fan level limits are only capped at MAX_DIMLEVEL and not tied to each
            // other, since the levels still hold their initial defaults.
            InitMinMaxDefaults(false);
        }

        /// <summary>
        /// Clone constructor
        ///
        /// The clone constructor requires a valid parameter, the implementation is enforced by the clone method
        /// </summary>
        /// <param name="model">Model with must be the correct type</param>
        private ActiveCoolingViewModelData(ActiveCoolingViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // InitializeParameterDictionary must run before base.Copy so the copied values land in
            // fresh parameter objects of this instance.
            TempSchedule = new ActiveCoolingTempSchedule();
            ValidateModelDelegate = CoolingScheduleHelper.UpdateFanScheduleStatus;
            CorrectModelDelegate = CoolingScheduleHelper.CheckScheduleValidity;
            InitializeParameterDictionary();
            // Only the base copy runs here, so TempSchedule keeps the new default instance and is
            // not recomputed from the copied resistances, unlike Copy(FeatureViewModel).
            base.Copy(model);
        }

        /// <summary>
        /// Hides the base Schedule with the typed schedule stored in the parameter dictionary; this
        /// cast and the two below throw if InitializeParameterDictionary has not run yet.
        /// </summary>
        public new ActiveCoolingSchedule Schedule => (ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule];

        public Parameter<int> BetaValue =>
            (Parameter<int>) Parameters[ActiveCoolingParameters.Betavalue];

        public Parameter<int> ResistanceValue =>
            (Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue];

        /// <summary>
        /// Extended schedule for the fans
        /// </summary>
        public ActiveCoolingTempSchedule TempSchedule { get; set; }

        /// <inheritdoc />
        /// <summary>
        /// Virtual clone method.
        /// </summary>
        /// <returns>ActiveCoolingViewModelData</returns>
        public override Object Clone()
        {
            return new ActiveCoolingViewModelData(this);
        }

        /// <summary>
        /// Custom equality operator, for example used in unit tests.
        /// </summary>
        /// <param name="other">Other feature</param>
        /// <param name="compareEnable">Enable if enable should be compared</param>
        /// <param name="compareConfiguration">Enable if parameters should be compared</param>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            // A model of another feature type never counts as equal, even if its shared parameters
            // match.
            var otherActiveCooling = other as ActiveCoolingViewModelData;
            if (otherActiveCooling == null)
                return false;
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <inheritdoc />
        /// <summary>
        /// Copy method. The parameter has to be of the exact same type as this class.
        /// </summary>
        /// <param name="model">Model with same type of ActiveCoolingViewModelData</param>
        public override void Copy(FeatureViewModel model)
        {
            // Only the exact model type is accepted, since the derived temperatures depend on its
            // schedule, beta and resistance parameters.
            if (!(model is ActiveCoolingViewModelData typedModel))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    GetType().Name));
            base.Copy(typedModel);
            // base.Copy only takes over the parameters, so the derived temperatures must be
            // recomputed here or TempSchedule would keep the values of the previous model.
            CalculateTempvalues();
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Initialize all parameter of Active Cooling within a dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The dictionary is replaced as a whole, so any earlier parameter objects, and
            // references handed out to them, are no longer part of this model.
            Parameters = new Dictionary<string, Parameter>
            {
                {ActiveCoolingParameters.Schedule, new ActiveCoolingSchedule()},
                {ActiveCoolingParameters.Betavalue,          new Parameter<int>(ActiveCoolingParameters.Betavalue){Value = DefaultValues.TempSensorBetaValueDefault, Min = DefaultValues.TempSensorBetaMin, Max = DefaultValues.TempSensorBetaMax, Unit = FeatureGenericStrings.ViewModel_Kelvin}},
                {ActiveCoolingParameters.Resistancevalue,          new Parameter<int>(ActiveCoolingParameters.Resistancevalue){Value = DefaultValues.ResistanceValue, Min = DefaultValues.GlobalMinControlledDevice, Max = DefaultValues.GlobalMaxControlledDevice, Unit = FeatureGenericStrings.ViewModel_Ohm}},
            };
        }

        /// <summary>
        /// Calculate the temp values from the schedule.
        /// </summary>
        protected void CalculateTempvalues()
        {
            var schedule = (ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule];

            var betaValue = ((Parameter<Int32>)Parameters[ActiveCoolingParameters.Betavalue]).Value;
            var resistanceValue = ((Parameter<Int32>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value; ;

            // Both thresholds are resistance values of the sensor, not temperatures.
            var rFanStart = schedule.RFanStartTemperature.Value;
            var rFanSMax = schedule.RFanMaxTemperature.Value;

            // The start and full-speed thresholds are kept as resistances; this turns each into a
            // temperature with the current beta and resistance values and clips it to
            // MIN_TEMP..MAX_TEMP (0..150) before the cast, so an out-of-range result shows as 0 or
            // 150.
            var value = Calculation.ResistanceToTemperature(rFanStart, betaValue, resistanceValue);
            TempSchedule.FanStart = (int)Validation.Clip(value, MIN_TEMP, MAX_TEMP);

            value = Calculation.ResistanceToTemperature(rFanSMax, betaValue, resistanceValue);
            TempSchedule.FanMax = (int)Validation.Clip(value, MIN_TEMP, MAX_TEMP );
        }

        /// <summary>
        /// Calculate the dim level min and max constraints.
        /// </summary>
        protected void InitMinMaxDefaults(bool variableScheduleValues)
        {
            // beta value
            var betaValue = ((Parameter<Int32>) Parameters[ActiveCoolingParameters.Betavalue]).Value;

            // resistance value
            var resistanceValue = ((Parameter<Int32>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value; ;

            int rMin;
            int rMax;
            // #1 get the range of resistance (start temp sens minimum, max temp sens minimum)
            rMin = Calculation.TemperatureToResistance(DefaultValues.TempSensorTemperatureMax, betaValue, resistanceValue);
            // Resistance falls as temperature rises, so the hottest allowed sensor temperature
            // gives the lowest resistance (rMin) and the coldest gives the highest (rMax);
            // swapping them would leave Min above Max.
            rMax = Calculation.TemperatureToResistance(DefaultValues.TempSensorTemperatureMin, betaValue, resistanceValue);

            // When the schedule values may change, the three fan levels limit each other so that
            // min <= start <= max; a bound is only taken from a level that is itself valid, so an
            // invalid level never narrows its neighbours.
            if (variableScheduleValues)
            {
                // #2 get the current fan levels
                var minLevel = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Value;
                // The levels are read once before any bound is changed, so every step below works
                // from the same snapshot.
                var startLevel = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Value;
                var maxLevel = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Value;

                // #3 set the min level range, limited by the start level
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Min = DefaultValues.GlobalMinControlledDevice;
                // The min level may not rise above the start level.
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.IsValid)
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Max = startLevel;

                // #4 adjust the Start level to be within min and max level
                if (((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.IsValid)
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Min = minLevel;
                // The start level must stay between the min and max levels.
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.IsValid)
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Max = maxLevel;

                // #5 set the max level min
                if (((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.IsValid)
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Min = startLevel;

                // #6 set the max level max
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Max = MAX_DIMLEVEL;
            }
            else
            {
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Max = MAX_DIMLEVEL;
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Max = MAX_DIMLEVEL;
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Max = MAX_DIMLEVEL;
            }

            // #7 set the min to the calculated rMin
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Min = rMin;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Max = rMax;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Min = rMin;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Max = rMax;

            // The beta and resistance limits are reset on every call, so a limit changed elsewhere
            // does not persist across this call.
            var parameter = (Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue];
            parameter.Min = DefaultValues.TempSensorBetaMin;
            parameter.Max = DefaultValues.TempSensorBetaMax;

            parameter = (Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue];
            parameter.Min = DefaultValues.GlobalMinControlledDevice;
            parameter.Max = DefaultValues.GlobalMaxControlledDevice;
        }

        /// <summary>
        /// set the parameters to invalid default values in order to force a update in any case
        /// </summary>
        private void InitializeDefaults()
        {
            ((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Value = DefaultValues.GlobalMinControlledDevice;
            ((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Value = DefaultValues.GlobalMinControlledDevice + 1;
            ((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Value = 0x64;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Value = DefaultValues.ResistanceMin;
            ((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Value = DefaultValues.ResistanceMax;
            ((Parameter<int>) Parameters[ActiveCoolingParameters.Betavalue]).Value = DefaultValues.TempSensorBetaValueDefault + 1;
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value = DefaultValues.ResistanceValue + 1;
        }
    }
}
