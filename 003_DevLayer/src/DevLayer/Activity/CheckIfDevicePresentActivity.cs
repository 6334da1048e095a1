/*
 * Checks whether any device answers on the Dali bus by sending one data-container read to the
 * broadcast address. RunActivity starts the read, and the ReadDCDone callback ends the activity
 * with success or a no-device failure. ResetActivity records STEP_READ_DC, which is also the step
 * reported on failure.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
	public class CheckIfDevicePresentActivity : ActivitiesInterface.Activity
	{
		private readonly ICheckIfDevicePresentActivityContent _activityContent;

		private const ushort MB0_DC = 0;
		private const byte PING_ADDR = 0;
		private const byte PING_NR = 1;

		public CheckIfDevicePresentActivity(ICheckIfDevicePresentActivityContent activityContent, bool waitForUserInput)
			: base(activityContent, waitForUserInput)
		{
			_activityContent = activityContent;
		}

		public override string Name => Strings.LocalizedMessage01;

		protected override void ResetActivity()
		{
			_activityContent.SetCurrentStep(nameof(CheckIfDevicePresentActivityStep.STEP_READ_DC));
		}

		protected override void RunActivity()
		{
			// A new root node is built on each run and given the broadcast address, so the read is
			// not aimed at one specific device.
			var rootNode = new NetworkNode(ProtocolType.Dali) { Address = new DaliAddress(DaliAddress.BroadCastAddress.Address) };
			// MB0_DC, PING_NR and PING_ADDR are passed as they stand, and the outcome is delivered
			// to ReadDCDone.
			_activityContent.CommunicationManager.DataContainerRead(rootNode, MB0_DC, PING_NR, PING_ADDR, ReadDCDone);
		}

		/// <summary>
		/// Any result other than Result.Success is reported as no device found.
		/// </summary>
		private void ReadDCDone(CommunicationMessage message)
		{
			if (message.Result == Result.Success)
			{
				ActivityCompletedSuccessfully();
			}
			else
			{
				ActivityFinishedWithFailure(CheckIfDevicePresentActivityStep.STEP_READ_DC, ActivitiesInterface.ExitCode.EC_FlashBrightness_NoDeviceFound, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.DeviceLayer_Activity_CheckIfDevicePresentActivity_NoDeviceFound));
			}
		}

		private void ActivityCompletedSuccessfully()
		{
			InvokeDone(new ActivitiesInterface.SuccessPurpose());
		}

		/// <summary>
		/// The exit code and the step-name/message pair are set before FinishAsUnsuccessful is
		/// called, so they are already in place when the activity ends.
		/// </summary>
		private void ActivityFinishedWithFailure(CheckIfDevicePresentActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
		{
			_activityContent.LastExitCode = code;
			_activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(CheckIfDevicePresentActivityStep), step), logMessage);
			FinishAsUnsuccessful();
		}
	}
}
