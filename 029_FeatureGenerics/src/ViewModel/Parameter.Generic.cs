/*
 * Holds one typed, bounded view-model parameter: a value with Min and Max limits, a status and
 * message, and change notifications through the base class. When T is string the limits are
 * character counts stored as numeric text, and Clip and Validate measure the value's length; for
 * other types they compare values directly. The Min and Max setters push the other limit so Min
 * does not exceed Max, and each setter that changes something resets the status to NotValidated.
 * Callers assign values, then call Clip or Validate to settle the status that IsValid reads.
 */
using System;

namespace FeatureGenerics.ViewModel
{
    public class Parameter<T> : Parameter
   where T : IComparable, IEquatable<T>
    {
        private T _value;
        private T _min;
        private T _max;
        /// <summary>
        /// Sentinel value: a string Value equal to this number's decimal text is accepted and
        /// cleared, and with canClip false a numeric Value equal to it is exempt from the Max
        /// check.
        /// </summary>
        private ulong _mask;
        /// <summary>
        /// When true, mask minus one is exempt from the Max check as well, e.g. both 65535 and
        /// 65534 with the default mask.
        /// </summary>
        private bool _checkMaskMinus1;
        
        /// <summary>
        /// maskValue defaults to ushort.MaxValue (65535); canClip chooses between plain Max
        /// clipping and the mask-aware comparison.
        /// </summary>
        public Parameter(string valueName, string readableValueName = "", bool canClip = true, ulong maskValue = ushort.MaxValue, bool checkMaskMinus1 = false)
            : base(valueName, readableValueName)
        {
            _canClip = canClip;
            _mask = maskValue;
            _checkMaskMinus1 = checkMaskMinus1;
        }
        
        /// <summary>
        /// Used by Clone; copies value, limits, unit, status and message straight into fields, so
        /// no change events fire, while Default, UpdateBoundaries, the mask and its minus-one flag
        /// are not copied and the mask fields keep their type defaults.
        /// </summary>
        private Parameter(Parameter<T> param)
            : base(param.Name, param.ReadableName)
        {            
            _value = param.Value;
            _min = param.Min;
            _max = param.Max;
            Unit = param.Unit;
            _status = param._status;
            _message = param.StatusMessage;
        }

        public T Default { get; set; }

        public delegate void UpdateBoundariesForOtherParameter();
        public UpdateBoundariesForOtherParameter UpdateBoundaries { get; set; }

        public virtual T Value
        {
            get
            {
                return _value;
            }

            set
            {
                var changed = false;

                // ValueNotSet only catches a null reference, so for value types the CompareTo test
                // alone decides whether anything changed.
                if (ValueNotSet(_value) || _value.CompareTo(value) != 0)
                {
                    _value = value;
                    _status = ParameterStatus.NotValidated;
                    changed = true;
                }

                // Runs on every assignment, even when the value is unchanged, and before the
                // change event, so dependent limits are updated first.
                UpdateBoundaries?.Invoke();

                if (changed)
                    InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
            }
        }

        public T Min
        {
            get { return _min; }

            set
            {
                if (ValueNotSet(_min) || _min.CompareTo(value) != 0)
                {
                    _min = value;

                    // String mode: limits are lengths held as text, so they are compared via
                    // int.Parse, which throws FormatException on non-numeric text.
                    if (IsPrimitiveType(Min, typeof(string)))
                    {
                        // A first Min with no Max yet is copied into Max; otherwise Max is raised
                        // to Min when smaller, e.g. Max "3" and new Min "5" gives Max "5".
                        if (ValueNotSet(_max)) { _max = _min; }

                        else if (int.Parse(_max.ToString()) < int.Parse(_min.ToString()))
                        {
                            _max = _min;
                        }
                        _status = ParameterStatus.NotValidated;
                        InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Min);
                    }
                    else
                    {
                        // The explicit type argument selects the CompareTo-based overload rather
                        // than the length-based one further down.
                        if (IsValueLessThan<T>(Max, _min))
                            _max = Min;
                        _status = ParameterStatus.NotValidated;
                        InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Min);
                    }
                }
            }
        }

        public T Max
        {
            get { return _max; }

            set
            {
                if (ValueNotSet(_max) || _max.CompareTo(value) != 0)
                {

                    _max = value;

                    if (IsPrimitiveType(Max, typeof(string)))
                    {
                        // Lowering Max below Min drags Min down with it, e.g. Min "8" and new Max
                        // "4" leaves both at "4"; an unset Min is left alone.
                        if (!ValueNotSet(_min) && int.Parse(_min.ToString()) > int.Parse(_max.ToString()))
                        {
                            _min = _max;
                        }
                        _status = ParameterStatus.NotValidated;
                        InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Max);
                    }
                    else
                    {
                        // Same rule for ordinary types: a Max below Min pulls Min down to Max.
                        if (IsValueLessThan<T>(Max, Min))
                            _min = _max;
                        _status = ParameterStatus.NotValidated;
                        InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Max);
                    }
                }
            }
        }
        
        /// <summary>
        /// NotValidated counts as not valid, so a new or just-changed parameter reads false until
        /// Clip or Validate runs.
        /// </summary>
        public override bool IsValid => _status == ParameterStatus.Valid;

        public override void Copy(Parameter other)
        {           
            // Throws InvalidCastException when other holds a different T; fields are written
            // directly, so no events fire and UpdateBoundaries is not called.
            var p = (Parameter<T>)other;
            _min = p.Min;
            _max = p.Max;
            _status = p._status;
            _value = p.Value;
            _message = p.StatusMessage;
            Unit = other.Unit;
            Name = other.Name;
            ReadableName = other.ReadableName;
        }

        public override object Clone()
        {           
            return new Parameter<T>(this);
        }

        /// <summary>
        /// Equal when other is a Parameter of the same type holding an equal value; limits,
        /// status and unit are not compared.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var p = other as Parameter<T>;
            return p != null && System.Collections.Generic.EqualityComparer<T>.Default.Equals(_value, p._value);
        }
        
        public override string ToString()
        {
            return Value.ToString();
        }

        public override void Clip()
        {         
            string clippedValue;
            T maxIntValue;
            // Clip starts from Valid and only the string path can turn it Invalid; other values
            // are forced into range instead.
            _status = ParameterStatus.Valid;
            _message = string.Empty;

            if (IsPrimitiveType(Value, typeof(bool)))
                return;

            if (IsPrimitiveType(Value, typeof(string)))
            {
                // The mask's decimal text, e.g. "65535", acts as a clear marker and empties the
                // value.
                if (_mask.ToString().CompareTo(Value) == 0)
                {
                    _value = ConvertPrimitive(string.Empty);
                    return;
                }

                if (IsValueGreaterThan(Value, Max))
                {
                    maxIntValue = Value;
                    // Truncates to Max characters: Value "abcdefg" with Max "5" becomes "abcde".
                    clippedValue = maxIntValue.ToString().Substring(0, int.Parse(Max.ToString()));
                    _value = ConvertPrimitive(clippedValue);
                }

                // Too-short text cannot be padded, so it is flagged rather than changed.
                if (IsValueLessThan(Value, Min))
                {
                    _status = ParameterStatus.Invalid;
                    _message = string.Format(Strings.ExceedsMinLength, Name, Min);
                }

                maxIntValue = Value;
                T value = maxIntValue;
                // A null or whitespace-only value is normalised to an empty string.
                if (string.IsNullOrWhiteSpace(object.ReferenceEquals(default(T), value) ? null : value.ToString()))
                {
                    _value = (T)Convert.ChangeType(string.Empty, typeof(T));
                }
                return;
            }

            // Below Min snaps up to Min.
            if (IsValueLessThan<T>(Value, Min))
                _value = Min;

            // With canClip false, a value above Max is kept when it equals the mask, or mask minus
            // one when enabled; e.g. mask 65535 and Max 100: 65535 stays, 200 becomes 100.
            if (_canClip)
            {
                if (IsValueGreaterThan<T>(Value, Max))
                    _value = Max;
            }
            else if (IsValueGreaterThan(Value, Max, _mask, _checkMaskMinus1))
            {
                _value = Max;
            }
        }
        
        public override void Validate()
        {
            // Booleans have no range, so they are always valid.
            if (IsPrimitiveType(Value, typeof(bool)))
            {
                _status = ParameterStatus.Valid;
                _message = string.Empty;
            }
            else
            {
                if (IsPrimitiveType(Value, typeof(string)))
                {
                    // The mask text is accepted as valid without any length check.
                    if (_mask.ToString().CompareTo(Value) == 0)
                    {
                        _status = ParameterStatus.Valid;
                        _message = string.Empty;
                        return;
                    }

                    if (IsValueGreaterThan(Value, Max))
                    {
                        _status = ParameterStatus.Invalid;
                        _message = string.Format(Strings.ExceedsMaxLength, Name, Max);
                    }
                    else if (IsValueLessThan(Value, Min))
                    {
                        _status = ParameterStatus.Invalid;
                        _message = string.Format(Strings.ExceedsMinLength, Name, Min);
                    }
                    else
                    {
                        _status = ParameterStatus.Valid;
                        _message = string.Empty;
                    }
                }
                else
                {
                    // Checks run in order, so a Max below Min is reported before any Value check
                    // and only the first failing rule sets the message.
                    _status = ParameterStatus.NotValidated;

                    if (IsValueLessThan<T>(Max, Min))
                    {
                        _status = ParameterStatus.Invalid;
                        _message = string.Format(Strings.ExceedsMaxOrMinDates, Name, Max, Min);
                    }
                    else if (IsValueLessThan<T>(Value, Min))
                    {
                        _status = ParameterStatus.Invalid;
                        _message = string.Format(Strings.ExceedsMinDate, Name, Min);
                    }
                    else if (_canClip)
                    {
                        if (IsValueGreaterThan<T>(Value, Max))
                        {
                            _status = ParameterStatus.Invalid;
                            _message = string.Format(Strings.ExceedsMaxDate, Name, Max);
                        }
                    }
                    else if (IsValueGreaterThan(Value, Max, _mask, _checkMaskMinus1))
                    {
                        _status = ParameterStatus.Invalid;
                        _message = string.Format(Strings.ExceedsMaxDate, Name, Max);
                    }
                }
            }
            // Any path not marked Invalid ends Valid with an empty message, including the
            // NotValidated set in the non-string branch.
            if (_status != ParameterStatus.Invalid)
            {
                _status = ParameterStatus.Valid;
                _message = string.Empty;
            }
        }
        
        public override SerializedFeatureItemData Serialize()
        {
            return new SerializedFeatureItemData(ReadableName, Value.ToString(), Unit, null);
        }

        /// <summary>
        /// This method's own T hides the class's T; calls written with an explicit type argument
        /// reach these CompareTo-based overloads.
        /// </summary>
        private static bool IsValueGreaterThan<T>(T value, T other) where T : IComparable
        {
            var comparer = value.CompareTo(other);
            return comparer > 0;
        }

        /// <summary>
        /// Mask-aware greater-than used when canClip is false: true only when value exceeds other
        /// and is not the mask, nor mask minus one when checkMaskMinus1 is set. The value goes
        /// through Convert.ToInt32, so T must be convertible to int on this path.
        /// </summary>
        private static bool IsValueGreaterThan<T>(T value, T other, ulong maskValue, bool checkMaskMinus1) where T : IComparable
        {
            
            var uintValue = Convert.ToInt32(value);

            var manageMaskValue = checkMaskMinus1;

            if (!manageMaskValue)
            {
                if (value.CompareTo(other) > 0)
                {
                    return uintValue != (long)maskValue;
                }

                return false;
            }

            if (value.CompareTo(other) > 0)
            {
                if (uintValue == (long)maskValue)
                {
                    return false;
                }

                return uintValue != (long)maskValue - 1;
            }

            return false;
        }

        private static bool IsValueLessThan<T>(T value, T other) where T : IComparable
        {
            var comparer = value.CompareTo(other);
            return comparer < 0;
        }

        /// <summary>
        /// Length-based comparison for string mode: other holds a character limit, e.g. value
        /// "hello" and other "3" gives 5 &gt; 3, true. Calls without a type argument bind here
        /// because C# prefers the non-generic overload; unset input yields false.
        /// </summary>
        private static bool IsValueGreaterThan(T value, T other)
        {
            if (ValueNotSet(value) || ValueNotSet(other))
                return false;

            var maxCharLimit = int.Parse(other.ToString());
            return value.ToString().Length > maxCharLimit;
        }

        /// <summary>
        /// Mirror of the above: true when the text is shorter than the limit held in other.
        /// </summary>
        private static bool IsValueLessThan(T value, T other)
        {
            if (ValueNotSet(value) || ValueNotSet(other))
                return false;

            var maxCharLimit = int.Parse(other.ToString());
            return value.ToString().Length < maxCharLimit;
        }

        /// <summary>
        /// Boxing gives value types distinct objects, so this is true only for a null
        /// reference-type value.
        /// </summary>
        private static bool ValueNotSet(T type) => ReferenceEquals(default(T), type);
        /// <summary>
        /// A null value falls back to the static type T, so a null string still counts as string.
        /// </summary>
        private static bool IsPrimitiveType(T value, Type type) => (ValueNotSet(value) ? typeof(T) : value.GetType()) == type;

        /// <summary>
        /// Converts text to T through Convert.ChangeType; called only on string paths, where T is
        /// string.
        /// </summary>
        private static T ConvertPrimitive(string value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
