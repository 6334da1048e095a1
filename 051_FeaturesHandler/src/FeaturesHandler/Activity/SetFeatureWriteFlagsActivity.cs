using System;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    /// <summary>
    /// Marks on the write device the memory banks the selected features are about to be written
    /// to (its write flags), so the device knows which banks a write run changes.
    /// </summary>
    public class SetFeatureWriteFlagsActivity : ActivitiesInterface.Activity
    {
        private readonly ISetFeatureWriteFlagsActivityContent _activityContent;

        public SetFeatureWriteFlagsActivity(ISetFeatureWriteFlagsActivityContent workflowStorage, bool waitForUserInput)
            : base(workflowStorage, waitForUserInput)
        {
            _activityContent = workflowStorage;
        }

        public override string Name => Strings.LocalizedText18;

        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(nameof(SetFeatureWriteFlagsActivityStep.SetWriteFlags));
        }

        protected override void RunActivity()
        {
            var memoryBanks = _activityContent.DeviceFeatures.Values
                .SelectMany(handlers => handlers)
                .SelectMany(handler => handler.FeatureInfos)
                .Where(info => info.Selected && !info.IsSoftwareOnlyFeature)
                .SelectMany(info => info.DataHandlerFacade.ScriptHandlers)
                .SelectMany(scriptHandler => scriptHandler.FeatureMemoryBanks)
                .Distinct()
                .ToList();

            // Subscribed before the call, so a completion raised during it is not missed.
            _activityContent.WriteDevice.CommInitializationDone += OnCommInitializationDone;
            _activityContent.WriteDevice.InitializeCommunication(ReadWriteStatus.Write, memoryBanks);
        }

        private void OnCommInitializationDone(object sender, StatusEventArgs e)
        {
            _activityContent.WriteDevice.CommInitializationDone -= OnCommInitializationDone;

            if (e.Cancelled)
            {
                InvokeDone(new CancelPurpose());
            }
            else if (e is InitializeFinalizeStatusEventArgs status && status.StatusResult == StatusResultValue.UnsetDirtyBytes)
            {
                Fail(ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_MultiOneDirtyBitsInvalid);
            }
            else if (!e.Result)
            {
                Fail(ComponentStrings.FeaturesHandler_Activity_SetFeatureWriteFlagsActivity_CommunicationError);
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }

        private void Fail(string message)
        {
            _activityContent.LastExitCode = ExitCode.Failure;
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(SetFeatureWriteFlagsActivityStep.SetWriteFlags), Languages.Languages.PrefixWithErrorNumber(message));
            FinishAsUnsuccessful();
        }
    }
}
