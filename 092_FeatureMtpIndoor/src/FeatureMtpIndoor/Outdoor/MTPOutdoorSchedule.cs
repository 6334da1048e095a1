/*
 * Groups three integer parameters (dim start temperature, dim stop temperature and dim level) into
 * one composite parameter that validates, clips, compares, copies and serializes them as a unit.
 * Each child is held both in its own field and in a dictionary keyed by its name string, and the
 * bulk operations loop over that dictionary. The schedule subscribes to every child's change event
 * and re-raises it as its own, so listeners only need to watch the schedule. Methods that
 * overwrite several children detach those handlers first and reattach them afterwards.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureMtpIndoor.Outdoor
{
    public class MTPOutdoorSchedule : Parameter
    {
        /// <summary>
        /// Keyed by the name constants and filled once per constructor, so an original and its
        /// clone carry the same three keys, which Equals relies on when it indexes the other
        /// schedule.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        private readonly Parameter<int> _tempStartDim;
        private readonly Parameter<int> _tempStopDim;
        private readonly Parameter<int> _dimLevel;

        /// <summary>
        /// Creates a schedule with three new parameters; their limits and values are set by the
        /// view model that holds the schedule.
        /// </summary>
        public MTPOutdoorSchedule()
            : base(Strings.ResourceString24, "")
        {
            // The name given to each parameter here is the same constant later used as its
            // dictionary key.
            _tempStartDim = new Parameter<int>(MTPOutdoorParameters.TempStartDim);
            _tempStopDim = new Parameter<int>(MTPOutdoorParameters.TempStopDim);
            _dimLevel = new Parameter<int>(MTPOutdoorParameters.DimLevel);

            InitializeScheduleParameters();
            RegisterParameterHandlers();
        }

        public MTPOutdoorSchedule(MTPOutdoorSchedule schedule)
            : base(schedule.Name, "")
        {
            UnregisterParameterHandlers();

            // Each child is replaced with the result of its own Clone call instead of reusing the
            // source schedule's parameter objects.
            _tempStopDim = (Parameter<int>)schedule.TempStopDim.Clone();
            _dimLevel = (Parameter<int>)schedule.DimLevel.Clone();
            _tempStartDim = (Parameter<int>)schedule.TempStartDim.Clone();

            // Dictionary entries and handlers are set up only after all three fields are assigned,
            // since both steps loop over the dictionary.
            InitializeScheduleParameters();
            RegisterParameterHandlers();
        }

        public Parameter<int> TempStartDim
        {
            get { return _tempStartDim; }
        }

        public Parameter<int> TempStopDim
        {
            get { return _tempStopDim; }
        }

        public Parameter<int> DimLevel
        {
            get { return _dimLevel; }
        }
        public override bool IsValid
        {
            get
            {
                // Starts true and ANDs in each child's IsValid, so a single invalid child makes
                // the whole schedule invalid.
                var isValid = true;

                foreach (Parameter parameter in _parameters.Values)
                {
                    isValid &= parameter.IsValid;
                }

                return isValid;
            }
        }

        internal Dictionary<string, Parameter> Parameters
        {
            get { return _parameters; }
        }

        public override bool Equals(Parameter other)
        {
            var schedule = other as MTPOutdoorSchedule;
            // Null or any Parameter that is not a schedule is never equal, because the as cast
            // yields null for both.
            if (schedule == null) return false;

            var equal = true;
            foreach (var pair in _parameters)
            {
                // Finds the matching child by key in the other schedule and compares it with that
                // child's own Equals, so all three children must match.
                equal &= pair.Value.Equals(schedule.Parameters[pair.Key]);
            }

            return equal;
        }

        public void CopyValues(MTPOutdoorSchedule schedule)
        {
            // With handlers detached, changes from these assignments are not forwarded one by one;
            // a single Value notification follows once all three are set.
            UnregisterParameterHandlers();

            _tempStopDim.Value = schedule.TempStopDim.Value;
            _dimLevel.Value = schedule.DimLevel.Value;
            _tempStartDim.Value = schedule.TempStartDim.Value;


            RegisterParameterHandlers();

            this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.Value);
        }

        public override string ToString()
        {
            var result = string.Empty;

            // Produces one Name:Value line per child in the order stop, start, level, each ending
            // with a newline.
            result = result + string.Format("{0}:{1}{2}", TempStopDim.Name, TempStopDim.Value, Environment.NewLine);
            result = result + string.Format("{0}:{1}{2}", TempStartDim.Name, TempStartDim.Value, Environment.NewLine);
            result = result + string.Format("{0}:{1}{2}", DimLevel.Name, DimLevel.Value, Environment.NewLine);

            return result;
        }

        public override object Clone()
        {
            return new MTPOutdoorSchedule(this);
        }

        public override void Copy(Parameter other)
        {
            // A direct cast, so passing a Parameter that is not a schedule throws
            // InvalidCastException.
            var otherSchedule = (MTPOutdoorSchedule)other;

            UnregisterParameterHandlers();
            _tempStopDim.Copy(otherSchedule.TempStopDim);
            _dimLevel.Copy(otherSchedule.DimLevel);
            _tempStartDim.Copy(otherSchedule.TempStartDim);
            // Status and message are copied as well; unlike CopyValues, no change notification is
            // raised after the handlers are reattached.
            Status = otherSchedule.Status;
            StatusMessage = otherSchedule.StatusMessage;
            RegisterParameterHandlers();
        }

        public override void Clip()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Clip();
            }

            // The children clip themselves first, then their statuses are merged into this
            // schedule's status, with the combined message written into _message through the ref
            // argument.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override void Validate()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.Validate();
            }

            // Recomputed after the children validate so the schedule's status reflects their
            // latest results.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        public override SerializedFeatureItemData Serialize()
        {
            var path = new SerializedFeatureItemData(ReadableName, "", "", null);
            foreach (var parameter in _parameters.Values)
            {
                // Adds one serialized entry per child under a single item named by ReadableName.
                path.ItemValues.Add(parameter.Serialize());
            }

            return path;
        }

        private void RegisterParameterHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                // Every child's change goes through the same handler; registering twice without
                // unregistering would forward each change twice.
                parameter.ParameterChanged += ParameterOnParameterChanged;
            }
        }

        private void UnregisterParameterHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= ParameterOnParameterChanged;
            }
        }

        private void ParameterOnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Re-raises the event with the child's changed property name, so the schedule's
            // listeners learn what kind of change occurred.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        private void InitializeScheduleParameters()
        {
            // Dictionary.Add throws on a duplicate key, so this runs exactly once per instance,
            // from each constructor.
            _parameters.Add(MTPOutdoorParameters.DimLevel, _dimLevel);
            _parameters.Add(MTPOutdoorParameters.TempStartDim, _tempStartDim);
            _parameters.Add(MTPOutdoorParameters.TempStopDim, _tempStopDim);
        }
    }
}
