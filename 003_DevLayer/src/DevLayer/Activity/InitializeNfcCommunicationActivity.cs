/*
 * NFC variant of the handling that runs when communication initialization completes.
 * InvalidDirtyBitsMemoryBanks is cleared on every completion and filled only when several devices
 * answered; that case also forces failure. The result then maps to cancel, failure or success. The
 * failure path sets the re-initiate exit code, a step and message pair using the NFC
 * initialization failure text, and an error log entry.
 */
using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Activity.Content;
using Languages;
using Languages.Resources;

namespace DevLayer.Activity
{
    public class InitializeNfcCommunicationActivity : InitializeCommunicationActivityBase
    {
        public InitializeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput) { }
        #region Methods
        protected override void OnCommInitializationDone(StatusEventArgs eventArgs)
        {
            // Despite its name, true leads to success. It starts as the reported Result.
            bool reinitilizationRequired = eventArgs.Result;
            // The list is reset on every completion, so bank ids from an earlier run do not linger
            // when this run reports a different status.
            ActivityContent.InvalidDirtyBitsMemoryBanks = new List<ushort>();
            InitializeFinalizeStatusEventArgs initFinalizeStatusEventArgs = eventArgs as InitializeFinalizeStatusEventArgs;
            if (initFinalizeStatusEventArgs != null)
            {
                // Several devices answering overrides a true Result: their bank ids are kept and
                // the outcome becomes failure.
                if (initFinalizeStatusEventArgs.StatusResult == StatusResultValue.MultipleCommunicationDevicesFound)
                {
                    ActivityContent.InvalidDirtyBitsMemoryBanks = initFinalizeStatusEventArgs.MemoryBankIds;
                    reinitilizationRequired = Convert.ToBoolean(0);
                }
            }
            // Cancellation takes precedence over both the failure and the success outcome.
            if (eventArgs.Cancelled)
            {
                InvokeDone(new CancelPurpose());
            }
            else if (!reinitilizationRequired)
            {
                ActivityContent.LastExitCode = ExitCode.ReInitiateCommunication;
                // Unlike the non-NFC variant, this message comes from StringLookup without an
                // error-number prefix.
                ActivityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(InitializeFinalizeCommunicationActivityStep.CommunicationInitializationFailure), StringLookup.CommunicationInitializationFailureErrorMessage);
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(39638)), LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }
        #endregion
    }
}
