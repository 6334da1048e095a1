/*
 * Groups four integer settings (stop voltage, stop level, start voltage and start level) into one
 * composite parameter, so the view model can treat them as a single Parameter. Each child is also
 * registered in a dictionary under its key, and validity, equality, clipping, validation and
 * serialization all work through that dictionary. A change in any child is re-raised as the
 * composite's own ParameterChanged event. Copy detaches these handlers while it copies, then
 * raises one ValuesChanged notification.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureAmpDim
{
    public class AmpDimValuesParameter : Parameter
    {
        /// <summary>
        /// The same keys name each child and index the dictionary, so Equals can find the matching
        /// child of another instance by key.
        /// </summary>
        private static class ParameterKeys
        {
            public static string ValuesName { get { return "ampDimValues"; } }
            public static string StopVoltageKey { get { return "stopVoltage"; } }
            public static string StopLevelKey { get { return "stopLevel"; } }
            public static string StartVoltageKey { get { return "startVoltage"; } }
            public static string StartLevelKey { get { return "startLevel"; } }
        }

        /// <summary>
        /// Holds the same four objects as the typed fields. The aggregate operations go through
        /// this dictionary rather than the fields, so a child that is not added here is left out of
        /// IsValid, Equals, Clip, Validate and Serialize.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();
        private readonly Parameter<int> _stopVoltage;
        private readonly Parameter<int> _stopLevel;
        private readonly Parameter<int> _startVoltage;
        private readonly Parameter<int> _startLevel;

        /// <summary>
        /// The four settings are created and InitializeParameter runs first so the dictionary exists
        /// before the limits and values are set, and events are connected last so setting these
        /// defaults raises no change notifications.
        /// </summary>
        public AmpDimValuesParameter() : base(ParameterKeys.ValuesName, string.Empty)
        {
            _stopVoltage = new Parameter<int>(ParameterKeys.StopVoltageKey);
            _stopLevel = new Parameter<int>(ParameterKeys.StopLevelKey);
            _startVoltage = new Parameter<int>(ParameterKeys.StartVoltageKey);
            _startLevel = new Parameter<int>(ParameterKeys.StartLevelKey);
            InitializeParameter();

            _stopVoltage.Min = IndexHelper.mr(18);
            _stopVoltage.Max = IndexHelper.mr(11);
            _stopVoltage.Value = IndexHelper.mr(28);

            _stopLevel.Min = IndexHelper.mr(25);
            _stopLevel.Max = IndexHelper.mr(6);
            _stopLevel.Value = IndexHelper.mr(29);

            _startVoltage.Min = IndexHelper.mr(16);
            _startVoltage.Max = IndexHelper.mr(17);
            _startVoltage.Value = IndexHelper.mr(11);

            _startLevel.Min = IndexHelper.mr(7);
            _startLevel.Max = IndexHelper.mr(6);
            _startLevel.Value = IndexHelper.mr(6);

            ConnectToEvents();
        }

        /// <summary>
        /// Builds a separate copy whose children are clones, not shared references, so later
        /// changes to the copy do not reach the source's children.
        /// </summary>
        public AmpDimValuesParameter(AmpDimValuesParameter values)
            : base(values.Name, string.Empty)
        {
            DisconnectFromEvents();

            _stopVoltage = (Parameter<int>)values.StopVoltage.Clone();
            _stopLevel = (Parameter<int>)values.StopLevel.Clone();
            _startVoltage = (Parameter<int>)values.StartVoltage.Clone();
            _startLevel = (Parameter<int>)values.StartLevel.Clone();

            InitializeParameter();
            ConnectToEvents();
        }

        public Parameter<int> StopVoltage
        {
            get { return _stopVoltage; }
        }

        public Parameter<int> StopLevel
        {
            get { return _stopLevel; }
        }

        public Parameter<int> StartVoltage
        {
            get { return _startVoltage; }
        }

        public Parameter<int> StartLevel
        {
            get { return _startLevel; }
        }

        /// <summary>
        /// Uses &amp;= instead of returning early, so every child's IsValid is read. The result is
        /// true only when all the children are valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                var isValid = true;
                foreach (var parameter in _parameters.Values)
                {
                    isValid &= parameter.IsValid;
                }
                return isValid;
            }
        }

        /// <summary>
        /// Exposed so that Equals, running on another instance, can read this instance's children
        /// by key.
        /// </summary>
        internal Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Writes one "name: value" line per child, each ending in a newline, in the fixed order
        /// stop voltage, stop level, start voltage, start level.
        /// </summary>
        public override string ToString()
        {
            var stringRepresentation = string.Empty;
            stringRepresentation += string.Format(StopVoltage.Name + ": " + StopVoltage.Value + System.Environment.NewLine);
            stringRepresentation += string.Format(StopLevel.Name + ": " + StopLevel.Value + System.Environment.NewLine);
            stringRepresentation += string.Format(StartVoltage.Name + ": " + StartVoltage.Value + System.Environment.NewLine);
            stringRepresentation += string.Format(StartLevel.Name + ": " + StartLevel.Value + System.Environment.NewLine);

            return stringRepresentation;
        }

        /// <summary>
        /// other is cast directly, so any other Parameter subtype throws InvalidCastException.
        /// Handlers are detached around the four child copies, so change events from the children
        /// are not forwarded while copying. The composite then takes over Status and StatusMessage
        /// and raises a single ValuesChanged.
        /// </summary>
        public override void Copy(Parameter other)
        {
            var values = (AmpDimValuesParameter)other;
            DisconnectFromEvents();
            _stopVoltage.Copy(values.StopVoltage);
            _stopLevel.Copy(values.StopLevel);
            _startVoltage.Copy(values.StartVoltage);
            _startLevel.Copy(values.StartLevel);
            Status = values.Status;
            StatusMessage = values.StatusMessage;
            ConnectToEvents();
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.ValuesChanged);
        }

        public override object Clone()
        {
            return new AmpDimValuesParameter(this);
        }

        /// <summary>
        /// Returns false for null or for any other Parameter type. Otherwise it compares each child
        /// with the other instance's child under the same key. Status and message are not part of
        /// the comparison.
        /// </summary>
        public override bool Equals(Parameter other)
        {
            var otherValues = other as AmpDimValuesParameter;
            if (otherValues == null) { return false; }

            var isEqual = true;
            foreach (var parameter in _parameters)
            {
                isEqual &= parameter.Value.Equals(otherValues.Parameters[parameter.Key]);
            }

            return isEqual;
        }

        /// <summary>
        /// Each child clips itself first. The composite's status and message are then recomputed
        /// from all the children, with the combined message written back through the ref argument.
        /// </summary>
        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList<Parameter>(), ref _message);
        }

        /// <summary>
        /// Follows the same pattern as Clip, but calls Validate on each child before recombining
        /// the status.
        /// </summary>
        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList<Parameter>(), ref _message);
        }

        /// <summary>
        /// Produces one item under ReadableName with one serialized entry per child, in the
        /// dictionary's enumeration order.
        /// </summary>
        public override SerializedFeatureItemData Serialize()
        {
            var serializedItem = new SerializedFeatureItemData(ReadableName, string.Empty, string.Empty, null);
            foreach (var parameter in _parameters.Values)
            {    
                serializedItem.ItemValues.Add(parameter.Serialize());
            }
            return serializedItem;
        }

        /// <summary>
        /// Each call adds one more subscription, so it is paired with DisconnectFromEvents;
        /// subscribing twice would forward every child change twice.
        /// </summary>
        private void ConnectToEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += ParameterOnParameterChanged;
            }
        }

        private void DisconnectFromEvents()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterOnParameterChanged;
            }
        }

        /// <summary>
        /// Passes on only the child's PropertyThatChanged.
        /// </summary>
        private void ParameterOnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this can run only once per instance. Both
        /// constructors call it once, after the four fields are assigned, so no null child is
        /// registered.
        /// </summary>
        private void InitializeParameter()
        {
            _parameters.Add(ParameterKeys.StopVoltageKey, _stopVoltage);
            _parameters.Add(ParameterKeys.StopLevelKey, _stopLevel);
            _parameters.Add(ParameterKeys.StartVoltageKey, _startVoltage);
            _parameters.Add(ParameterKeys.StartLevelKey, _startLevel);
        }
    }
}
