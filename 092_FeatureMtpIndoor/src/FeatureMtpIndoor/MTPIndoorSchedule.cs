/*
 * Groups four bounded integer settings into one composite parameter: the start and stop dim
 * values, the turn-off value and the dim level. Each child is stored in a field and also in a
 * dictionary keyed by its display name. Validation, clipping, equality, serialization and status
 * text all loop over that dictionary. While connected, a change in any child is raised again as a
 * change of the schedule. Copy unhooks the children, copies all four, rehooks them and raises one
 * Value change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureMtpIndoor
{
    public class MTPIndoorSchedule : Parameter
    {
        /// <summary>
        /// Keys must stay distinct, because Add throws on a duplicate key. Any loop over the
        /// dictionary visits the children in its enumeration order.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _rStartDim;
        private readonly Parameter<int> _rStopDim;
        private readonly Parameter<int> _rTurnOff;
        private readonly Parameter<int> _dimLevel;

        /// <summary>
        /// Ranges are inclusive bounds checked by the children themselves: 0–25 for both dim
        /// values, 0–200 for turn-off and 0–9 for dim level.
        /// </summary>
        public MTPIndoorSchedule()
            : base(Strings.ResourceString22, "")
        {
            _rStartDim = new Parameter<int>(MTPIndoorParameters.RStartDim) { Min = 0, Max = 25 };
            _rStopDim = new Parameter<int>(MTPIndoorParameters.RStopDim) { Min = 0, Max = 25 };
            _rTurnOff = new Parameter<int>(MTPIndoorParameters.RTurnOff) { Min = 0, Max = 200 };
            _dimLevel = new Parameter<int>(MTPIndoorParameters.DimLevel) { Min = 0, Max = 9 };

            _parameters.Add(MTPIndoorParameters.DimLevel, _dimLevel);
            _parameters.Add(MTPIndoorParameters.RTurnOff, _rTurnOff);
            _parameters.Add(MTPIndoorParameters.RStartDim, _rStartDim);
            _parameters.Add(MTPIndoorParameters.RStopDim, _rStopDim);

            // The children are added to the dictionary first, because the hookup loop only reaches
            // parameters already stored there.
            ConnectParameterChildrenEvents();
        }

        /// <summary>
        /// Copy constructor used by Clone. It stores the children's Clone results rather than the
        /// source's own instances.
        /// </summary>
        public MTPIndoorSchedule(MTPIndoorSchedule schedule) 
            : base(schedule.Name, "")
        {
            DisconnectParameterChildrenEvents();

            _rStartDim = (Parameter<int>)schedule.RStartDim.Clone();
            _rStopDim = (Parameter<int>)schedule.RStopDim.Clone();
            _rTurnOff = (Parameter<int>)schedule.RTurnOff.Clone();
            _dimLevel = (Parameter<int>)schedule.DimLevel.Clone();

            _parameters.Add(MTPIndoorParameters.DimLevel, _dimLevel);
            _parameters.Add(MTPIndoorParameters.RTurnOff, _rTurnOff);
            _parameters.Add(MTPIndoorParameters.RStartDim, _rStartDim);
            _parameters.Add(MTPIndoorParameters.RStopDim, _rStopDim);

            // Copies the source's status and message, so the new schedule reports the same state
            // without validating again.
            _status = schedule.Status;
            _message = schedule.StatusMessage;

            ConnectParameterChildrenEvents();
        }

        public Parameter<int> RStartDim { get { return _rStartDim; } }

        public Parameter<int> RStopDim { get { return _rStopDim; } }

        public Parameter<int> RTurnOff { get { return _rTurnOff; } }
        
        public Parameter<int> DimLevel { get { return _dimLevel; } }

        public override bool IsValid
        {
            get
            {
                // Uses &= rather than an early return, so every child's IsValid is read. An empty
                // dictionary would give true.
                var valid = true;
                foreach (var parameter in _parameters.Values)
                {
                    valid &= parameter.IsValid;
                }

                return valid;
            }
        }

        /// <summary>
        /// Appends each child's message followed by "\r\n". With four children that makes four
        /// lines, even when a message is empty.
        /// </summary>
        public override string StatusMessage => _parameters.Aggregate(string.Empty, (current, parameter) => current + parameter.Value.StatusMessage + "\r\n");

        /// <summary>
        /// Lets Equals on another schedule look up this schedule's children by key.
        /// </summary>
        internal Dictionary<string, Parameter> Parameters => _parameters;

        public override string ToString()
        {
            var result = string.Empty;

            result += $"{RStartDim.Name}: {RStartDim.Value}{Environment.NewLine}";
            result += $"{RStopDim.Name}: {RStopDim.Value}{Environment.NewLine}";
            result += $"{RTurnOff.Name}: {RTurnOff.Value}{Environment.NewLine}";
            result += $"{DimLevel.Name}: {DimLevel.Value}{Environment.NewLine}";

            return result;
        }

        /// <summary>
        /// Returns false for null or any other parameter type. Otherwise it compares each child
        /// with the child under the same key in the other schedule.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherSchedule = other as MTPIndoorSchedule;
            if (otherSchedule == null)
                return false;

            var result = true;
            foreach (var parameter in _parameters)
            {
                result &= parameter.Value.Equals(otherSchedule.Parameters[parameter.Key]);
            }

            return result;
        }

        public override object Clone()
        {
            return new MTPIndoorSchedule(this);
        }

        /// <summary>
        /// Throws InvalidCastException if other is not a schedule. The handlers are removed first,
        /// so the four child copies raise nothing through this schedule; the single notification at
        /// the end replaces them.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var otherSchedule = (MTPIndoorSchedule)other;
            DisconnectParameterChildrenEvents();

            _rStartDim.Copy(otherSchedule.RStartDim);
            _rStopDim.Copy(otherSchedule.RStopDim);
            _rTurnOff.Copy(otherSchedule.RTurnOff);
            _dimLevel.Copy(otherSchedule.DimLevel);

            ConnectParameterChildrenEvents();

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Runs after every child is clipped, so the combined status and message reflect the
            // clipped values.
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

        public override SerializedFeatureItemData Serialize()
        {
            // The schedule's entry carries its ReadableName. Each child's serialized data is added
            // as an item value.
            var result = new SerializedFeatureItemData(ReadableName, "", "", null);

            foreach (var parameter in _parameters.Values)
            {
                result.ItemValues.Add(parameter.Serialize());
            }

            return result;
        }

        /// <summary>
        /// Must stay paired with the disconnect method. Connecting twice would subscribe the
        /// handler twice and raise each change twice.
        /// </summary>
        private void ConnectParameterChildrenEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += ParameterOnParameterChanged;
            }
        }

        private void DisconnectParameterChildrenEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterOnParameterChanged;
            }
        }

        /// <summary>
        /// Forwards only the property that changed, not which child changed it.
        /// </summary>
        private void ParameterOnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
    }
}
