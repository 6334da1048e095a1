/*
 * Finishes NFC communication for a basic read by checking the finalization status passed in. The
 * activity fails when the device reports memory bank ids, or when the result is unsuccessful and
 * the device did not report DeviceNotSupportLocalKeys. Otherwise it records the written device's
 * identifier, adds one to batch progress and signals success.
 */
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
    public class BasicReadFinalizeNfcCommunicationActivity : FinalizeNfcCommunicationActivity
    {
        public BasicReadFinalizeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
        }

        protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
        {
            var statusArgs = eventArgs as InitializeFinalizeStatusEventArgs;

            // When the status is DeviceNotSupportLocalKeys but there are no memory bank ids, the
            // inner check does nothing and control falls through to the checks below.
            if (statusArgs is not null && (statusArgs.StatusResult.Equals(StatusResultValue.DeviceNotSupportLocalKeys) || statusArgs.MemoryBankIds?.Any() == true))
                if (statusArgs.MemoryBankIds?.Any() == true)
                {
                    InvokeLoggableEvent(string.Format(Strings.LocalizedMessage06, string.Join(", ", statusArgs.MemoryBankIds)), LoggableEventArgs.Levels.Warning, LoggableEventArgs.Type.Communication);
                    FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.InitializeDevice, ExitCode.InitializeDevice_MemoryBank_Key_is_not_supported, ValueSource.rn(19).ToString());
                    return;
                }

            // A false result is tolerated only with DeviceNotSupportLocalKeys: for example, Result
            // false with that status still goes on to success.
            if (!eventArgs.Result && (statusArgs is null || !statusArgs.StatusResult.Equals(StatusResultValue.DeviceNotSupportLocalKeys)))
            {
                FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.InitializeDevice, ExitCode.InitializeDevice_MemoryBank_Key_is_not_supported, ValueSource.rn(20).ToString());
                return;
            }
            // With no WriteDevice, no identifier is recorded, but batch progress is still counted.
            if (ActivityContent.WriteDevice is not null)
            {
                string uniqueDeviceID = ActivityContent.WriteDevice.Node.NodeInfo.DeviceIdentifier;
                ActivityContent.UniqueDeviceIds.Add(uniqueDeviceID);
            }
            ActivityContent.BatchProgress += 1;

            InvokeDone(new SuccessPurpose());
        }
    }
}
