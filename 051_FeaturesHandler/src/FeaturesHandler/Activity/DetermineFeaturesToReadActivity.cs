using System;
using System.Linq;
using ActivitiesInterface;
using Utility;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Decides which of the quick reads (output current, 1-10 V minimum dim level) the device
    /// offers; a device with neither cannot be read.
    /// </summary>
    public class DetermineFeaturesToReadActivity : ActivitiesInterface.Activity
    {
        private readonly IDetermineFeaturesToReadActivityContent _activityContent;

        public DetermineFeaturesToReadActivity(IDetermineFeaturesToReadActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name => Strings.LocalizedText05;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(nameof(DetermineFeaturesToReadActivityStep.DetermineFeatures));
        }

        protected override void RunActivity()
        {
            var features = _activityContent.ReadDevice.Features;
            _activityContent.ShouldReadAocValue = features.Any(f => f.FeatureId == FeatureSet.Aoc.FeatureId);
            _activityContent.ShouldReadMinDimLevel1To10V = features.Any(f => f.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId);

            if (!_activityContent.ShouldReadAocValue && !_activityContent.ShouldReadMinDimLevel1To10V)
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(DetermineFeaturesToReadActivityStep.DetermineFeatures), ((int)GenericStrings.FeatureNotFound).ToString());
                FinishAsUnsuccessful();
                return;
            }

            InvokeDone(new SuccessPurpose());
        }
    }
}
