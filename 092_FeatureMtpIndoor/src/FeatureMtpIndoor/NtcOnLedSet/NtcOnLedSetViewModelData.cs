/*
 * Holds the settings of an NTC-on-LED-set feature as a view model: the resistance values at which
 * dimming starts and stops, the dim level, and a ShowAocWarning flag kept outside the parameter
 * dictionary. Copying, cloning and equality all cover that flag alongside the base parameters. The
 * public constructor passes resistance validation and normalization delegates to the base class,
 * then applies defaults. After SubscribeEvents, edits to the schedule or minimum-distance
 * parameters trigger validation and a change notification for the other parameter.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureMtpIndoor.NtcOnLedSet
{
    public class NtcOnLedSetViewModelData : MTPIndoorViewModel
    {
        #region Local members
        /// <summary>
        /// Guards against double subscription, which would attach each handler twice and validate
        /// twice per change; UnsubscribeEvents does nothing while this is false.
        /// </summary>
        private bool _subscribed;
        #endregion

        #region Construction
        public NtcOnLedSetViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, ResistanceDimValidator.ValidateResistanceDims, ResistanceDimValidator.NormalizeResistanceDims, featureVersion, featureIdExtension)
        {
            InitializeDefaults();
        }

        /// <summary>
        /// Used only by Clone. InitializeParameterDictionary runs before base.Copy so the copy has
        /// entries to fill. It calls base.Copy, not the override, so Betavalue and Resistancevalue
        /// are not zeroed and no view-model-changed event is raised.
        /// </summary>
        private NtcOnLedSetViewModelData(NtcOnLedSetViewModelData model) :
            base(model.FeatureId, model.ReadableName, ResistanceDimValidator.ValidateResistanceDims, ResistanceDimValidator.NormalizeResistanceDims, model.FeatureVersion, model.FeatureIdExtension)
        {
            HasEnabled = true;
            ShowAocWarning = model.ShowAocWarning;
            InitializeParameterDictionary();
            base.Copy(model);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each of these three accessors casts the Schedule entry on every read, so a
        /// non-MTPIndoorSchedule entry throws InvalidCastException.
        /// </summary>
        public Parameter<int> ResistanceStartDim => ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStartDim;

        public Parameter<int> ResistanceStopDim => ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RStopDim;

        public Parameter<int> DimLevel => ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel;
        public bool ShowAocWarning { get; set; }
        #endregion

        #region Public methods
        public override object Clone() { return new NtcOnLedSetViewModelData(this); }

        /// <summary>
        /// Returns false for null or another type. ShowAocWarning counts only when
        /// compareConfiguration is set. The non-short-circuit &amp; runs both base comparisons even
        /// when the first already fails.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as NtcOnLedSetViewModelData;
            if (model is null)
            {
                return false;
            }
            if (compareConfiguration && !ShowAocWarning.Equals(model.ShowAocWarning))
            {
                return false;
            }
            return base.EqualsViewModelFromDevice(model, compareEnable, compareConfiguration) & base.EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// A null model also fails the pattern and throws. After the base copy, Betavalue and
        /// Resistancevalue are forced to 0, the only value inside the 0..0 range set by
        /// InitializeDefaults; listeners are notified last.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is NtcOnLedSetViewModelData m))
            {
                throw new ArgumentException("model is not of type NtcOnLedSetViewModelData");
            }

            ShowAocWarning = m.ShowAocWarning;
            base.Copy(model);
            ((Parameter<int>)Parameters[MTPIndoorParameters.Betavalue]).Value = 0;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Value = 0;
            InvokeViewModelChanged(false);
        }

        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                _subscribed = true;
                Parameters[MTPIndoorParameters.Schedule].ParameterChanged += ValidateParameters;

                Parameters[MTPIndoorParameters.MinValueDistance].ParameterChanged += ValidateDistanceParameters;
            }
        }

        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                Parameters[MTPIndoorParameters.Schedule].ParameterChanged -= ValidateParameters;
                Parameters[MTPIndoorParameters.MinValueDistance].ParameterChanged -= ValidateDistanceParameters;
                _subscribed = false;
            }
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var m = other as NtcOnLedSetViewModelData;
            return m is null ? false : ShowAocWarning.Equals(m.ShowAocWarning);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// After any schedule change it revalidates, then raises a change for MinValueDistance so
        /// anything showing the distance re-reads it.
        /// </summary>
        private void ValidateParameters(object sender, EventArgs e)
        {
            Validate();
            InvokePropertyChanged(MTPIndoorParameters.MinValueDistance);
        }

        private void ValidateDistanceParameters(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Changes reporting either of the two ConstantTable codes skip revalidation but still
            // trigger the Schedule notification.
            if ((int)eventArgs.PropertyThatChanged != ConstantTable.FromCode(4) && (int)eventArgs.PropertyThatChanged != ConstantTable.FromCode(1))
            {
                // Detaching handlers around Validate keeps any parameter changes Validate makes
                // from re-entering these handlers.
                UnsubscribeEvents();
                Validate();
                SubscribeEvents();
            }
            InvokePropertyChanged(MTPIndoorParameters.Schedule);
        }

        /// <summary>
        /// The feature starts disabled but switchable. Beta, resistance and turn-off ranges are
        /// pinned to 0..0, the turn-off point is off, and the dim level gets a range and default
        /// from ConstantTable.
        /// </summary>
        private void InitializeDefaults()
        {
            _enabled = false;
            HasEnabled = true;
            ShowAocWarning = false;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Betavalue]).Min = 0;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Betavalue]).Max = 0;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Min = 0;
            ((Parameter<int>)Parameters[MTPIndoorParameters.Resistancevalue]).Max = 0;
            ((Parameter<bool>)Parameters[MTPIndoorParameters.HasTurnOffPoint]).Value = false;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Min = 0;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Max = ConstantTable.FromCode(13);
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).DimLevel.Value = ConstantTable.FromCode(22);
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Min = 0;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Max = 0;
            ((MTPIndoorSchedule)Parameters[MTPIndoorParameters.Schedule]).RTurnOff.Value = 0;
        }
        #endregion
    }
}
