/*
 * Base view model for a configurable feature: it holds a keyed dictionary of Parameter objects and
 * an enabled flag, and raises change events. Subclasses supply Clone,
 * InitializeParameterDictionary and EqualsViewModelFromDevice. SubscribeEvents routes each
 * parameter's ParameterChanged into ParameterChanged, which validates through the shared validator
 * (correcting as well when the change allows clipping) and then raises PropertyChanged with the
 * parameter's name. SubscribeEvents only reaches parameters already in the dictionary, so it has
 * to run after the dictionary is filled. Equality compares version, HasEnabled, optionally the
 * enabled state and parameter values, and then defers to ExtendedEquals.
 */
namespace FeatureGenerics.ViewModel
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using FeatureGenerics.Validator;

    #endregion

    public abstract class FeatureViewModel : INotifyPropertyChanged, IEquatable<FeatureViewModel>, ICloneable, IFeatureViewModel
    {
        protected bool _enabled;

        /// <summary>
        /// Runs the validation for Validate and ValidateAndCorrect; subclasses set its delegates
        /// through ValidateModelDelegate and CorrectModelDelegate.
        /// </summary>
        private readonly ViewModelValidator _validator = new ViewModelValidator();
        /// <summary>
        /// Read by Equals and set only briefly by EqualsWithParams; both default to true, so a
        /// plain Equals call compares enabled state and configuration.
        /// </summary>
        private bool _compareConfiguration = true;
        private bool _compareEnable = true;
        
        /// <summary>
        /// Static, so every instance of every subclass shares this one dictionary.
        /// </summary>
        public static Dictionary<string, object> ExchangeTags = new Dictionary<string, object>();

        protected FeatureViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
        {
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            // HasEnabled starts true; otherwise the FeatureEnabled setter would ignore every
            // write.
            HasEnabled = true;
            MinimumLampDetectionDimLevelEnabled = true;
            LFITEnabled = false;
        }
		
        public event EventHandler FeatureEnabledChanged;
        public event EventHandler ViewModelReplaced;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object Clone();

        /// <summary>
        /// Gates only ViewModelReplaced in InvokeViewModelChanged; FeatureEnabledChanged and
        /// PropertyChanged are raised regardless.
        /// </summary>
        public bool FireEvents { get; private set; } = true;
        public virtual bool FeatureEnabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Features without an enable switch ignore writes silently, and the event is
                // raised only when the value actually changes.
                if (!HasEnabled)
                {
                    return;
                }

                if (value == _enabled)
                {
                    return;
                }

                _enabled = value;

                InvokeFeatureEnabledChanged();
            }
        }

        public string ReadableName { get; }

        public string FeatureId { get; private set; }

        public int FeatureVersion { get; private set; }

        public int? FeatureIdExtension { get; }

        public bool HasEnabled { get; set; }
        public bool Startstopdimhasvalue { get; set; }

        public bool LFITEnabled { get; set; }

        public bool MinimumLampDetectionDimLevelEnabled { get; set; }

        public virtual bool IsValid
        {
            get
            {
                // With no parameters, All returns true, so an empty feature counts as valid.
                return Parameters.All(p => p.Value.IsValid);
            }
        }

        /// <summary>
        /// Holds all parameters of the feature
        /// </summary>
        public Dictionary<string, Parameter> Parameters { get; set; } = new Dictionary<string, Parameter>();

        public bool ViewModelHasData => Parameters.Count > 0;

        protected ViewModelValidator.ValidateModel ValidateModelDelegate
        {
            set
            {
                _validator.SetValidateModelDelegate(value);
            }
        }

        protected ViewModelValidator.CorrectModel CorrectModelDelegate
        {
            set
            {
                _validator.SetCorrectModelDelegate(value);
            }
        }

        protected ViewModelValidator Validator
        {
            get
            {
                return _validator;
            }
        }

        public bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            bool ret;

            // The flags are restored to true after the call, so later plain Equals calls compare
            // everything again.
            _compareEnable = compareEnable;
            _compareConfiguration = compareConfiguration;
            ret = this.Equals(other);
            _compareEnable = true;
            _compareConfiguration = true;

            return ret;
        }

        public bool Equals(FeatureViewModel other)
        {
            // Check whether the compared object is null.
            if (other == null)
            {
                return false;
            }

            // Check whether the compared object references the same data.
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Check whether the products' properties are equal.
            if (other.Parameters.Count != Parameters.Count)
            {
                return false;
            }

            bool returnValue = true;

            foreach (var p in Parameters)
            {
                var key = p.Key;
                var value = p.Value;

                if (!other.Parameters.ContainsKey(key))
                {
                    return false;
                }
                var otherVal = other.Parameters[key];

                // These checks run inside the loop, so they are skipped when there are no
                // parameters; two distinct empty models then keep returnValue true and the result
                // rests on ExtendedEquals alone.
                returnValue &= FeatureVersion == other.FeatureVersion;
                returnValue &= HasEnabled == other.HasEnabled;

                if (_compareEnable)
                {
                    returnValue &= _enabled == other._enabled;
                }

                if (_compareConfiguration)
                {
                    returnValue &= value.Equals(otherVal);
                }
            }

            // The base ExtendedEquals returns false, so two distinct instances are only equal when
            // a subclass overrides it.
            return returnValue && ExtendedEquals(other);
        }

        /// <summary>
        /// Serializes this object to the DefinedValue BinaryFormat
        /// </summary>
        /// <returns>List of IList of items</returns>
        public virtual List<SerializedFeatureItemData> Serialize()
        {
            // A nameless feature serializes to a single placeholder item with no children.
            if (String.IsNullOrEmpty(ReadableName))
            {
                return new List<SerializedFeatureItemData>() { new SerializedFeatureItemData(Strings.UnnamedFeature, "", "", null) };
            }
            List<SerializedFeatureItemData> itemList = new List<SerializedFeatureItemData>();

            // ReadableName is used as a format string; for example "Output {0}" with extension 2
            // gives "Output 2".
            string rn = FeatureIdExtension == null ? ReadableName : String.Format(ReadableName, FeatureIdExtension.Value);
            var item = new SerializedFeatureItemData(rn, "", "", null);
            if (HasEnabled)
            {
                // Children are an optional Enabled entry first, then one entry per parameter in
                // dictionary order.
                item.ItemValues.Add(new SerializedFeatureItemData(Strings.Enabled, FeatureEnabled.ToString(), "", null));
            }

            foreach (var p in Parameters)
            {
                item.ItemValues.Add(p.Value.Serialize());
            }

            itemList.Add(item);

            return itemList;
        }

        /// <summary>
        /// Suspend invoking of events (used when copying details from another model without invoking events, but rather this one)
        /// </summary>
        public void SuspendEvents()
        {
            FireEvents = false;
        }

        /// <summary>
        /// Resume invoking of events
        /// </summary>
        public void ResumeEvents()
        {
            FireEvents = true;
        }

        public void InvokeViewModelChanged(bool forceFireEvent = false)
        {
            // Returns early when nothing is subscribed; forceFireEvent raises the event even while
            // events are suspended.
            if (ViewModelReplaced == null)
            {
                return;
            }

            if (FireEvents || forceFireEvent)
            {
                EventHandler typedCy = ViewModelReplaced;

                if (typedCy == null)
                {
                    return;
                }

                typedCy(this, new EventArgs());
            }
        }

        public virtual void Copy(FeatureViewModel model)
        {
            // ReadableName, FeatureId and FeatureIdExtension are not copied, and FireEvents is
            // taken from the source.
            HasEnabled = model.HasEnabled;
            FeatureVersion = model.FeatureVersion;
            LFITEnabled = model.LFITEnabled;
            // Writes the field rather than the property, so no FeatureEnabledChanged is raised and
            // HasEnabled is not checked.
            _enabled = model.FeatureEnabled;
            FireEvents = model.FireEvents;
            MinimumLampDetectionDimLevelEnabled = model.MinimumLampDetectionDimLevelEnabled;

            foreach (KeyValuePair<string, Parameter> param in model.Parameters)
            {
                string key = param.Key;
                Parameter mw = param.Value;
                // Every key in the source must already exist here (InitializeParameterDictionary
                // first); a missing key makes the indexer throw KeyNotFoundException.
                Parameters[key].Copy(mw);
            }
        }

        public abstract void InitializeParameterDictionary();

        public void Validate()
        {
             _validator.Validate(this);
        }

        public void ValidateAndCorrect()
        {
             _validator.ValidateAndCorrect(this);
        }

        public bool ParametersAreEqualExcept(List<string> parameterNamesToSkip, FeatureViewModel other)
        {
            // Skipped parameters still count here, so the two models need the same number of
            // parameters even if the extra ones would be skipped.
            if (Parameters.Count != other.Parameters.Count)
            {
                return false;
            }

            bool returnValue = true;

            foreach (var p in Parameters)
            {
                var key = p.Key;
                var value = p.Value;

                if (parameterNamesToSkip.Contains(key))
                {
                    continue;
                }

                if (!other.Parameters.ContainsKey(key))
                {
                    return false;
                }
                var otherVal = other.Parameters[key];

                // Only parameter values are compared; version and enabled state are ignored,
                // unlike Equals.
                returnValue &= value.Equals(otherVal);
            }

            return returnValue;
        }

        public virtual bool ExtendedEquals(FeatureViewModel other)
        {
            // Subclasses override this to compare their own state; the base never reports
            // equality.
            return false;
        }

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        public virtual void SubscribeEvents()
        {
            // Calling this twice attaches the handler twice, so each change would then validate
            // and notify twice; pair it with UnsubscribeEvents.
            foreach (Parameter p in Parameters.Values)
            {
                p.ParameterChanged += ParameterChanged;
            }
        }

        public virtual void UnsubscribeEvents()
        {
            foreach (Parameter p in Parameters.Values)
            {
                p.ParameterChanged -= ParameterChanged;
            }
        }
        protected void InvokeFeatureEnabledChanged()
        {
            EventHandler handler = FeatureEnabledChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }

        protected void InvokePropertyChanged(string paramName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(paramName));
        }

        protected virtual void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Changes to a parameter's Enabled or Visible state skip validation, but they still
            // raise PropertyChanged below.
            if (eventArgs.PropertyThatChanged != ParameterChangedEventArgs.PropertyName.Enabled
                && eventArgs.PropertyThatChanged != ParameterChangedEventArgs.PropertyName.Visible)
            {
                // When the change allows clipping, out-of-range values are corrected as well as
                // flagged.
                if (eventArgs.CanClip)
                {
                    ValidateAndCorrect();
                }
                else
                {
                    Validate();
                }
            }

            // The sender must be a Parameter; any other sender makes the cast throw
            // InvalidCastException.
            Parameter parameter = (Parameter)sender;
            InvokePropertyChanged(parameter.Name);
        }
    }
}
