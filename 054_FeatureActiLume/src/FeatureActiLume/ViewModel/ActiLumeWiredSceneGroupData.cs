/*
 * Groups a dim-behavior and a dim-level integer parameter into one composite parameter. The
 * constructor puts both in a name-keyed map, sets their ranges from the scene defaults and then
 * hooks their change events. Validity, clipping, validation, equality and serialization all
 * iterate that map, so a parameter takes part in them only if it is in the map. Child changes are
 * re-raised as this group's own change event, and Copy detaches those handlers while it copies,
 * then raises DataCopied.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredSceneGroupData : Parameter
    {
        #region Fields

        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _dimBehavior = new Parameter<int>(FeatureGenericStrings.SetDimBehavior_Parameter);
        private readonly Parameter<int> _dimLevel = new Parameter<int>(FeatureGenericStrings.SetDimLevel_Parameter);

        #endregion

        #region Constructor

        public ActiLumeWiredSceneGroupData() : base(FeatureGenericStrings.Scene_LightAndMotionScenesGroup, string.Empty)
        {
            // Fills _parameters; this must come before SubscribeEvents, which attaches handlers
            // only to parameters already in the map.
            SubscribeToEvents();

            var dimBehaviors = ViewModelDefaults.ActiLumeWiredSceneViewModelDefaults.DimBehaviors;

            // The behavior range spans the smallest to the largest key of DimBehaviors, e.g. keys
            // 0, 1 and 2 give Min 0 and Max 2; an empty key set would make Min() throw.
            _dimBehavior.Min = dimBehaviors.Keys.Min();
            _dimBehavior.Max = dimBehaviors.Keys.Max();
            _dimLevel.Min = ViewModelDefaults.ActiLumeWiredSceneViewModelDefaults.MinDimLevel;
            _dimLevel.Max = ViewModelDefaults.ActiLumeWiredSceneViewModelDefaults.MaxDimLevel;

            SubscribeEvents();
        }

        #endregion

        #region Properties

        public Parameter<int> DimBehavior
        {
            get => _dimBehavior;
        }

        public Parameter<int> DimLevel
        {
            get => _dimLevel;
        }

        public override bool IsValid
        {
            get
            {
                // Uses &= rather than an early exit, so every child is read; the result is true
                // only if all children are valid.
                var isValid = true;
                using (var enumerator = _parameters.Values.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var parameter = enumerator.Current;
                        isValid &= parameter.IsValid;
                    }
                }

                return isValid;
            }
        }

        internal Dictionary<string, Parameter> ParameterMap
        {
            get => _parameters;
        }

        #endregion

        #region Methods

        public override void Copy(Parameter other)
        {
            // An argument of any other type fails this cast with InvalidCastException.
            var otherParameter = (ActiLumeWiredSceneGroupData) other;

            // Handlers are detached so child changes during the copy are not forwarded one by one;
            // after they are re-attached, one DataCopied notification stands for the whole copy.
            UnsubscribeEvents();

            _dimBehavior.Copy(otherParameter.DimBehavior);
            _dimLevel.Copy(otherParameter.DimLevel);

            SubscribeEvents();

            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.DataCopied);
        }

        public override bool Equals(Parameter other)
        {
            if (!(other is ActiLumeWiredSceneGroupData otherParameter))
                return false;

            var isEqual = true;
            // Each child is compared with the entry under the same key in the other group's map,
            // and every comparison is evaluated.
            foreach (var entry in _parameters)
                isEqual &= entry.Value.Equals(otherParameter.ParameterMap[entry.Key]);

            return isEqual;
        }

        public override string ToString()
        {
            var strings = string.Empty;
            // Each child yields one indented name/value line ending in a newline, dim behavior
            // first.
            strings += string.Format(FeatureGenericStrings.ParameterDescriptionWithIndentation,
                DimBehavior.Name,
                DimBehavior.Value) + System.Environment.NewLine;
            strings += string.Format(FeatureGenericStrings.ParameterDescriptionWithIndentation,
                DimLevel.Name,
                DimLevel.Value) + System.Environment.NewLine;

            return strings;
        }

        public override object Clone()
        {
            return new ActiLumeWiredSceneGroupData(this);
        }

        public override void Clip()
        {
            using (var enumerator = _parameters.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var parameter = enumerator.Current;
                    parameter.Clip();
                }
            }

            // After clipping, the group's status and message are recomputed from all children
            // combined.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            using (var enumerator = _parameters.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var parameter = enumerator.Current;
                    parameter.Validate();
                }
            }

            // Combines the statuses the same way as Clip, now from the fresh validation results.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The group itself carries only its readable name; each child's serialized form is
            // appended as an item value.
            var data = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);

            using (var enumerator = _parameters.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var currentParameter = enumerator.Current;
                    data.ItemValues.Add(currentParameter.Serialize());
                }
            }

            return data;
        }

        private void SubscribeToEvents()
        {
            _parameters.Add(FeatureGenericStrings.SetDimBehavior_Parameter, _dimBehavior);
            _parameters.Add(FeatureGenericStrings.SetDimLevel_Parameter, _dimLevel);
        }

        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raises with the child's changed property name, so listeners on the group learn
            // what changed.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void SubscribeEvents()
        {
            using (var enumerator = _parameters.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var currentParameter = enumerator.Current;
                    currentParameter.ParameterChanged += OnParameterChanged;
                }
            }
        }

        private void UnsubscribeEvents()
        {
            using (var enumerator = _parameters.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var currentParameter = enumerator.Current;
                    currentParameter.ParameterChanged -= OnParameterChanged;
                }
            }
        }

        #endregion
    }
}
