/*
 * Adds guarded event subscription and a demo light level to the shared dimmer view-model data. The
 * constructor subscribes straight away. Copy unsubscribes, copies the source through both base
 * overloads, signals a view-model change and then resubscribes.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using System;

namespace FeatureDynadimmer
{
    public sealed class DynadimmerViewModel : DynadimmerViewModelData
    {
        /// <summary>
        /// Keeps repeated SubscribeEvents or UnsubscribeEvents calls from reaching the base more
        /// than once per change of state.
        /// </summary>
        bool _subscribed;
        int _demoLightLevel;

        public DynadimmerViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public event EventHandler<DemoEventArgs> DemoPowerLevelChanged;

        public int DemoLightLevel
        {
            get { return _demoLightLevel; }
            set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                _demoLightLevel = value;
                RaiseDemoPowerLevelChanged();
            }
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            // The two casts pick different base Copy overloads. If model is not a
            // DynadimmerViewModelData, this cast passes null.
            base.Copy(model as DynadimmerViewModelData);
            base.Copy(model as FeatureViewModel);
            InvokeViewModelChanged(false);
            SubscribeEvents();
        }

        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                base.SubscribeEvents();
                _subscribed = true;
            }
        }

        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                base.UnsubscribeEvents();
                _subscribed = false;
            }
        }

        void RaiseDemoPowerLevelChanged()
        {
            // Copying the delegate to a local first means a handler removed between the check and
            // the call cannot cause a null invocation.
            EventHandler<DemoEventArgs> e = this.DemoPowerLevelChanged;
            if (e != null)
                e(this, new DemoEventArgs { LightLevel = DemoLightLevel });
        }
    }
}
