/*
 * Decides how an NFC communication finalization ends, based on the status it receives. If more
 * than one device answered and memory bank ids were reported, it logs those ids and fails with a
 * message telling the user to check what is close to the reader. Any other unsuccessful result
 * fails with the generic finalization error. Otherwise it records the write device's identifier in
 * UniqueDeviceIds and reports success.
 */
using System;
using System.Linq;
using ActivitiesInterface;
using CommLayerInterface;
using DevLayer.Activity.Content;
using DevLayer.Properties;
using Languages;
using Languages.Resources;
using NetworkLayout;

namespace DevLayer.Activity
{
    public class FinalizeNfcCommunicationActivity : FinalizeCommunicationActivityBase
    {
        public FinalizeNfcCommunicationActivity(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
        }
        /// <summary>
        /// Overrides the base class's finalization callback and receives the finalization status,
        /// which may be the more detailed InitializeFinalizeStatusEventArgs.
        /// </summary>
        protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
        {
            InitializeFinalizeStatusEventArgs initFinalizrStatusEventArgs = eventArgs as InitializeFinalizeStatusEventArgs;
            // The multiple-devices branch also needs at least one memory bank id. With an empty
            // list, execution falls through to the checks below.
            if (initFinalizrStatusEventArgs != null && initFinalizrStatusEventArgs.StatusResult == StatusResultValue.MultipleCommunicationDevicesFound && initFinalizrStatusEventArgs.MemoryBankIds.Any())
            {
                // The ids are joined with commas, so banks 3 and 7 are logged as "3, 7" before the
                // activity fails.
                base.InvokeLoggableEvent(string.Format(Strings.LocalizedMessage06, string.Join(", ", initFinalizrStatusEventArgs.MemoryBankIds)), LoggableEventArgs.Levels.Informational, LoggableEventArgs.Type.Automated);
                FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.CommunicationFinalizationFailure, ExitCode.GenericError, Languages.Languages.GetEnglishResourceTextFromResource(DevLayerResources.FinalizeNfcCommunicationActivity_NFC_or_Computer_Close_to_Each_Other));
                return;
            }
            // A multiple-devices status with no bank ids is excluded here, so it reaches the
            // success path even when Result is false.
            if (!eventArgs.Result && (initFinalizrStatusEventArgs == null || !initFinalizrStatusEventArgs.StatusResult.Equals(StatusResultValue.MultipleCommunicationDevicesFound)))
            {
                FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.CommunicationFinalizationFailure, ExitCode.GenericError, StringLookup.CommunicationFinalizationFailureErrorMessage);
                return;
            }
            if (ActivityContent.WriteDevice != null)
            {
                // The cast throws if the node's NodeInfo is not a NodeInfo.
                ActivityContent.UniqueDeviceIds.Add(((NodeInfo)ActivityContent.WriteDevice.Node.NodeInfo).DeviceIdentifier);
            }
            ActivityContent.BatchProgress += Convert.ToUInt32(0);
            base.InvokeDone(new SuccessPurpose());
        }
    }
}
