/*
 * Models a lamp selection as a parameter made of two integer sub-parameters, an id and a version,
 * plus a free-form Type string. The constructor registers both sub-parameters in a name-keyed
 * dictionary. Validity, clipping, validation and serialization all walk that dictionary, so Type
 * takes no part in them. Equality compares every dictionary entry and then Type. Ordering uses
 * only the id value.
 */
using System;
using System.Resources;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace FeatureLampSelection
{
    public partial class LampSelection : Parameter, IComparable
    {
        #region Constructor

        /// <summary>
        /// Default constructor.<p />
        /// <p />
        /// Sets up the default configuration.
        /// </summary>
        public LampSelection()
           : base(Strings.SelectionName, "")
        {
            // Filling the dictionary comes first. If both resource names were equal,
            // Dictionary.Add would throw on the duplicate key.
            AddParameters();
            _id.Max = ConstantTable.my(43);
            _id.Min = 0;
            _id.Value = 0;
            // Validating right after setting the range and value gives each sub-parameter a status
            // that matches its starting value.
            _id.Validate();
            _version.Max = ConstantTable.my(46);
            _version.Min = 0;
            _version.Value = 0;
            _version.Validate();
            // An empty string rather than null lets the Type.Equals call in Equals run on a fresh
            // instance.
            Type = string.Empty;
        }

        #endregion Constructor

        #region Sub-Parameters

        /// <summary>
        /// Keyed by each sub-parameter's Name, so the keys come from the localized resource
        /// strings.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<int> _id = new Parameter<int>(Strings.WarningText, null);
        private readonly Parameter<int> _version = new Parameter<int>(Strings.PromptText, null);

        public Parameter<int> Id { get { return _id; } }

        public string Type { get; set; }

        public Parameter<int> Version { get { return _version; } }
        #endregion Sub-Parameters

        #region Parameter Interface

        public override bool IsValid
        {
            get
            {
                // Non-short-circuit AND checks every sub-parameter. It yields true for an empty
                // dictionary and never looks at Type.
                return _parameters.Values.Aggregate(true, (current, p) => current & p.IsValid);
            }
        }

        internal Dictionary<string, Parameter> Parameters { get { return _parameters; } }

        public override bool Equals(Parameter other)
        {
            var cs = other as LampSelection;

            if (cs == null)
            {
                return false;
            }

            var equal = true;

            // Compare all of the sub-parameters
            foreach (var kvp in _parameters)
            {
                // Both instances fill their dictionaries through AddParameters, so the same keys
                // exist on each side of the lookup.
                equal = equal & kvp.Value.Equals(cs._parameters[kvp.Key]);
            }

            if (equal)
            {
                return Type.Equals(cs.Type);
            }
            return false;
        }

        public override string ToString()
        {
            var parameterString = string.Empty;

            parameterString += String.Format("{0}: {1}{2}", Id.Name, Id.Value, Environment.NewLine);

            parameterString += String.Format("Type: {0}{1}", Type, Environment.NewLine);

            parameterString += String.Format("{0}: {1}{2}", Version.Name, Version.Value, Environment.NewLine);
            return parameterString;
        }

        public override object Clone()
        {
            return (new LampSelection(this));
        }

        /// <summary>
        /// A non-LampSelection argument fails the cast with InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = (LampSelection)obj;
            // The comparison is reversed, giving descending id order. For example, with this id 2
            // and the other id 5, 5.CompareTo(2) is positive, so this instance sorts after the
            // other.
            return other.Id.Value.CompareTo(Id.Value);
        }
        #endregion Parameter Interface

        #region Extensions

        public override bool Equals(object obj)
        {
            // Cast to the subclass type
            var cs = obj as LampSelection;

            if (cs == null)
            {
                return false;
            }

            var equal = true;

            // Compare all of the sub-parameters
            foreach (var kvp in _parameters)
            {
                equal = equal & kvp.Value.Equals(cs._parameters[kvp.Key]);
            }

            if (equal)
            {
                return Type.Equals(cs.Type);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal instances hashing alike even as their sub-parameter
            // values change.
            return 1;
        }

        public override void Copy(Parameter other)
        {
            // Cast to the subclass type
            var cs = (LampSelection)other;
            // Copies the fields directly instead of going through the dictionary. A
            // non-LampSelection argument throws on the cast.
            Type = cs.Type;
            _id.Copy(cs.Id);
            _version.Copy(cs.Version);
        }

        public override void Clip()
        {
            foreach (var p in _parameters.Values)
            {
                p.Clip();
            }
            // Recomputed after clipping, so the status and message describe the clipped values.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (var p in _parameters.Values)
            {
                p.Validate();
            }
            // The combined status and message are built only from the dictionary's sub-parameters.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            var result = new SerializedFeatureItemData(ReadableName, "", "", null);
            foreach (var p in _parameters.Values)
            {
                // Adds one serialized item per dictionary entry, so Type does not appear in the
                // result.
                result.ItemValues.Add(p.Serialize());
            }
            return result;
        }
        #endregion Extensions

        #region Private

        private void AddParameters()
        {
            _parameters.Add(Id.Name, Id);
            _parameters.Add(Version.Name, Version);
        }
        #endregion Private
    }
}
