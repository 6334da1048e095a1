/*
 * A view model that listens for changes on seven MTP indoor parameters and, on each change,
 * validates and corrects the model and then raises a property change for that parameter.
 * Subscription starts in the constructor, and a flag keeps the handlers from being attached or
 * detached twice. Copy and the resistance, beta, selected resistance and light engine handlers
 * first detach every handler and reattach them afterwards. Any parameter writes made in between
 * therefore raise none of these handlers.
 */
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureMtpIndoor
{
    public class MTPIndoorViewModel : MTPIndoorViewModelData
    {
        /// <summary>
        /// True while the seven handlers are attached, so repeated Subscribe or Unsubscribe calls
        /// add or remove each handler at most once.
        /// </summary>
        private bool _subscribed;

        public MTPIndoorViewModel( string featureId, string readableName, ViewModelValidator.ValidateModel modelValidator,
                                    ViewModelValidator.CorrectModel modelCorrector, int featureVersion = 1, int? featureIdExtension = null )
            : base( featureId, readableName, modelValidator, modelCorrector, featureVersion, featureIdExtension )
        {
            SubscribeEvents();
        }

        public override void Copy( FeatureViewModel model )
        {
            // Handlers are off while the base copies values, so copied parameters fire no
            // per-parameter validation. The single InvokeViewModelChanged then reports the whole
            // change before the handlers are reattached.
            UnsubscribeEvents();
            base.Copy( model );
            InvokeViewModelChanged();
            SubscribeEvents();
        }

        public override void SubscribeEvents()
        {
            if( !_subscribed )
            {
                Parameters[MTPIndoorParameters.LedLightEnginesEnabled].ParameterChanged += OnLightEnginesChanged;
                Parameters[MTPIndoorParameters.Resistancevalue].ParameterChanged += OnResistanceValueChanged;
                Parameters[MTPIndoorParameters.SelectedResistance].ParameterChanged += OnSelectedResistanceChanged;
                Parameters[MTPIndoorParameters.Betavalue].ParameterChanged += OnBetavalueChanged;
                Parameters[MTPIndoorParameters.HasTurnOffPoint].ParameterChanged += OnHasTurnOffPointChanged;
                Parameters[MTPIndoorParameters.MinValueDistance].ParameterChanged += OnMinValueDistanceChanged;
                Parameters[MTPIndoorParameters.Schedule].ParameterChanged += OnSchedule;
                _subscribed = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            if( _subscribed )
            {
                // Removes the same seven handlers as SubscribeEvents. The order differs but does
                // not matter, since each handler is removed by its own delegate.
                Parameters[MTPIndoorParameters.Schedule].ParameterChanged -= OnSchedule;
                Parameters[MTPIndoorParameters.MinValueDistance].ParameterChanged -= OnMinValueDistanceChanged;
                Parameters[MTPIndoorParameters.HasTurnOffPoint].ParameterChanged -= OnHasTurnOffPointChanged;
                Parameters[MTPIndoorParameters.Resistancevalue].ParameterChanged -= OnResistanceValueChanged;
                Parameters[MTPIndoorParameters.LedLightEnginesEnabled].ParameterChanged -= OnLightEnginesChanged;
                Parameters[MTPIndoorParameters.Betavalue].ParameterChanged -= OnBetavalueChanged;
                Parameters[MTPIndoorParameters.SelectedResistance].ParameterChanged -= OnSelectedResistanceChanged;
                _subscribed = false;
            }
        }

        #region Private Methods

        /// <summary>
        /// Unlike the resistance and beta handlers, this handler, OnSchedule and
        /// OnHasTurnOffPointChanged keep the events attached during ValidateAndCorrect.
        /// </summary>
        private void OnMinValueDistanceChanged( object sender, System.EventArgs e )
        {
            ValidateAndCorrect();
            InvokePropertyChanged( MTPIndoorParameters.MinValueDistance );
        }

        private void OnResistanceValueChanged( object sender, System.EventArgs eventArgs )
        {
            UnsubscribeEvents();
            ValidateAndCorrect();
            // Min/max defaults are set again after correction, so they follow the corrected
            // resistance value.
            InitMinMaxDefaults();
            SubscribeEvents();
            // Raised only after resubscribing, so a listener that changes a parameter in response
            // reaches these handlers again.
            InvokePropertyChanged( MTPIndoorParameters.Resistancevalue );
        }

        private void OnBetavalueChanged( object sender, System.EventArgs eventArgs )
        {
            UnsubscribeEvents();
            ValidateAndCorrect();
            InitMinMaxDefaults( );
            SubscribeEvents();
            InvokePropertyChanged( MTPIndoorParameters.Betavalue );
        }

        private void OnSchedule( object sender, System.EventArgs eventArgs )
        {
            ValidateAndCorrect();
            InvokePropertyChanged( MTPIndoorParameters.Schedule );
        }

        private void OnHasTurnOffPointChanged( object sender, System.EventArgs eventArgs )
        {
            ValidateAndCorrect();
            InvokePropertyChanged( MTPIndoorParameters.HasTurnOffPoint );
        }

        private void OnLightEnginesChanged( object sender, System.EventArgs eventArgs )
        {
            UnsubscribeEvents();
            ValidateAndCorrect();
            SubscribeEvents();
            InvokePropertyChanged( MTPIndoorParameters.LedLightEnginesEnabled );
        }

        private void OnSelectedResistanceChanged(object sender, System.EventArgs eventArgs)
        {
            UnsubscribeEvents();
            // The order is reversed here: defaults are reset first, so ValidateAndCorrect checks
            // against the defaults for the newly selected resistance.
            InitMinMaxDefaults();
            ValidateAndCorrect();
            SubscribeEvents();
            InvokePropertyChanged(MTPIndoorParameters.SelectedResistance);
        }
        #endregion
    }
}
