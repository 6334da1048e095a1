// ReSharper disable ArrangeAttributes

using System;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using DevLayer.Activity.Content;

namespace DevLayer.Activity
{
	/// <summary>
	/// Base for activities that end a write. It first completes any pending memory-bank write on
	/// the write device, then finalizes communication on the network root when the proxy says this
	/// is required. The outcome of that last step is left to the derived OnCommFinalizationDone.
	/// </summary>
	public abstract class FinalizeCommunicationActivityBase : ActivitiesInterface.Activity
	{
		/// <summary>
		/// Created anew in each RunActivity; the handlers dereference it with !, so they rely on
		/// RunActivity having run first.
		/// </summary>
		private CommInitializationProxy? _proxy;

		protected FinalizeCommunicationActivityBase(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) :
			base(activityContent, waitForUserInput) => ActivityContent = activityContent;

		public override string Name => Strings.LocalizedMessage05;

		protected IInitializeFinalizeCommunicationActivityContent ActivityContent { get; }

		protected override void ResetActivity() =>
			ActivityContent.SetCurrentStep(nameof(InitializeFinalizeCommunicationActivityStep.STEP_AC_FINALIZE));

		protected override void RunActivity()
		{
			_proxy = new CommInitializationProxy(ActivityContent.CommunicationManager);
			// With no write device, or one that needs no finalization, the event round-trip is
			// skipped and the next stage runs directly.
			if (ActivityContent.WriteDevice is not null && ActivityContent.WriteDevice.FinalizeMemorybankWriteRequired())
			{
				ActivityContent.WriteDevice.FinalizeMemorybankWriteDone += OnDeviceFinalizationDone;
				ActivityContent.WriteDevice.FinalizeMemorybankWrite();
			}
			else
			{
				OnDeviceFinalizationDone();
			}
		}

		private void OnDeviceFinalizationDone()
		{
			var rootNode = ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;
			// When no finalization is required, the activity succeeds here and the derived
			// OnCommFinalizationDone never runs.
			if (_proxy!.InitializationRequired(rootNode))
			{
				_proxy.CommFinalizationDone += new EventHandler<StatusEventArgs>(OnCommFinalizationDone);
				_proxy.FinalizeCommunication(rootNode);
				return;
			}

			InvokeDone(new ActivitiesInterface.SuccessPurpose());
		}

		/// <summary>
		/// Each event handler unsubscribes itself before continuing, so a later run that subscribes
		/// again is not called twice.
		/// </summary>
		private void OnDeviceFinalizationDone(object? sender, EventArgs e)
		{
			ActivityContent.WriteDevice!.FinalizeMemorybankWriteDone -= OnDeviceFinalizationDone;
			OnDeviceFinalizationDone();
		}

		private void OnCommFinalizationDone(object? sender, StatusEventArgs e)
		{
			_proxy!.CommFinalizationDone -= OnCommFinalizationDone;
			OnCommFinalizationDone(e);
		}

		protected abstract void OnCommFinalizationDone(StatusEventArgs eventArgs);

		protected void FinishAsUnsuccessful(InitializeFinalizeCommunicationActivityStep step, ActivitiesInterface.ExitCode code, string logMessage)
		{
			ActivityContent.LastExitCode = code;
			ActivityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(InitializeFinalizeCommunicationActivityStep), step), logMessage);
			FinishAsUnsuccessful();
		}
	}
}
