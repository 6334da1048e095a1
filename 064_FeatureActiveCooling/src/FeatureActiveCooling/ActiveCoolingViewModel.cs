using FeatureGenerics.ViewModel;
using System;
using Utility;

namespace FeatureActiveCooling
{
    /// <summary>
    /// Viewmodel for Activecooling
    /// </summary>
    public sealed class ActiveCoolingViewModel : ActiveCoolingViewModelData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="featureId">message Id</param>
        /// <param name="readableName">Readable name</param>
        /// <param name="featureVersion">Feature Version</param>
        /// <param name="featureIdExtension">Extension to the message Id</param>
        public ActiveCoolingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            CalculateTempvalues();
            SubscribeEvents();
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="model">Model</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached while the base copies values, so the copy does not fire
            // ParameterChanged for each parameter it overwrites.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            base.InvokeViewModelChanged(BitFlags.nb(0) != 0);
        }

        /// <summary>
        /// Subscribes to events.
        /// Implemented in order to let all ViewModels listen to each others events
        /// </summary>
        public override void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ParameterChanged += ParameterChanged;
            }

            TempSchedule.ParameterChanged += TempScheduleChanged;
        }

        /// <summary>
        /// Unsubscribes to events.
        /// Implemented in order to let all ViewModels listen to each others events
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }

            TempSchedule.ParameterChanged -= TempScheduleChanged;
        }

        /// <summary>
        /// Called in when a parameter value has been changed.
        /// Will update the MinMaxDefaults and Validate the parameter
        /// </summary>
        /// <param name="sender">See sender in EventHandler</param>
        /// <param name="eventArgs">See eventArgs in EventHandler</param>
        protected override void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Handlers are detached around each step that writes parameter values, so those writes
            // do not re-enter this handler and recurse.
            UnsubscribeEvents();
            InitMinMaxDefaults(BitFlags.nb(2) != 0);
            SubscribeEvents();
            base.ValidateAndCorrect();
            UnsubscribeEvents();
            // Temperatures are recalculated after ValidateAndCorrect, so they are derived from the
            // corrected resistance values rather than the raw input.
            CalculateTempvalues();
            SubscribeEvents();
            base.Validate();
            var parameter = (Parameter)sender;
            base.InvokePropertyChanged(parameter.Name);
            // TempValues is raised as well as the changed parameter, because every parameter
            // change can alter the derived temperatures.
            base.InvokePropertyChanged(ActiveCoolingParameters.TempValues);
        }

        /// <summary>
        /// Converts the edited fan start and fan max temperatures back to resistances with the
        /// current beta and resistance values, the reverse of CalculateTempvalues.
        /// </summary>
        private void TempScheduleChanged(object sender, EventArgs eventArgs)
        {
            // Works on a copy of the stored schedule, so both resistances are set before the
            // stored schedule is overwritten in one Copy call.
            var schedule = new ActiveCoolingSchedule((ActiveCoolingSchedule) Parameters[ActiveCoolingParameters.Schedule]);
            int beta = ((Parameter<int>) Parameters[ActiveCoolingParameters.Betavalue]).Value;
            int res = ((Parameter<int>) Parameters[ActiveCoolingParameters.Resistancevalue]).Value;
            schedule.RFanStartTemperature.Value = Calculation.TemperatureToResistance((double) TempSchedule.FanStart, beta, res, BitFlags.nb(0));
            schedule.RFanMaxTemperature.Value = Calculation.TemperatureToResistance((double) TempSchedule.FanMax, beta, res, BitFlags.nb(0));
            // Copy goes through the Parameters indexer while handlers stay attached, so
            // ParameterChanged also runs and recalculates TempValues.
            base.Parameters[ActiveCoolingParameters.Schedule].Copy(schedule);
            base.InvokePropertyChanged(ActiveCoolingParameters.Schedule);
        }
    }
}
