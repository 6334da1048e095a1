/*
 * Models one point of a user curve as a composite parameter built from two Parameter<byte> values,
 * a dim level and an output voltage. Both are registered in a name-keyed map, and validity,
 * equality, clipping, validation and serialization all iterate that map. The output voltage is
 * stored in tenths of a volt, with 0.1 as the scale factor. A change in either sub-parameter is
 * re-raised as a status change of the whole point. CompareTo orders points by dim level, then by
 * output voltage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeZtvOutput
{
    public class UserSpecifiedCurve : Parameter, IComparable
    {
        /// <summary>
        /// Dim level is limited to 1..100 through the sub-parameter's Min and Max.
        /// </summary>
        private const byte DIMLEVEL_MIN = 1;
        private const byte DIMLEVEL_MAX = 100;
        
        /// <summary>
        /// The stored output voltage ranges over 0..100 tenths, which is 0 to 10 volts.
        /// </summary>
        private const byte OUTPUT_VOLTAGE_MIN = 0;
        private const byte OUTPUT_VOLTAGE_MAX = 100;

        /// <summary>
        /// Converts between the stored byte and volts; for example, a stored 86 means 8.6 V.
        /// </summary>
        private const double OUTPUT_VOLTAGE_MULTIPLY_FACTOR = 0.1;

        /// <summary>
        /// Filled only by InitializeParameters(), so each constructor path must run it exactly
        /// once, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<byte> _dimLevel = new Parameter<byte>(FeatureSet.SrBridgeZtvOutput.DimLevel);
        public Parameter<byte> DimLevel => _dimLevel;

        private readonly Parameter<byte> _outputVoltage = new Parameter<byte>(FeatureSet.SrBridgeZtvOutput.OutputVoltage, Strings.LocalizedTextOne);
        public Parameter<byte> OutputVoltage => _outputVoltage;

        public double OutputVoltageMultiplyFactor { get; set; }

        /// <summary>
        /// Combines the sub-parameters' validity with AND, so an empty map would report true.
        /// </summary>
        public override bool IsValid => _parameters.Values.Aggregate(true, (current, parameter) => current && parameter.IsValid);

        internal Dictionary<string, Parameter> ParameterMap => _parameters;

        public UserSpecifiedCurve(byte dimLevel, byte outputVoltage) : base(Strings.DefaultFeatureName, "")
        {
            InitializeParameters(dimLevel, outputVoltage);
        }

        /// <summary>
        /// Replaces the field-initializer instances with clones before registering them, so the
        /// copy shares no Parameter objects or event subscriptions with usc.
        /// </summary>
        public UserSpecifiedCurve(UserSpecifiedCurve usc) : base(usc.Name, "")
        {
            _dimLevel = (Parameter<byte>)usc.DimLevel.Clone();
            _outputVoltage = (Parameter<byte>)usc.OutputVoltage.Clone();
            OutputVoltageMultiplyFactor = usc.OutputVoltageMultiplyFactor;

            InitializeParameters();
        }

        internal UserSpecifiedCurve(byte dimLevel, double outputVoltage) : base(Strings.DefaultFeatureName, "")
        {
            // Converts volts to tenths of a volt and rounds to the nearest byte, so 8.583 becomes 86;
            // a result above 255 makes Convert.ToByte throw OverflowException.
            byte oV = Convert.ToByte(outputVoltage / OUTPUT_VOLTAGE_MULTIPLY_FACTOR);

            InitializeParameters(dimLevel, oV);
        }

        /// <summary>
        /// Writes one "Name: value" line per sub-parameter from the raw bytes, so the output
        /// voltage appears in tenths, for example 86 rather than 8.6.
        /// </summary>
        public override string ToString()
        {
            var ret = string.Empty;

            ret += string.Format(DimLevel.Name + @": " + DimLevel.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine);
            ret += string.Format(OutputVoltage.Name + @": " + OutputVoltage.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine);

            return ret;
        }

        /// <summary>
        /// Copies values into the existing sub-parameters, which keeps their change subscriptions;
        /// an argument of another type throws InvalidCastException.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var parameter = (UserSpecifiedCurve) other;

            _dimLevel.Copy(parameter.DimLevel);
            _outputVoltage.Copy(parameter.OutputVoltage);
            OutputVoltageMultiplyFactor = parameter.OutputVoltageMultiplyFactor;
        }

        /// <summary>
        /// Sorts ascending by dim level, then by output voltage; this (10, 50) against obj (10, 60)
        /// returns -1. Another type throws InvalidCastException and null throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var parameter = (UserSpecifiedCurve)obj;

            byte condActiveDimLevel = parameter.DimLevel.Value;
            byte condDimLevel = _dimLevel.Value;

            if (condActiveDimLevel > condDimLevel)
            {
                return -1;
            }
            else
            if (condActiveDimLevel < condDimLevel)
            {
                return 1;
            }

            if (parameter.OutputVoltage.Value > _outputVoltage.Value)
            {
                return -1;
            }
            else
            if (parameter.OutputVoltage.Value < _outputVoltage.Value)
            {
                return 1;
            }

            return 0;
        }

        public override object Clone()
        {
            return new UserSpecifiedCurve(this);
        }

        /// <summary>
        /// Two points are equal when every map entry equals the entry under the same key in the
        /// other point's map.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            if (!(other is UserSpecifiedCurve parameter))
            {
                return false;
            }

            var equals = true;

            foreach (var nameParameter in _parameters)
            {
                equals &= nameParameter.Value.Equals(parameter.ParameterMap[nameParameter.Key]);
            }

            return equals;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is UserSpecifiedCurve parameter))
            {
                return false;
            }

            var equals = true;

            foreach (var nameParameter in _parameters)
            {
                equals &= nameParameter.Value.Equals(parameter.ParameterMap[nameParameter.Key]);
            }

            return equals;
        }

        /// <summary>
        /// Returns a constant, so any two objects that Equals treats as equal always share a hash
        /// code.
        /// </summary>
        public override int GetHashCode()
        {
            return 1;
        }

        /// <summary>
        /// Clips every sub-parameter first, then derives the combined status and message from the
        /// clipped results; reversing the order would report the pre-clip status.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Follows the same pattern as Clip but only validates, leaving the values unchanged.
        /// </summary>
        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Emits one item per sub-parameter, in map order, under this point's readable name.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var serializedItem = new SerializedFeatureItemData(ReadableName);

            foreach (var parameter in _parameters.Values)
            {
                serializedItem.ItemValues.Add(parameter.Serialize());
            }

            return serializedItem;
        }

        /// <summary>
        /// Runs after the fields hold their final instances, so the copy constructor registers and
        /// subscribes to the clones.
        /// </summary>
        private void InitializeParameters()
        {
            _parameters.Add(FeatureSet.SrBridgeZtvOutput.DimLevel, _dimLevel);
            _parameters.Add(FeatureSet.SrBridgeZtvOutput.OutputVoltage, _outputVoltage);

            foreach (var parameter in this.ParameterMap.Values)
            {
                parameter.ParameterChanged += OnParameterChanged;
            }
        }

        /// <summary>
        /// Sets the limits and the scale factor before the values, then registers the parameters.
        /// </summary>
        private void InitializeParameters(byte dimLevel, byte outputVoltage)
        {
            _dimLevel.Min = DIMLEVEL_MIN;

            OutputVoltageMultiplyFactor = OUTPUT_VOLTAGE_MULTIPLY_FACTOR;

            _outputVoltage.Min = OUTPUT_VOLTAGE_MIN;

            _dimLevel.Max = DIMLEVEL_MAX;

            _outputVoltage.Max = OUTPUT_VOLTAGE_MAX;

            _dimLevel.Value = dimLevel;

            _outputVoltage.Value = outputVoltage;

            InitializeParameters();
        }

        /// <summary>
        /// Whatever kind of change a sub-parameter reports, it is re-raised as a Status change of
        /// this point.
        /// </summary>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Status);
        }
    }
}
