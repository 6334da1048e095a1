using FeatureActiLume.ViewModelDefaults;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Parameter file for Wireless Mode GSS feature.
    /// </summary>
    public partial class ActiLumeWirelessModeGroupData : Parameter
    {
        #region Private Fields

        /// <summary>
        /// Keyed by the resource name of each parameter; Equals looks up the same keys on the other
        /// instance, so both must hold identical key sets.
        /// </summary>
        private readonly Dictionary<string, Parameter> _parameters;
        private readonly Parameter<int> _occupancyMode;

        #endregion

        #region Internal Properties

        internal Dictionary<string, Parameter> ParameterMap { get { return _parameters; } }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for .XmlSerializer
        /// </summary>
        public ActiLumeWirelessModeGroupData()
            : base(ResourceStrings.GetString(24614)) 
        {
            // Range comes from the keys of the defaults table, so an empty table makes Min throw
            // here.
            Dictionary<int, string> occupancyModes = ActiLumeWirelessModeViewModelDefaults.OccupancyModes;

            _parameters = new Dictionary<string, Parameter>();
            _occupancyMode = new Parameter<int>(ResourceStrings.GetString(24689));

            // Registered before handlers are attached so RegisterHandlers subscribes to it.
            _parameters.Add(ResourceStrings.GetString(24689), _occupancyMode);

            // Starts at the lowest mode key, which also equals Min, so a fresh instance lies
            // inside its own range.
            _occupancyMode.Value = occupancyModes.Keys.Min();

            _occupancyMode.Min = occupancyModes.Keys.Min();
            _occupancyMode.Max = occupancyModes.Keys.Max();

            RegisterHandlers();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the wireless occupancy mode.
        /// </summary>
        public Parameter<int> OccupancyMode
        {
            get { return _occupancyMode; }
        }

        /// <summary>
        /// Functon returns true if the Gss data is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Starts true so a group with no parameters counts as valid; any one invalid
                // parameter makes the whole group invalid.
                var valid = true;

                foreach (var parameter in _parameters.Values)
                {
                    valid &= parameter.IsValid;
                }

                return valid;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Copy the Wireless Mode groupd data.
        /// </summary>
        /// <param name="other">Wireless Mode data.</param>
        public override void Copy(Parameter other)
        {
            // Throws InvalidCastException if other is not wireless mode group data.
            var otherData = (ActiLumeWirelessModeGroupData)other;

            // Handlers are detached during the copy so per-field changes do not each raise
            // ParameterChanged; a single ReadReady is raised afterwards instead.
            UnregisterHandlers();

            _occupancyMode.Copy(otherData.OccupancyMode);

            RegisterHandlers();

            // after copy, IsValid will be tested.
            InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.ReadReady);
        }

        /// <summary>
        /// Tests the equality of the wireless mode group data to another parameter.
        /// </summary>
        /// <param name="other">Other object</param>
        /// <returns>false if the other object is not wireless mode group data, otherwise true if all parameters are equal.</returns>
        public override bool Equals(Parameter other)
        {
            // Also returns false for null, since the pattern never matches null.
            if (!(other is ActiLumeWirelessModeGroupData otherData)) 
            { 
                return false;
            }

            var equal = true;

            foreach (var kvp in _parameters)
            {
                // Indexing throws KeyNotFoundException if the other group lacks a key present
                // here.
                equal &= kvp.Value.Equals(otherData.ParameterMap[kvp.Key]);
            }

            return equal;
        }

        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string retVal = string.Empty;

            retVal += string.Format(OccupancyMode.Name + ResourceStrings.GetString(24690) +
                OccupancyMode.Value + Environment.NewLine);

            return retVal;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Relies on a copy constructor defined in another part of this partial class.
            return new ActiLumeWirelessModeGroupData(this);
        }

        /// <summary>
        /// Clips the group to conform to FullFunctionLimits if present.
        /// </summary>
        public override void Clip()
        {
            // Clip all parameters.

            foreach (var otherParameter in _parameters.Values)
            {
                // Each parameter clips itself first so the combined status below reflects the
                // clipped values.
                otherParameter.Clip();
            }

            // Update the status.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Validate determines the status and message based on comparison to full
        /// functionality limits if defined and present.
        /// </summary>
        public override void Validate()
        {
            foreach (var otherParameter in _parameters.Values)
            {
                otherParameter.Validate();
            }

            // Update the status.
            _status = ViewModelUtility.GetCombinedStatus(_parameters.Values.ToList(), ref _message);
        }

        /// <summary>
        /// Serialize the data for the cloud system.
        /// </summary>
        /// <returns>SerializedFeatureItemData</returns>
        public override SerializedFeatureItemData Serialize()
        {
            // Item values follow dictionary enumeration order, which matches insertion order only
            // while nothing is removed.
            var data = new SerializedFeatureItemData(ReadableName);

            foreach (var parameter in _parameters.Values)
            {
                data.ItemValues.Add(parameter.Serialize());
            }

            return data;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Handles parameter changed events by raising an event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="eventArgs">The event arguments.</param>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Forwards the child's changed property name unchanged, so listeners on the group see
            // the same notification.
            InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        /// <summary>
        /// Register event handlers.
        /// </summary>
        private void RegisterHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged += OnParameterChanged;
            }
        }

        /// <summary>
        /// Unregister event handlers.
        /// </summary>
        private void UnregisterHandlers()
        {
            foreach (var parameter in _parameters.Values)
            {
                parameter.ParameterChanged -= OnParameterChanged;
            }
        }

        #endregion
    }
}
