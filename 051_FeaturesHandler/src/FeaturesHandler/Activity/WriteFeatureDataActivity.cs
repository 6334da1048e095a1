using System.Collections.Generic;
using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Writes the selected features of every device and marks those written.
    /// </summary>
    public class WriteFeatureDataActivity : FeatureDataActivityBase
    {
        public WriteFeatureDataActivity(IWriteFeatureDataActivityContent workflowStorage, bool waitForUserInput)
            : base(workflowStorage, waitForUserInput)
        {
        }

        public override string Name => Strings.LocalizedText21;

        protected override ReadWriteStatus Status => ReadWriteStatus.Writing;

        protected override string NothingToHandleMessage => ComponentStrings.FeaturesHandler_Activity_WriteFeatureDataActivity_NoFeaturesToWrite;

        protected override string FailureMessage => ComponentStrings.FeaturesHandler_Activity_ReadWriteFeatureDataActivity_WriteFailure;

        protected override ExitCode FailureExitCode => ExitCode.Failure;

        protected override void OnFeaturesHandled(IEnumerable<IFeatureInfo> featureInfos)
        {
            foreach (var featureInfo in featureInfos)
            {
                featureInfo.IsWrittenToDevice = true;
            }
        }
    }
}
