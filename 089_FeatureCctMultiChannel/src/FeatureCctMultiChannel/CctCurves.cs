/*
 * Models one curve entry as three child parameters: a CCT value and a warm and a cold percentage.
 * Each child is held both in a typed field and in a dictionary keyed by its parameter name.
 * Validity, clipping, validation, serialization and equality all loop over that dictionary, so
 * every child is handled the same way. Change events from the children are relayed as a change of
 * this curve. Clone goes through the copy constructor, which clones each child and re-subscribes
 * to the clones.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FeatureCctMultiChannel
{
    /// <summary>
    ///     Contains one CCT curve tuple.
    /// </summary>
    public class CctCurves : Parameter
    {
        // Member variables.
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        /// <summary>
        /// These fields point to the same objects stored in _parameters; the fields give typed
        /// access, and the dictionary gives uniform iteration.
        /// </summary>
        private readonly Parameter<int> _cctCurveValue;
        private readonly Parameter<byte> _warmPercentage;
        private readonly Parameter<byte> _coldPercentage;

        /// <summary>
        /// The warm and cold percentages of a curve together may not exceed this.
        /// </summary>
        public const byte PercentageMaxValue = 100;

        /// <summary>
        /// Child names come from CctMultiChannelParameters and are reused as dictionary keys, which
        /// Equals depends on when it looks up the other curve's children.
        /// </summary>
        public CctCurves()
            : base(CctMultiChannelParameters.CctCurves, "")
        {
            _cctCurveValue = new Parameter<int>(CctMultiChannelParameters.CctCurveValue);
            _warmPercentage = new Parameter<byte>(CctMultiChannelParameters.WarmPercentage);
            _coldPercentage = new Parameter<byte>(CctMultiChannelParameters.ColdPercentage);
            _parameters.Add(CctMultiChannelParameters.CctCurveValue, _cctCurveValue);
            _parameters.Add(CctMultiChannelParameters.WarmPercentage, _warmPercentage);
            _parameters.Add(CctMultiChannelParameters.ColdPercentage, _coldPercentage);

            // Subscribes only after the dictionary is filled, because ConnectEventHandlers
            // iterates it.
            ConnectEventHandlers();
        }

        public CctCurves(CctCurves other)
            : base(other.Name, other.ReadableName)
        {
            DisconnectEventHandlers();

            // Each child is replaced by the result of its own Clone() and registered under the
            // same key as in the default constructor.
            _cctCurveValue = (Parameter<int>)other.CctCurveValueParameter.Clone();
            _parameters.Add(CctMultiChannelParameters.CctCurveValue, _cctCurveValue);

            _warmPercentage = (Parameter<byte>)other.WarmPercentageParameter.Clone();
            _parameters.Add(CctMultiChannelParameters.WarmPercentage, _warmPercentage);

            _coldPercentage = (Parameter<byte>)other.ColdPercentageParameter.Clone();
            _parameters.Add(CctMultiChannelParameters.ColdPercentage, _coldPercentage);

            // Subscribes to the cloned children, so their changes are raised by this copy.
            ConnectEventHandlers();
        }

        public Parameter<int> CctCurveValueParameter
        {
            get { return _cctCurveValue; }
        }

        public Parameter<byte> WarmPercentageParameter
        {
            get { return _warmPercentage; }
        }

        public Parameter<byte> ColdPercentageParameter
        {
            get { return _coldPercentage; }
        }

        public override bool IsValid
        {
            // Uses non-short-circuit & so every child's IsValid getter is evaluated; the result is
            // true only when all three are valid.
            get { return _parameters.Values.Aggregate(true, (current, parameter) => current & parameter.IsValid); }
        }

        /// <summary>
        /// Builds three lines of the form name, colon, value, each ending in a newline; values are
        /// formatted with the invariant culture.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;
            result += string.Format(
                CctCurveValueParameter.Name + ": " + CctCurveValueParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            result += string.Format(
                WarmPercentageParameter.Name + ": " + WarmPercentageParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            result += string.Format(
                ColdPercentageParameter.Name + ": " + ColdPercentageParameter.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);

            return result;
        }

        public override object Clone()
        {
            return new CctCurves(this);
        }

        /// <summary>
        /// Clips each child first, because the combined status below is computed from the
        /// children's clipped state.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // Recomputes this curve's status and message from all three children.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Produces one entry named by ReadableName, with each child's serialized data added as an
        /// item value.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var serializedData = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

            foreach (var parameter in _parameters.Values)
            {
                serializedData.ItemValues.Add(parameter.Serialize());
            }

            return serializedData;
        }

        /// <summary>
        /// Validates every child, then combines their results into this curve's status and message,
        /// as Clip does.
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
        /// Copies child by child into the existing parameters; if other is not a CctCurves, nothing
        /// is changed.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var otherParameter = other as CctCurves;

            if (otherParameter != null)
            {
                CctCurveValueParameter.Copy(otherParameter.CctCurveValueParameter);
                WarmPercentageParameter.Copy(otherParameter.WarmPercentageParameter);
                ColdPercentageParameter.Copy(otherParameter.ColdPercentageParameter);
            }
        }

        /// <summary>
        /// Returns false for anything that is not a CctCurves; otherwise it compares each child
        /// with the other curve's child under the same key.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherParameter = other as CctCurves;

            if (otherParameter == null)
            {
                return false;
            }

            var isEqual = true;

            foreach (var currentPair in _parameters)
            {
                // Indexing by key relies on both curves holding the same three keys, which both
                // constructors ensure.
                isEqual &= currentPair.Value.Equals(otherParameter._parameters[currentPair.Key]);
            }

            return isEqual;
        }

        #region Event Handling

        /// <summary>
        /// Whichever child changes, this raises one change on the curve identified by the Name
        /// property, so listeners see a change to the curve as a whole.
        /// </summary>
        private void ParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            // Bubble up all parameter changes.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Name);
        }

        /// <summary>
        /// Must be called after _parameters is filled; children added later would not be
        /// subscribed.
        /// </summary>
        private void ConnectEventHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += ParameterChanged;
            }
        }

        private void DisconnectEventHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
        }

        #endregion Event Handling
    }
}
