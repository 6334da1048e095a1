/*
 * Turns the result of the communication initialization into one of three outcomes. A cancelled run
 * ends with a cancel purpose. A false result, or a report that several communication devices were
 * found, sets the re-initiate exit code, a step and GUI message pair, and an error log entry, then
 * finishes unsuccessfully. Any other result finishes successfully.
 */
using System;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Activity.Content;
using Languages;
using Languages.Resources;

namespace DevLayer.Activity
{
    public class InitializeCommunicationActivity : InitializeCommunicationActivityBase
    {
        public InitializeCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
        }

        protected override void OnCommInitializationDone(StatusEventArgs eventArgs)
        {
            // Despite its name, a true value here leads to success. It starts as the reported
            // Result.
            var reinitializationRequired = eventArgs.Result;
            if (eventArgs is InitializeFinalizeStatusEventArgs initFinalizeStatusEventArgs)
            {
                // When several devices answered, their memory bank ids are stored and the outcome
                // is forced to false, whatever Result was.
                if (initFinalizeStatusEventArgs.StatusResult.Equals(StatusResultValue.MultipleCommunicationDevicesFound))
                {
                    ActivityContent.InvalidDirtyBitsMemoryBanks = new System.Collections.Generic.List<ushort>();
                    // InvalidDirtyBitsMemoryBanks is only written for a multiple-devices status,
                    // so other results leave the previous value in place.
                    ActivityContent.InvalidDirtyBitsMemoryBanks = initFinalizeStatusEventArgs.MemoryBankIds;
                    reinitializationRequired = Convert.ToBoolean(0);
                }
            }
            // Cancellation is checked first, so a cancelled run that also reported multiple
            // devices still ends as cancelled.
            if (eventArgs.Cancelled)
            {
                InvokeDone(new CancelPurpose());
            }
            else if (!reinitializationRequired)
            {
                // The exit code and the step/message pair are set before FinishAsUnsuccessful is
                // called. The message carries an error-number prefix.
                ActivityContent.LastExitCode = ExitCode.ReInitiateCommunication;
                ActivityContent.StepAndGuiMessage = new Tuple<string, string>(nameof(InitializeFinalizeCommunicationActivityStep.CommunicationInitializationFailure), Languages.Languages.PrefixWithErrorNumber(ComponentStrings.DeviceLayer_Activity_InitializeCommunicationActivity_Failure));
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(39451)), LoggableEventArgs.Levels.Error);
                FinishAsUnsuccessful();
            }
            else
            {
                InvokeDone(new SuccessPurpose());
            }
        }
    }
}
