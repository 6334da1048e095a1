/*
 * Keeps an outdoor view model's data consistent as its selected-resistance and schedule parameters
 * change: each change handler runs validation and correction, then raises a property-changed
 * notification for that parameter. Copy detaches both handlers around base.Copy, reattaches them
 * and raises one change notification, so the handlers can't run while the copy is in progress.
 */
using System;

using FeatureGenerics.ViewModel;
using FeatureMtpIndoor;

namespace FeatureMtpIndoor.Outdoor
{
    public sealed class MTPOutdoorViewModel : MTPOutdoorViewModelData
    {
        public MTPOutdoorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribing here means edits to either parameter trigger correction from
            // construction on.
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(true);
        }

        public override void SubscribeEvents()
        {
            Parameters[MTPOutdoorParameters.SelectedResistance].ParameterChanged += SelectedResistanceParameterChanged;
            Parameters[MTPOutdoorParameters.Schedule].ParameterChanged += ScheduleParameterChanged;
        }

        public override void UnsubscribeEvents()
        {
            Parameters[MTPOutdoorParameters.SelectedResistance].ParameterChanged -= SelectedResistanceParameterChanged;
            Parameters[MTPOutdoorParameters.Schedule].ParameterChanged -= ScheduleParameterChanged;
        }

        private void SelectedResistanceParameterChanged(object sender, EventArgs eventArgs)
        {
            // InitSelectedResistance runs before ValidateAndCorrect so correction sees the
            // re-derived resistance state.
            InitSelectedResistance();
            ValidateAndCorrect();
            InvokePropertyChanged(MTPOutdoorParameters.SelectedResistance);
        }

        private void ScheduleParameterChanged(object sender, EventArgs e)
        {
            ValidateAndCorrect();
            InvokePropertyChanged(MTPOutdoorParameters.Schedule);
        }
    }
}
