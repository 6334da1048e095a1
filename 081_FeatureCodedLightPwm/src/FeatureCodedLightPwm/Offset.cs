/*
 * Groups five short-valued PWM offset parameters into one composite parameter that acts as a
 * single value. Each child is also stored in a dictionary keyed by its feature-set id, and every
 * aggregate operation walks that dictionary: validity, status text, equality, clipping, validation
 * and serialization. Child change events are forwarded as the composite's own. They are detached
 * during bulk copies so listeners get one notification per copy rather than one per child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightPwm
{
    public class Offset : Parameter
    {
        #region Fields
            /// <summary>
            /// Holds the same five objects as the fields below; aggregate members read only this
            /// map, so a child not added here is skipped by validation, equality and serialization.
            /// </summary>
            private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

            private readonly Parameter<short> _minusOne;
            private readonly Parameter<short> _minusH;
            private readonly Parameter<short> _zero;
            private readonly Parameter<short> _plusH;
            private readonly Parameter<short> _plusOne;
        #endregion

        #region Constructors

            /// <summary>
            /// All five children get one shared range, taken from the same two configuration
            /// constants.
            /// </summary>
            public Offset() : base(Strings.ResourceText28, "")
            {
                _minusOne = new Parameter<short>(FeatureSet.CodedLightPwm.PwmOffsetMinusOne);
                _minusH = new Parameter<short>(FeatureSet.CodedLightPwm.PwmOffsetMinusH);
                _zero = new Parameter<short>(FeatureSet.CodedLightPwm.PwmOffsetZero);
                _plusH = new Parameter<short>(FeatureSet.CodedLightPwm.PwmOffsetPlusH);
                _plusOne = new Parameter<short>(FeatureSet.CodedLightPwm.PwmOffsetPlusOne);

                // The map must be filled before subscribing, because subscription walks the map;
                // reversed, no child event would reach this object.
                InitializeParameterList();
                EnableParameterChangedNotifications();

                _minusOne.Min = (short)ConfigurationConstants.GetValue(33);
                _minusOne.Max = (short)ConfigurationConstants.GetValue(32);
                _minusH.Min = (short)ConfigurationConstants.GetValue(33);
                _minusH.Max = (short)ConfigurationConstants.GetValue(32);
                _zero.Min = (short)ConfigurationConstants.GetValue(33);
                _zero.Max = (short)ConfigurationConstants.GetValue(32);
                _plusH.Min = (short)ConfigurationConstants.GetValue(33);
                _plusH.Max = (short)ConfigurationConstants.GetValue(32);
                _plusOne.Min = (short)ConfigurationConstants.GetValue(33);
                _plusOne.Max = (short)ConfigurationConstants.GetValue(32);
            }

            /// <summary>
            /// Builds the copy from clones of the source's five children rather than sharing them,
            /// and carries over the source's status and message fields.
            /// </summary>
            public Offset(Offset offset) : base (offset.Name, "")
            {
                _minusOne = (Parameter<short>)offset.MinusOne.Clone();
                _minusH = (Parameter<short>)offset.MinusH.Clone();
                _zero = (Parameter<short>)offset.Zero.Clone();
                _plusH = (Parameter<short>)offset.PlusH.Clone();
                _plusOne = (Parameter<short>)offset.PlusOne.Clone();

                InitializeParameterList();
                // The copy ends up subscribed only to its own cloned children, never to the
                // source's.
                DisableParameterChangedNotifications();
                _message = offset.StatusMessage;
                _status = offset.Status;
                EnableParameterChangedNotifications();
            }
        #endregion

        #region Properties

            public Parameter<short> MinusOne => _minusOne;
            public Parameter<short> MinusH => _minusH;
            public Parameter<short> Zero => _zero;
            public Parameter<short> PlusH => _plusH;
            public Parameter<short> PlusOne => _plusOne;

            public Dictionary<string, Parameter> Parameters => _parameters;
            
            public override string StatusMessage
            {
                get
                {
                    var parameters = _parameters.Values;
                
                    // Concatenates every child's message with no separator; if all are empty the
                    // result is an empty string.
                    return parameters.Aggregate(string.Empty, (current, parameter) => current + parameter.StatusMessage);
                }
            }
            public override bool IsValid
            {
                get
                {
                    var parameters = _parameters.Values;

                    // Uses & rather than &&, so every child's IsValid is read even after one
                    // returns false; one invalid child makes the whole offset invalid.
                    return parameters.Aggregate(true, (current, parameter) => current & parameter.IsValid);
                }
            }
        #endregion

        #region Methods

            public override bool Equals(Parameter other)
            {
                // Anything that isn't an Offset, including null, compares unequal.
                if (!(other is Offset pwmOffset))
                    return false;

                var valuesAreEqual = true;

                // Both sides always hold the same five keys, so the indexer lookup finds a match;
                // every pair is compared, none skipped early.
                foreach (var parameterPair in _parameters)
                {
                    valuesAreEqual &= parameterPair.Value.Equals(pwmOffset.Parameters[parameterPair.Key]);
                }

                return valuesAreEqual;
            }

            public override void Copy(Parameter other)
            {
                // The argument must be an Offset; any other type throws at this cast.
                var temp = (Offset)other;

                // Unsubscribing first keeps any change events raised by the five child copies from
                // reaching listeners; one notification is raised at the end instead.
                DisableParameterChangedNotifications();
                _minusOne.Copy(temp.MinusOne);
                _minusH.Copy(temp.MinusH);
                _zero.Copy(temp.Zero);
                _plusH.Copy(temp.PlusH);
                _plusOne.Copy(temp.PlusOne);
                EnableParameterChangedNotifications();
                // The property name passed comes from a configuration constant, cast to the
                // event-args enum.
                InvokeParameterChanged((ParameterChangedEventArgs.PropertyName)ConfigurationConstants.GetValue(17));
            }

            public override object Clone()
            {
                return new Offset(this);
            }

            public override void Clip()
            {
                foreach (var parameter in _parameters.Values)
                {
                    parameter.Clip();
                }

                // After every child is clipped, the combined status and message are recomputed
                // from all children so they match the new values.
                _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
            }

            public override void Validate()
            {

                foreach (var parameter in _parameters.Values)
                {
                    parameter.Validate();
                }

                // Same pattern as Clip: children validate themselves first, then the aggregate
                // status and message are rebuilt from their results.
                _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
            }

            public override SerializedFeatureItemData Serialize()
            {
                // Produces one item named after this offset, with one nested entry per child.
                var seriliazedFeatureItemData = new SerializedFeatureItemData(ReadableName, "", "");

                foreach (var parameter in _parameters.Values)
                {
                    seriliazedFeatureItemData.ItemValues.Add(parameter.Serialize());
                }

                return seriliazedFeatureItemData;
            }

            /// <summary>
            /// Must run exactly once per instance, since Add throws on a key already present.
            /// </summary>
            private void InitializeParameterList()
            {
                _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetMinusOne, _minusOne);
                _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetMinusH, _minusH);
                _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetZero, _zero);
                _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetPlusH, _plusH);
                _parameters.Add(FeatureSet.CodedLightPwm.PwmOffsetPlusOne, _plusOne);
            }

            private void EnableParameterChangedNotifications()
            {
                // Pairs with DisableParameterChangedNotifications; each bulk update brackets its
                // work between the two.
                foreach (var parameter in _parameters.Values)
                {
                    parameter.ParameterChanged += ChildParameterChanged;
                }
            }
            private void DisableParameterChangedNotifications()
            {
                foreach (var parameter in _parameters.Values)
                {
                    parameter.ParameterChanged -= ChildParameterChanged;
                }
            }

            private  void ChildParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
            {
                // Re-raises the child's changed property name as this offset's own change, so
                // listeners bound to the offset see edits to any child.
                InvokeParameterChanged(eventArgs.PropertyThatChanged);
            }

        #endregion
    }
}
