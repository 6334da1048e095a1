/*
 * Checks that the features a configuration file marks as active are complete, and stops the
 * activity with an error listing what is missing. RunActivity filters the content's feature infos
 * down to those whose id appears in the converted config data. It hands both the filtered and the
 * full list, plus the config file version, to FeatureCompletenessValidation. On failure the
 * missing ids are turned into long names, joined one per line, and stored with an exit code and
 * step name before the activity finishes unsuccessfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;

namespace FeaturesHandler.Activity
{
    public class FeatureCompletenessValidationActivity : ActivitiesInterface.Activity
    {
        private readonly IFeatureCompletenessValidationActivityContent _activityContent;

        public FeatureCompletenessValidationActivity(IFeatureCompletenessValidationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name
        {
            get { return Strings.LocalizedText06; }
        }

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(FeatureCompletenessValidationStep), FeatureCompletenessValidationStep.InitializeData));
        }

        protected override void RunActivity()
        {
            var activeDevices = _activityContent.FeatureInfos.Where(ActiveFeature).ToList();

            if (!FeatureCompletenessValidation.VerifyFeatureCompleteness(activeDevices, _activityContent.FeatureInfos, out var missingFeatures, _activityContent.FeatureConfigFileData.Version))
            {
                StepAndGuiMessage(FeatureCompletenessValidationStep.FeatureVerification, ExitCode.FeatureCompletenessValidationMissingFeature, $"{Languages.Languages.PrefixWithErrorNumber($"{Languages.Resources.ComponentStrings.FeaturesHandler_Activity_FeatureCompletenessActivity_DimmingInterfaceMissingFeatures}")}{Environment.NewLine}{string.Join(Environment.NewLine, missingFeatures.Select(Utility.FeatureSet.GetLongNameByFeatureId) ?? new List<string>())}{Environment.NewLine}");
                return;
            }

            base.InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Sets the exit code first, then the step and message pair, then ends the activity
        /// unsuccessfully, so callers return right after.
        /// </summary>
        private void StepAndGuiMessage(FeatureCompletenessValidationStep step, ExitCode code, string logMessage)
        {
            _activityContent.LastExitCode = code;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(FeatureCompletenessValidationStep), step), logMessage);
            this.FinishAsUnsuccessful();
        }

        /// <summary>
        /// Rebuilds the id list from the converted config data for every feature tested, so the
        /// cost grows with both list sizes.
        /// </summary>
        private bool ActiveFeature(IFeatureInfo x)
        {
            return _activityContent.ConvertedFeatureConfigFileData.Select(f => f.FeatureId).ToList().Contains(x.FeatureSettings.FeatureId);
        }
    }
}
