/*
 * Keeps a view model's validation and change notifications in step with its eight password and
 * verify parameters. The constructor attaches one handler per parameter, and each handler
 * revalidates before raising a property change named after its parameter. The _subscribed flag
 * makes SubscribeEvents and UnsubscribeEvents safe to repeat. Copy detaches the handlers around
 * the base copy, so the copied values are reported as one view-model change rather than through
 * the handlers.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureWelvilor
{
  public sealed class WelvilorViewModel : WelvilorViewModelData
  {
    #region Fields

    /// <summary>
    /// This is true while the eight handlers are attached. It stops them being attached twice,
    /// which would run each handler twice per change.
    /// </summary>
    private bool _subscribed;
    
    #endregion

    #region Constructor

    public WelvilorViewModel( string featureId, string readableName, int featureVersion = 1,
      int? featureIdExtension = null ) : base( featureId, readableName, featureVersion, featureIdExtension )
    {
      // This needs the base constructor to have filled Parameters with all eight password and
      // verify entries.
      SubscribeEvents();
    }

    #endregion

    #region Feature Overrides

    public override bool FeatureEnabled
    {
      get => _enabled;
      // Sets are ignored unless HasEnabled is true and the value actually differs, so repeating
      // the same value raises nothing. The change event fires before Validate runs.
      set
      {
        if ( HasEnabled && value != _enabled )
        {
          _enabled = value;
          InvokeFeatureEnabledChanged();
          Validate();
        }
      }
    }

    #endregion

    #region Base Overrides

    public override void Copy( FeatureViewModel model )
    {
      // Detaching first stops any parameter changes made by base.Copy from reaching the handlers
      // below. The single InvokeViewModelChanged call then reports the whole copy. SubscribeEvents
      // attaches to whatever entries Parameters holds afterwards.
      UnsubscribeEvents();

      base.Copy( model );
      InvokeViewModelChanged( true );

      SubscribeEvents();
    }

    public override void SubscribeEvents()
    {
      // Returning here keeps a second call from attaching duplicate handlers.
      if ( _subscribed )
      {
        return;
      }

      Parameters[ParameterNames.Password0Name].ParameterChanged += Password0_ParameterChanged;
      Parameters[ParameterNames.Password1Name].ParameterChanged += Password1_ParameterChanged;
      Parameters[ParameterNames.Password2Name].ParameterChanged += Password2_ParameterChanged;
      Parameters[ParameterNames.Password3Name].ParameterChanged += Password3_ParameterChanged;
      Parameters[ParameterNames.Verify0Name]  .ParameterChanged += Verify0_ParameterChanged;
      Parameters[ParameterNames.Verify1Name]  .ParameterChanged += Verify1_ParameterChanged;
      Parameters[ParameterNames.Verify2Name]  .ParameterChanged += Verify2_ParameterChanged;
      Parameters[ParameterNames.Verify3Name]  .ParameterChanged += Verify3_ParameterChanged;
      
      _subscribed = true;
    }

    public override void UnsubscribeEvents()
    {
      // Skipping when nothing is attached keeps the flag and the handlers in step.
      if ( !_subscribed )
      {
        return;
      }

      Parameters[ParameterNames.Password0Name].ParameterChanged -= Password0_ParameterChanged;
      Parameters[ParameterNames.Password1Name].ParameterChanged -= Password1_ParameterChanged;
      Parameters[ParameterNames.Password2Name].ParameterChanged -= Password2_ParameterChanged;
      Parameters[ParameterNames.Password3Name].ParameterChanged -= Password3_ParameterChanged;
      Parameters[ParameterNames.Verify0Name]  .ParameterChanged -= Verify0_ParameterChanged;
      Parameters[ParameterNames.Verify1Name]  .ParameterChanged -= Verify1_ParameterChanged;
      Parameters[ParameterNames.Verify2Name]  .ParameterChanged -= Verify2_ParameterChanged;
      Parameters[ParameterNames.Verify3Name]  .ParameterChanged -= Verify3_ParameterChanged;

      _subscribed = false;
    }

    #endregion 

    #region Private Methods

    /// <summary>
    /// Each handler below follows the same pattern: Validate runs before the notification, so
    /// listeners reacting to the named property see validation state that is already updated.
    /// </summary>
    private void Password0_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Password0Name );
    }

    private void Password1_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Password1Name );
    }

    private void Password2_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Password2Name );
    }

    private void Password3_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Password3Name );
    }

    private void Verify0_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Verify0Name );
    }

    private void Verify1_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Verify1Name );
    }

    private void Verify2_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Verify2Name );
    }

    private void Verify3_ParameterChanged( object sender, EventArgs eventArgs )
    {
      Validate();
      InvokePropertyChanged( ParameterNames.Verify3Name );
    }

    #endregion
  }
}
