/*
 * Handles the end of communication finalization. On success it keeps the written device's
 * identifier as the only unique device ID, adds a progress increment and finishes successfully. On
 * failure it reports STEP_AC_FINALIZE with the flash-brightness failure exit code.
 */
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
	public class FinalizeCommunicationActivity : FinalizeCommunicationActivityBase
	{
		public FinalizeCommunicationActivity(
			IInitializeFinalizeCommunicationActivityContent activityContent,
			bool waitForUserInput)
			: base(activityContent, waitForUserInput) { }

		protected override void OnCommFinalizationDone(StatusEventArgs eventArgs)
		{
			if (eventArgs.Result)
			{
				if (ActivityContent.WriteDevice is not null)
				{
					// The node info is cast to NodeInfo; this throws if it is not a NodeInfo.
					var serialNr = ((NodeInfo)ActivityContent.WriteDevice.Node.NodeInfo).DeviceIdentifier;
					// Clearing before adding leaves exactly one entry, the written device's
					// identifier, whatever the list held before.
					ActivityContent.UniqueDeviceIds.Clear();
					ActivityContent.UniqueDeviceIds.Add(serialNr);
				}
				// Progress advances on every successful finalization, whether or not a write
				// device was set.
				ActivityContent.BatchProgress += BrightnessChangeActivityBase.PROGRESS_IN_PERCENT;
				InvokeDone(new ActivitiesInterface.SuccessPurpose());
			}
			else
			{
				FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep.STEP_AC_FINALIZE, ActivitiesInterface.ExitCode.EC_FlashBrightness_Failed, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.DeviceLayer_Activity_FinalizeCommunicationActivity_Failed));
			}
		}
	}
}
