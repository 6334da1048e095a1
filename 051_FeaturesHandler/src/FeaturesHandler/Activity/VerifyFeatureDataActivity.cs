using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Reads the selected features of every device back and checks that the device holds what the
    /// view models show.
    /// </summary>
    public class VerifyFeatureDataActivity : FeatureDataActivityBase
    {
        public VerifyFeatureDataActivity(IVerifyFeatureDataActivityContent workflowStorage, bool waitForUserInput)
            : base(workflowStorage, waitForUserInput)
        {
        }

        public override string Name => Strings.LocalizedText20;

        protected override ReadWriteStatus Status => ReadWriteStatus.Verifying;

        protected override string NothingToHandleMessage => ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_NoFeaturesToVerify;

        protected override string FailureMessage => ComponentStrings.FeaturesHandler_Activity_VerifyFeatureDataActivity_VerifyFailure;

        protected override ExitCode FailureExitCode => ExitCode.Failure;
    }
}
