/*
 * Groups three scene settings into one composite parameter: an integer dim level bounded by the
 * defaults, and two boolean daylight flags. Each child is stored in a dictionary keyed by its name
 * string, and equality, clipping, validation and serialization all iterate that dictionary. The
 * group listens to each child's ParameterChanged event and raises it again as its own, so
 * observers of the group see every child change. Copy detaches those handlers while it copies the
 * children, so one group event is raised instead of one per child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureActiLume.ViewModelDefaults;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeSceneGroupData : FeatureGenerics.ViewModel.Parameter
    {
        private readonly FeatureGenerics.ViewModel.Parameter<int> _dimLevel;
        private readonly FeatureGenerics.ViewModel.Parameter<bool> _enableDaylight;
        private readonly FeatureGenerics.ViewModel.Parameter<bool> _overrideDaylight;
        /// <summary>
        /// Equals looks up the other group's children by these keys, so both groups must hold the
        /// same keys.
        /// </summary>
        private readonly Dictionary<string, FeatureGenerics.ViewModel.Parameter> _parameters;

        /// <summary>
        /// Order matters here: the children must exist before AddParameters puts them in the
        /// dictionary. SubscribeEvents iterates that dictionary, so it must run last.
        /// </summary>
        public ActiLumeSceneGroupData() : base(ActiLumeWiredFeatureDefaults.WIRED_SCENE_PARAMETERS_FEATURE_GROUP, "")
        {
            _dimLevel = new FeatureGenerics.ViewModel.Parameter<int>(ActiLumeFeatureStrings.ACTILUME_SCENE_DIM_LEVEL)
            {
                Min = ActiLumeSceneViewModelDefaults.MinDimLevel,
                Max = ActiLumeSceneViewModelDefaults.MaxDimLevel,
                Value = ActiLumeSceneViewModelDefaults.MinDimLevel,
                Name = ActiLumeFeatureStrings.ACTILUME_SCENE_DIM_LEVEL
            };

            _enableDaylight = new FeatureGenerics.ViewModel.Parameter<bool>(ActiLumeFeatureStrings.ACTILUME_SCENE_ENABLE_DAYLIGHT)
            {
                Min = false,
                Max = true,
                Value = false,
                Name = ActiLumeFeatureStrings.ACTILUME_SCENE_ENABLE_DAYLIGHT
            };

            _overrideDaylight = new FeatureGenerics.ViewModel.Parameter<bool>(ActiLumeFeatureStrings.ACTILUME_SCENE_OVERRIDE_DAYLIGHT)
            {
                Min = false,
                Max = true,
                Value = false,
                Name = ActiLumeFeatureStrings.ACTILUME_SCENE_OVERRIDE_DAYLIGHT
            };

            _parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>();

            AddParameters();
            SubscribeEvents();
        }

        public FeatureGenerics.ViewModel.Parameter<int> DimLevel => _dimLevel;
        public FeatureGenerics.ViewModel.Parameter<bool> EnableDaylight => _enableDaylight;
        public FeatureGenerics.ViewModel.Parameter<bool> OverrideDaylight => _overrideDaylight;

        /// <summary>
        /// Reads the three children directly and not the _status computed by Clip or Validate.
        /// </summary>
        public override bool IsValid => _dimLevel.IsValid && _enableDaylight.IsValid && _overrideDaylight.IsValid;

        internal Dictionary<string, FeatureGenerics.ViewModel.Parameter> Parameters => _parameters;

        public override void Copy(FeatureGenerics.ViewModel.Parameter other)
        {
            // This is a direct cast, so passing any other parameter type throws
            // InvalidCastException, whereas Equals returns false for it.
            var otherParameter = (ActiLumeSceneGroupData)other;

            // Handlers are detached so the three child copies don't each raise a change on the
            // group. A single Value change is raised after they are attached again.
            UnsubscribeEvents();
            _dimLevel.Copy(otherParameter.DimLevel);
            _enableDaylight.Copy(otherParameter.EnableDaylight);
            _overrideDaylight.Copy(otherParameter.OverrideDaylight);
            SubscribeEvents();

            InvokeParameterChanged(FeatureGenerics.ViewModel.ParameterChangedEventArgs.PropertyName.Value);
        }

        public override bool Equals(FeatureGenerics.ViewModel.Parameter other)
        {
            var otherParameter = other as ActiLumeSceneGroupData;
            if (otherParameter == null)
            {
                return false;
            }

            // Because of &=, the result stays true only if every child matches. A key missing from
            // the other group throws KeyNotFoundException.
            var result = true;
            foreach (var keyValuePair in _parameters)
            {
                result &= keyValuePair.Value.Equals(otherParameter.Parameters[keyValuePair.Key]);
            }
            return result;
        }

        public override string ToString()
        {
            var result = string.Empty;
            // Each line has the form Name: Value followed by a newline, so the result ends with a
            // trailing newline.
            result += string.Format($"{DimLevel.Name}: {DimLevel.Value}{Environment.NewLine}");
            result += string.Format($"{EnableDaylight.Name}: {EnableDaylight.Value}{Environment.NewLine}");
            result += string.Format($"{OverrideDaylight.Name}: {OverrideDaylight.Value}{Environment.NewLine}");
            return result;
        }

        public override object Clone()
        {
            return new ActiLumeSceneGroupData(this);
        }

        public override void Clip()
        {
            // Clips each child into its own range first, then recomputes the group status and
            // message from the children's combined statuses.
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            _status = FeatureGenerics.ViewModel.ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            // Validates every child before combining, so the group status reflects the children's
            // fresh results.
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            _status = FeatureGenerics.ViewModel.ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override FeatureGenerics.ViewModel.SerializedFeatureItemData Serialize()
        {
            // Each child's serialized item is appended under one entry named by this group's
            // ReadableName.
            FeatureGenerics.ViewModel.SerializedFeatureItemData serializedResult = new FeatureGenerics.ViewModel.SerializedFeatureItemData(ReadableName);
            foreach (var parameter in _parameters.Values)
            {
                serializedResult.ItemValues.Add(parameter.Serialize());
            }
            return serializedResult;
        }

        private void AddParameters()
        {
            _parameters.Add(ActiLumeFeatureStrings.ACTILUME_SCENE_DIM_LEVEL, _dimLevel);
            _parameters.Add(ActiLumeFeatureStrings.ACTILUME_SCENE_ENABLE_DAYLIGHT, _enableDaylight);
            _parameters.Add(ActiLumeFeatureStrings.ACTILUME_SCENE_OVERRIDE_DAYLIGHT, _overrideDaylight);
        }

        private void SubscribeEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                // Calling this twice without UnsubscribeEvents in between would attach the handler
                // twice and duplicate every event, so Copy keeps the calls paired.
                parameter.ParameterChanged += Parameter_ParameterChanged;
            }
        }

        private void Parameter_ParameterChanged(object sender, FeatureGenerics.ViewModel.ParameterChangedEventArgs eventArgs)
        {
            // Passes on the name of the child property that changed, so the group's listeners
            // cannot tell which child raised it.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void UnsubscribeEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= Parameter_ParameterChanged;
            }
        }
    }
}
