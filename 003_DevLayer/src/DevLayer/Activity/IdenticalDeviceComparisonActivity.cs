/*
 * Before commissioning several devices at once with write-and-verify, checks that devices sharing
 * a display name also share a version. Unless all three flags are set, it succeeds at once.
 * Otherwise it reads the physical devices and fails with a mismatch code or a no-device code.
 * Failures go through IdentificationFailed, which records the exit code and step, may wait for the
 * user, and turns the outcome into terminated, cancel, retry or failure.
 */
using System;
using System.Linq;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
	public class IdenticalDeviceComparisonActivity : ActivitiesInterface.Activity
	{
		private readonly IIdenticalDeviceComparisonActivityContent _activityContent;

		public IdenticalDeviceComparisonActivity(IIdenticalDeviceComparisonActivityContent activityContent, bool waitForUserInput)
			: base(activityContent, waitForUserInput)
		{
			_activityContent = activityContent;
		}

		public override string Name => Strings.LocalizedMessage02;

		protected override void ResetActivity()
		{
			_activityContent.SetCurrentStep(nameof(IdenticalDeviceComparisonActivityStep.STEP_COMPARE_DEVICES));
		}

		protected override void RunActivity()
		{
			// All three of CommissionAll, MultipleDeviceConfiguring and WriteAndVerify must be
			// true for any check to happen; otherwise control falls through to the plain success
			// at the end.
			if (_activityContent.CommissionAll && _activityContent.MultipleDeviceConfiguring)
			{
				if (_activityContent.WriteAndVerify)
				{
					var devices = _activityContent.DevLayer.GetPhysicalDevices();
					// Zero devices (or a null list) is reported as no device present, under
					// the identify step rather than the compare step.
					if (devices is { Count: > 0 })
					{
						// The reference is the second device when there are several, else the only
						// one; the check is still symmetric for devices sharing its DisplayName.
						var comparableDevice = devices[devices.Count > 1 ? 1 : 0];
						// Devices whose DisplayName differs from the reference pass without
						// comparison. For example, A v1 with A v2 fails (reference A v2), while A
						// v1 with B v2 passes.
						if (devices.All(delegate(DeviceLayerInterface.IDevice x)
						{
							if (x.DisplayName.Equals(comparableDevice.DisplayName))
							{
								return x.Version.Equals(comparableDevice.Version);
							}

							return true;
						}))
						{
							InvokeDone(new ActivitiesInterface.SuccessPurpose());
							return;
						}

						InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(38285)), ActivitiesInterface.LoggableEventArgs.Levels.Error);
						IdentificationFailed(IdenticalDeviceComparisonActivityStep.STEP_COMPARE_DEVICES, ActivitiesInterface.ExitCode.EC_Lights_NotMatchingDevices, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.WorkflowStrings.IdenticalDeviceComparison_Activity_DevicesNotTheSame));
						return;
					}

					InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ResourceStrings.LookupString(39519)), ActivitiesInterface.LoggableEventArgs.Levels.Error);
					IdentificationFailed(IdenticalDeviceComparisonActivityStep.STEP_IDENTIFY_DEVICE, ActivitiesInterface.ExitCode.EC_DeviceIdentification_NoDevicePresent, Languages.Languages.PrefixWithErrorNumber(Languages.Resources.ComponentStrings.DeviceLayer_Activity_IdentifyDeviceActivity_NoDeviceFound));
					return;
				}
			}
			InvokeDone(new ActivitiesInterface.SuccessPurpose());
		}

		#region Helpers

		/// <summary>
		/// Shared failure exit. The exit code and step name are stored first, so they are set
		/// whichever purpose finally ends the activity.
		/// </summary>
		private void IdentificationFailed(IdenticalDeviceComparisonActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
		{
			_activityContent.LastExitCode = code;
			_activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(IdenticalDeviceComparisonActivityStep), step), logMessage);
			if (WaitForUserInput)
			{
				WaitForUserToCompleteInteraction();
			}
			// Because the wait comes before this check, a termination that arrives during the wait
			// takes precedence over the user's choice.
			if (Terminating)
			{
				InvokeDone(new ActivitiesInterface.TerminatedPurpose());
				return;
			}
			// With user input, only ACTION_Cancel cancels and any other action becomes a retry;
			// without user input the result is a plain failure.
			if (WaitForUserInput)
			{
				if (_activityContent.UserAction == ActivitiesInterface.UserAction.ACTION_Cancel)
				{
					InvokeDone(new ActivitiesInterface.CancelPurpose());
				}
				else
				{
					InvokeDone(new ActivitiesInterface.RetryPurpose());
				}
			}
			else
			{
				InvokeDone(new ActivitiesInterface.FailurePurpose());
			}
		}

		#endregion
	}
}
