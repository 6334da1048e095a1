/*
 * Holds the settings of one ActiLume wired group as six typed child parameters. Each child is also
 * stored in a keyed dictionary, so validity, clipping, validation, equality and serialization can
 * loop over all of them. The constructor sets the integer ranges from the defaults tables and
 * limits, then re-raises every child change as this group's own ParameterChanged. Copy detaches
 * that forwarding while it copies, so child updates are not forwarded one by one and a single Copy
 * notification follows.
 */
using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredModeGroupData : Parameter
    {
        /// <summary>
        /// Keyed by the same name each child is created with. Equals indexes the other group's
        /// dictionary with these keys, which works because every group builds the same six keys.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;
        private readonly Parameter<int> _occupancyMode = new Parameter<int>(ActiLumeWiredModeParameters.GroupModeValue);
        private readonly Parameter<bool> _daylightOverride = new Parameter<bool>(ParameterConstants.ACTILUME_DAYLIGHT_OVERRIDE);
        private readonly Parameter<bool> _daylightSwitching = new Parameter<bool>(ParameterConstants.ACTILUME_DAYLIGHT_SWITCHING);
        private readonly Parameter<bool> _daylightRegulation = new Parameter<bool>(ParameterConstants.ACTILUME_DAYLIGHT_REGULATION);
        private readonly Parameter<int> _daylightOffset = new Parameter<int>(ActiLumeWiredModeParameters.DaylightRegulationCutoff);
        private readonly Parameter<int> _switchOnLevel = new Parameter<int>(ActiLumeWiredModeParameters.BackgroundLevel);

        public ActiLumeWiredModeGroupData(string name, string readableName = "") : base(name, readableName)
        {
            var occupancyModes = ActiLumeWiredModeViewModelDefaults.OccupancyModes;
            var daylightRegulationOffsets = ActiLumeWiredModeViewModelDefaults.DaylightRegulationOffsets;
            _parameters = new Dictionary<string, Parameter>();

            #region Create and add parameters

            // Dictionary.Add throws ArgumentException on a duplicate key, so construction fails if
            // any two of these six constants are the same string.
            _parameters.Add(ActiLumeWiredModeParameters.GroupModeValue, _occupancyMode);
            _parameters.Add(ActiLumeWiredModeParameters.DaylightRegulationCutoff, _daylightOffset);
            _parameters.Add(ParameterConstants.ACTILUME_DAYLIGHT_OVERRIDE, _daylightOverride);
            _parameters.Add(ParameterConstants.ACTILUME_DAYLIGHT_SWITCHING, _daylightSwitching);
            _parameters.Add(ParameterConstants.ACTILUME_DAYLIGHT_REGULATION, _daylightRegulation);
            _parameters.Add(ActiLumeWiredModeParameters.BackgroundLevel, _switchOnLevel);

            // The range runs from the smallest to the largest OccupancyModes key; for example,
            // keys 0, 1 and 2 give Min 0 and Max 2. Gaps between keys are not excluded, and an
            // empty table makes Min() throw InvalidOperationException.
            _occupancyMode.Min = occupancyModes.Keys.Min();
            _occupancyMode.Max = occupancyModes.Keys.Max();
            // The same smallest-to-largest key rule applies here, using the
            // DaylightRegulationOffsets table.
            _daylightOffset.Min = daylightRegulationOffsets.Keys.Min();
            _daylightOffset.Max = daylightRegulationOffsets.Keys.Max();
            _switchOnLevel.Min = ActiLumeWiredModeViewModelDefaults.MinSwitchOnLevel;
            _switchOnLevel.Max = ActiLumeWiredModeViewModelDefaults.MaxSwitchOnLevel;

            // From here on, any child's ParameterChanged is re-raised by the group, keeping the
            // child's property name.
            SubscribeInternalEvents();
            #endregion Create and add parameters
        }

        #region Properties
        public Parameter<int> OccupancyMode => _occupancyMode;
        public Parameter<bool> DaylightOverride => _daylightOverride;

        public Parameter<bool> DaylightSwitching => _daylightSwitching;

        public Parameter<bool> DaylightRegulation => _daylightRegulation;

        public Parameter<int> DaylightOffset => _daylightOffset;

        public Parameter<int> SwitchOnLevel => _switchOnLevel;
        #endregion Properties


        /// <summary>
        /// True only if all six children are valid. The &amp;= operator still evaluates every child
        /// after the first invalid one.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                var isValid = true;
                foreach(var parameter in _parameters.Values)
                {
                    isValid &= parameter.IsValid;
                }
                return isValid;
            }
        }

        internal Dictionary<string, Parameter> Parameters => _parameters;

        /// <summary>
        /// The cast throws InvalidCastException for another Parameter type. A null other passes the
        /// cast and fails at the first property read.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var otherCast = (ActiLumeWiredModeGroupData)other;
            UnsubscribeInternalEvents();
            _occupancyMode.Copy(otherCast.OccupancyMode);
            _daylightOverride.Copy(otherCast.DaylightOverride);
            _daylightSwitching.Copy(otherCast.DaylightSwitching);
            _daylightRegulation.Copy(otherCast.DaylightRegulation);
            _daylightOffset.Copy(otherCast.DaylightOffset);
            _switchOnLevel.Copy(otherCast.SwitchOnLevel);
            SubscribeInternalEvents();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Copy);
        }

        /// <summary>
        /// Returns false for null or any other type. Otherwise the groups are equal only if every
        /// child equals the child stored under the same key in the other group.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherCasted = other as ActiLumeWiredModeGroupData;
            if (otherCasted == null) return false;
            var isEquals = true;
            foreach (var parameter in _parameters)
            {
                isEquals &= parameter.Value.Equals(otherCasted.Parameters[parameter.Key]);
            }
            return isEquals;
        }

        /// <summary>
        /// Writes one "name=value" line per child, each ending in Environment.NewLine, so the text
        /// ends with a newline. For example, an occupancy mode of 2 adds its name followed by "=2".
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;
            result += $"{OccupancyMode.Name}={OccupancyMode.Value}{Environment.NewLine}";
            result += $"{DaylightOverride.Name}={DaylightOverride.Value}{Environment.NewLine}";
            result += $"{DaylightSwitching.Name}={DaylightSwitching.Value}{Environment.NewLine}";
            result += $"{DaylightRegulation.Name}={DaylightRegulation.Value}{Environment.NewLine}";
            result += $"{DaylightOffset.Name}={DaylightOffset.Value}{Environment.NewLine}";
            result += $"{SwitchOnLevel.Name}={SwitchOnLevel.Value}{Environment.NewLine}";
            return result;
        }


        public override object Clone()
        {
            return new ActiLumeWiredModeGroupData(this);
        }

        /// <summary>
        /// Clamps every child first, then recomputes the group status and message from the clipped
        /// children.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            // _message is passed by reference, so the combined message from the children is
            // written back into the group.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <inheritdoc />
        public override void Validate()
        {
            // Runs each child's own validation before combining, so the group status reflects the
            // children's fresh states.
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            // The group is written under its ReadableName with the other two fields empty, and
            // each child adds one serialized entry.
            var serialized = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty);
            foreach(var parameter in _parameters.Values) 
            {
                serialized.ItemValues.Add(parameter.Serialize());
            }
            return serialized;
        }

        private void SubscribeInternalEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += InternalParameterChanged;
            }
        }

        /// <summary>
        /// Must remove the same handler that SubscribeInternalEvents added; Copy relies on this
        /// pairing to stop forwarding.
        /// </summary>
        private void UnsubscribeInternalEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= InternalParameterChanged;
            }
        }

        /// <summary>
        /// Passes on only the child's PropertyThatChanged; the child sender is not forwarded.
        /// </summary>
        private void InternalParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }
    }
}
