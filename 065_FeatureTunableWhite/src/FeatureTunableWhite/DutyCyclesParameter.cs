/*
 * Holds one duty-cycle and mirek pair as a composite parameter. Its two children, a byte DutyCycle
 * and a ushort Mirek, are registered under their FeatureSet ids in one dictionary. Both
 * constructors end by calling the parameterless Init, which fills that dictionary and subscribes
 * to each child's ParameterChanged, so any edit to a child re-runs Validate and refreshes the
 * combined status and message. IsValid, Equals, Clip, Validate and Serialize walk the dictionary,
 * while ToString, Copy, Clone and CompareTo use the two properties directly; instances order by
 * duty cycle first, then by mirek.
 */
namespace FeatureTunableWhite
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;
    using Utility;

    public class DutyCyclesParameter : Parameter, IComparable
    {
        /// <summary>
        /// Zero is the lower bound given to DutyCycle in the three-argument Init.
        /// </summary>
        internal static byte DefaultDutyCycle
        {
            get
            {
                return 0x0;
            }
        }

        /// <summary>
        /// Lower bound applied to Mirek in Init; the value from CodeMap.qu is narrowed to ushort.
        /// </summary>
        internal static ushort DefaultMirek
        {
            get
            {
                return (ushort)CodeMap.qu(6);
            }
        }

        /// <summary>
        /// Keyed by FeatureSet.TunableWhite.DutyCycle and FeatureSet.TunableWhite.Mirek;
        /// Dictionary.Add throws on a duplicate key, so the parameterless Init must run exactly
        /// once per instance, and each constructor calls it once.
        /// </summary>
        private readonly Dictionary<String, Parameter> _Parameter = new Dictionary<String, Parameter>();

        public override bool IsValid
        {
            get
            {
                // Logical AND over every child, so an empty dictionary would give true; once
                // current turns false, the && skips reading the remaining IsValid values.
                return this._Parameter.Values.Aggregate(true, (current, parameter) => current && parameter.IsValid);
            }
        }

        internal Dictionary<String, Parameter> Parameters
        {
            get
            {
                return this._Parameter;
            }
        }

        /// <summary>
        /// The initializer creates a child for every instance; the copy constructor then replaces
        /// it with a clone before Init registers it, so the dictionary always holds the object this
        /// property returns.
        /// </summary>
        public Parameter<byte> DutyCycle { get; } = new Parameter<byte>(FeatureSet.TunableWhite.DutyCycle, Strings.LocalizedText09, true, (ulong)CodeMap.qu(5), false)
        {
            Unit = FeatureGenericStrings.ViewModel_Percentage
        };

        public Parameter<ushort> Mirek { get; } = new Parameter<ushort>(FeatureSet.TunableWhite.Mirek, Strings.LocalizedText15, true, (ulong)CodeMap.qu(5), false);

        public DutyCyclesParameter(byte dutyCycle, ushort mirek, int flexTuneProperties)
            : base(Strings.LocalizedText10, string.Empty)
        {
            this.Init(dutyCycle, mirek, flexTuneProperties);
        }

        /// <summary>
        /// DutyCycle and Mirek are reassigned before Init runs, so the dictionary entries and event
        /// handlers attach to the clones and not to the initializer-created children that are
        /// dropped.
        /// </summary>
        public DutyCyclesParameter(DutyCyclesParameter parameter)
            : base(parameter.Name, string.Empty)
        {
            this.DutyCycle = (Parameter<byte>)parameter.DutyCycle.Clone();
            this.Mirek = (Parameter<ushort>)parameter.Mirek.Clone();
            this.Init();
        }

        /// <summary>
        /// Min and Max are set before Value for both children; DutyCycle spans from
        /// DefaultDutyCycle (0) up to a maximum taken from CodeMap.qu.
        /// </summary>
        private void Init(byte dutyCycle, ushort mirek, int flexTuneProperties)
        {
            this.DutyCycle.Min = DefaultDutyCycle;
            this.DutyCycle.Max = (byte)CodeMap.qu(7);
            this.DutyCycle.Value = dutyCycle;

            this.Mirek.Min = DefaultMirek;
            // Only flexTuneProperties equal to 1 selects the first Mirek maximum; 0, 2, negative
            // numbers or any other value fall to the default limit.
            switch (flexTuneProperties)
            {
                case 1:
                    {
                        this.Mirek.Max = (ushort)CodeMap.qu(8);
                    }
                    break;
                default:
                    {
                        this.Mirek.Max = (ushort)CodeMap.qu(9);
                    }
                    break;
            }
            this.Mirek.Value = mirek;
            this.Init();
        }

        private void Init()
        {
            this.Parameters.Add(FeatureSet.TunableWhite.DutyCycle, this.DutyCycle);
            this.Parameters.Add(FeatureSet.TunableWhite.Mirek, this.Mirek);
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.ParameterChanged += this.Parameter_ParameterChanged;
            }
        }

        /// <summary>
        /// A change in either child re-validates the whole pair, so the composite status reflects
        /// both children, not only the one that raised the event.
        /// </summary>
        private void Parameter_ParameterChanged(object sender, ParameterChangedEventArgs parameterChangedEventArgs)
        {
            this.Validate();
        }

        /// <summary>
        /// Builds two lines, each made of the child's name, a separator from ResourceMessages.qr
        /// and the value formatted with the invariant culture, and each ended by
        /// Environment.NewLine.
        /// </summary>
        public override String ToString()
        {
            String description = string.Empty;
            description += String.Format(this.DutyCycle.Name + ResourceMessages.qr(39053) + this.DutyCycle.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            description += String.Format(this.Mirek.Name + ResourceMessages.qr(39053) + this.Mirek.Value.ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            return description;
        }

        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException for any other Parameter type; values are copied into the
            // existing children instead of replacing them, so the dictionary entries and event
            // subscriptions stay in place.
            DutyCyclesParameter parameter = (DutyCyclesParameter)other;
            this.DutyCycle.Copy(parameter.DutyCycle);
            this.Mirek.Copy(parameter.Mirek);
        }

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone gets its own children, dictionary
            // and subscriptions.
            return (new DutyCyclesParameter(this));
        }

        /// <summary>
        /// Orders by DutyCycle ascending, then by Mirek ascending. Example: this (10, 300) against
        /// other (10, 250) passes both duty checks, fails the first mirek check and returns 1 at
        /// the second, so this sorts after. A null obj throws NullReferenceException at the first
        /// comparison; any other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            DutyCyclesParameter other = (DutyCyclesParameter)(obj);

            if (other.DutyCycle.Value > this.DutyCycle.Value)
            {
                return -1;
            }
            if (other.DutyCycle.Value < this.DutyCycle.Value)
            {
                return 1;
            }
            if ((other.DutyCycle.Value == this.DutyCycle.Value) && (other.Mirek.Value > this.Mirek.Value))
            {
                return -1;
            }
            if ((other.DutyCycle.Value == this.DutyCycle.Value) && (other.Mirek.Value < this.Mirek.Value))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns false for null or for another type; otherwise it compares each child with the
        /// child under the same key in the other instance and keeps going after a mismatch. Init
        /// gives every instance both keys, so the indexer finds each one.
        /// </summary>
        public override Boolean Equals(Parameter other)
        {
            DutyCyclesParameter dutyCyclesParameter = other as DutyCyclesParameter;
            if (dutyCyclesParameter == null)
            {
                return false;
            }

            Boolean isEqual = true;
            foreach (KeyValuePair<String, Parameter> dutyCyclePair in this.Parameters)
            {
                isEqual &= dutyCyclePair.Value.Equals(dutyCyclesParameter.Parameters[dutyCyclePair.Key]);
            }
            return isEqual;
        }

        /// <summary>
        /// Clips each child first so the combined status computed afterwards reflects the clipped
        /// values; the result goes into the base _status and _message.
        /// </summary>
        public override void Clip()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.Clip();
            }
            this._status = ViewModelUtility.GetCombinedStatus(this.Parameters.Values.ToList(), ref this._message);
        }

        /// <summary>
        /// Same flow as Clip, but it validates each child and combines their results with
        /// GetCombinedUniqueStatus.
        /// </summary>
        public override void Validate()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.Validate();
            }
            this._status = ViewModelUtility.GetCombinedUniqueStatus(this.Parameters.Values.ToList(), ref this._message);
        }

        /// <summary>
        /// Wraps one serialized entry per child under ReadableName, leaving the other two fields
        /// empty.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            SerializedFeatureItemData returnValue = new SerializedFeatureItemData(
                this.ReadableName,
                string.Empty,
                string.Empty);
            foreach (Parameter parameter in this.Parameters.Values)
            {
                returnValue.ItemValues.Add(
                    parameter.Serialize());
            }
            return returnValue;
        }
    }
}
