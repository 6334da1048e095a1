/*
 * Groups five integer fan settings (minimum, starting and maximum fan level, start and max
 * temperature) into one composite Parameter. Each setting is held both in its own field and in a
 * dictionary keyed by its name, and validity, equality, clipping, validation and serialization all
 * walk that dictionary. Change events raised by the settings are forwarded as change events of
 * this object. Copy detaches those handlers while it overwrites the values, then raises a single
 * notification. Clip and Validate rebuild the combined status and message from the five settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureActiveCooling
{
    public class ActiveCoolingSchedule : Parameter
    {
        #region Properties

        private readonly Parameter<int> _fanMinLevel;
        private readonly Parameter<int> _fanStartLevel;
        private readonly Parameter<int> _fanMaxLevel;
        private readonly Parameter<int> _rFanStartTemperature;
        private readonly Parameter<int> _rFanMaxTemperature;

        public Parameter<int> FanMinLevel { get { return _fanMinLevel; } }
        public Parameter<int> FanStartLevel { get { return _fanStartLevel; } }
        public Parameter<int> FanMaxLevel { get { return _fanMaxLevel; } }
        public Parameter<int> RFanStartTemperature { get { return _rFanStartTemperature; } }
        public Parameter<int> RFanMaxTemperature { get { return _rFanMaxTemperature; } }

        public override bool IsValid
        {
            get
            {
                // Starts at true and is ANDed with every setting's IsValid without stopping early,
                // so one invalid setting makes the whole schedule invalid.
                bool valid = true;
                foreach (var parameter in _parameters.Values)
                {
                    valid &= parameter.IsValid;
                }

                return valid;
            }
        }

        /// <summary>
        /// The keys here are what Equals uses to look up the matching setting in the other
        /// schedule, so both instances must be filled by AddParameters with the same five keys.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        internal Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public override string ToString()
        {
            string value = string.Empty;

            // Each line reads "name: value" followed by a newline, for example "Fan max level: 80"
            // if that setting's name is the one given at construction and its value is 80.
            value += string.Format($"{FanMinLevel.Name}: " + FanMinLevel.Value + Environment.NewLine);
            value += string.Format($"{FanStartLevel.Name}: " + FanStartLevel.Value + Environment.NewLine);
            value += string.Format($"{FanMaxLevel.Name}: " + FanMaxLevel.Value + Environment.NewLine);
            value += string.Format($"{RFanStartTemperature.Name}: " + RFanStartTemperature.Value + Environment.NewLine);
            value += string.Format($"{RFanMaxTemperature.Name}: " + RFanMaxTemperature.Value + Environment.NewLine);

            return value;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// A new schedule is always named "Temperature 1".
        /// </summary>
        public ActiveCoolingSchedule() : base("Temperature 1", "")
        {
            // The five settings are made here under the names of their keys; the copy
            // constructor clones those of its source instead.
            _fanMinLevel = new Parameter<int>("Fan minimum level");
            _fanStartLevel = new Parameter<int>("Fan starting level");
            _fanMaxLevel = new Parameter<int>("Fan max level");
            _rFanStartTemperature = new Parameter<int>("Fan start temperature");
            _rFanMaxTemperature = new Parameter<int>("Fan max temperature");
            AddParameters();
            RegisterParameterEvents();
        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        public ActiveCoolingSchedule(ActiveCoolingSchedule schedule) : base(schedule.Name, "")
        {
            // The source's settings are cloned and cast back to Parameter<int> before being added
            // to this instance's dictionary.
            _rFanStartTemperature = (Parameter<int>) schedule.RFanStartTemperature.Clone();
            _fanMinLevel = (Parameter<int>) schedule.FanMinLevel.Clone();
            _fanStartLevel = (Parameter<int>) schedule.FanStartLevel.Clone();
            _fanMaxLevel = (Parameter<int>) schedule.FanMaxLevel.Clone();
            _rFanMaxTemperature = (Parameter<int>) schedule.RFanMaxTemperature.Clone();
            // As in the default constructor, parameter events are registered here, so changes
            // to a copy's settings are forwarded.
            AddParameters();
            RegisterParameterEvents();
            // Status and message are taken from the source as they are rather than recomputed from
            // the cloned settings.
            _status = schedule.Status;
            _message = schedule.StatusMessage;
        }
        #endregion
        #region Methods

        public override bool Equals(Parameter other)
        {
            // Null or any other Parameter type compares unequal.
            ActiveCoolingSchedule parameter = other as ActiveCoolingSchedule;
            if (parameter == null)
            {
                return false;
            }

            bool equal = true;

            foreach (var pair in _parameters)
            {
                // Indexes the other schedule by this one's key and ANDs each setting's result, so
                // a single differing setting makes the schedules unequal.
                equal &= pair.Value.Equals(parameter.Parameters[pair.Key]);
            }

            return equal;
        }

        public override object Clone()
        {
            return new ActiveCoolingSchedule(this);
        }

        public override void Copy(Parameter other)
        {
            // The argument must be an ActiveCoolingSchedule, otherwise this cast throws.
            var parameter = (ActiveCoolingSchedule)other;

            // Detaching first stops the five individual value changes from each being forwarded,
            // and the single Value notification after re-registering replaces them.
            UnregisterParameterEvents();
            _rFanMaxTemperature.Copy(parameter.RFanMaxTemperature);
            _rFanStartTemperature.Copy(parameter.RFanStartTemperature);
            _fanMinLevel.Copy(parameter.FanMinLevel);
            _fanStartLevel.Copy(parameter.FanStartLevel);
            _fanMaxLevel.Copy(parameter.FanMaxLevel);
            RegisterParameterEvents();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Clipping can change the settings' status, so the combined status is rebuilt
            // afterwards, and the message is passed by ref so the helper can set it.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serialize this CoolingSchedule
        /// </summary>
        /// <returns>SerializedFeatureItemData with the values of parameters in this Parameter. Note that is includes
        /// ReadableName, but not Name.</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // The schedule is stored under ReadableName, and each setting's serialized data is
            // added in the dictionary's enumeration order.
            var serialized = new SerializedFeatureItemData(ReadableName, "");

            foreach (var parameter in _parameters.Values)
            {
                serialized.ItemValues.Add(parameter.Serialize());
            }

            return serialized;
        }

        private void AddParameters()
        {
            _parameters.Add("Fan minimum level", _fanMinLevel);
            _parameters.Add("Fan starting level", _fanStartLevel);
            _parameters.Add("Fan max level", _fanMaxLevel);
            _parameters.Add("Fan start temperature", _rFanStartTemperature);
            _parameters.Add("Fan max temperature", _rFanMaxTemperature);
        }

        private void RegisterParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                // Subscribing is not guarded, so this must stay paired with
                // UnregisterParameterEvents, or a change would be forwarded once per subscription.
                parameter.ParameterChanged += ParameterChanged;
            }
        }

        private void UnregisterParameterEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
        }

        private void ParameterChanged(object sender, FeatureGenerics.ViewModel.ParameterChangedEventArgs eventArgs)
        {
            // Only the name of the changed property is passed on, so listeners learn what kind of
            // change happened but not which of the five settings changed.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
        #endregion
    }
}
