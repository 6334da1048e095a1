/*
 * Extends the dimmer view model data with a demo light level that raises an event whenever it is
 * set, and it keeps base event subscriptions from being registered twice. The constructor
 * subscribes right away, and Copy unsubscribes, copies and then resubscribes.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureDynadimmerDualChannel;

public sealed class DynadimmerDualChannelViewModel : DynadimmerDualChannelViewModelData
{
    /// <summary>
    /// Tracks whether the base events are hooked, so that repeated Subscribe or Unsubscribe calls
    /// do nothing.
    /// </summary>
    private bool _subscribed;

    private int _demoLightLevel;

    public DynadimmerDualChannelViewModel(string featureId, string readableName, int featureVersion = 1,
        int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) => SubscribeEvents();

    public event System.EventHandler<DemoEventArgs> DemoPowerLevelChanged;

    public int DemoLightLevel
    {
        get => _demoLightLevel;
        set
        {
            // Every assignment raises the event, even when the value has not changed.
            _demoLightLevel = value;
            OnDemoPowerLevelChanged();
        }
    }

    public override void Copy(FeatureViewModel model)
    {
        // The events are unhooked before the base copy and hooked again afterwards, so changes
        // made during the copy do not reach the handlers.
        UnsubscribeEvents();
        base.Copy(model);
        SubscribeEvents();
        InvokeViewModelChanged(false);
    }

    public override void SubscribeEvents()
    {
        if (_subscribed)
            return;
        base.SubscribeEvents();
        _subscribed = true;
    }

    public override void UnsubscribeEvents()
    {
        if (!_subscribed)
            return;
        base.UnsubscribeEvents();
        _subscribed = false;
    }

    private void OnDemoPowerLevelChanged()
    {
        // A local copy of the delegate means a handler removed after the null check cannot cause a
        // null call.
        var demoPowerLevelChanged = DemoPowerLevelChanged;
        if (demoPowerLevelChanged == null)
            return;
        demoPowerLevelChanged(this, new DemoEventArgs { LightLevel = DemoLightLevel });
    }
}
