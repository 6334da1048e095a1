using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DevLayer;
using DevLayer.Activity.Content;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// What every storage holds: the state of the run its activities share (step, exit code,
	/// messages, the user's choice) and the communication and device services they work with.
	/// </summary>
	public abstract class StorageBase : IIdentifyDeviceActivityContent, IInitializeFinalizeCommunicationActivityContent,
		IWaitForDeviceActivityBaseContent, IAccessLevelActivityContent
	{
		private UserAction _userAction;

		public event EventHandler StorageChangedEvent;

		/// <summary>
		/// Setting it tells an activity that waits for the user that a choice was made.
		/// </summary>
		public UserAction UserAction
		{
			get => _userAction;
			set
			{
				_userAction = value;
				StorageChangedEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool EarlierActivityFailed { get; set; }

		public ExitCode LastExitCode { get; set; }

		public Tuple<string, string> StepAndGuiMessage { get; set; }

		public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }

		/// <summary>
		/// The step the running activity is at, as it last set it.
		/// </summary>
		public string CurrentStep { get; private set; }

		/// <summary>
		/// Results the activities recorded, by step name.
		/// </summary>
		public IDictionary<string, object> StepResults { get; } = new Dictionary<string, object>();

		public ICommunicationManager CommunicationManager { get; set; }

		public CommType CommunicationType { get; set; }

		public byte? CommunicationAddress { get; set; }

		public IDeviceLayer DevLayer { get; set; }

		public virtual bool CommissionAll => false;

		public virtual bool MultipleDeviceConfiguring => false;

		public SupportedDevicesCollection SupportedDevicesCollection { get; set; }

		public IDictionary<string, string> UnsupportedDevices { get; } = new Dictionary<string, string>();

		public IDevice ReadDevice { get; set; }

		public IDevice WriteDevice { get; set; }

		public ReadWriteStatus ReadWriteStatus { get; set; }

		public bool EnableDeviceSideAuthentication { get; set; }

		public List<ushort> InvalidDirtyBitsMemoryBanks { get; set; }

		public List<string> UniqueDeviceIds { get; } = new List<string>();

		public uint BatchProgress { get; set; }

		public void SetCurrentStep(string step) => CurrentStep = step;

		public void SetStepResult(string step, object result) => StepResults[step] = result;
	}
}
