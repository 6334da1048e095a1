using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the selected features of every device back into their view models.
    /// </summary>
    public class ReadFeatureDataActivity : FeatureDataActivityBase
    {
        public ReadFeatureDataActivity(IReadFeatureDataActivityContent workflowStorage, bool waitForUserInput)
            : base(workflowStorage, waitForUserInput)
        {
        }

        public override string Name => Strings.LocalizedText10;

        protected override ReadWriteStatus Status => ReadWriteStatus.Reading;

        protected override string NothingToHandleMessage => ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_NoFeaturesToRead;

        protected override string FailureMessage => ComponentStrings.FeaturesHandler_Activity_ReadFeatureDataActivity_ReadFailure;

        protected override ExitCode FailureExitCode => ExitCode.Status_DeviceReadError;
    }
}
