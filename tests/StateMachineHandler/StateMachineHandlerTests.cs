using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using ActivitiesExecutor;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using StateMachineHandler;
using StateMachineHandler.WorkflowCliStateMachineFactories;
using StateMachineHandler.WorkflowGuiStateMachineFactories;
using WorkflowActivities.Storage;
using Xunit;

namespace Tests.StateMachineHandlerTests
{
	/// <summary>
	/// The workflow state machines as the program's start builds and runs them: a factory picked by
	/// the storage's settings, GetStateMachine then ModifyStateMachine, and a WorkflowExecutor.
	/// </summary>
	[Collection("CommunicationManager")]
	public class StateMachineHandlerTests
	{
		private static StateMachine Build(WorkflowStorage storage)
		{
			var factory = new CliStateMachineFactory(storage);
			var machine = factory.GetStateMachine(storage, false, false);
			factory.ModifyStateMachine(machine, storage, false);
			return machine;
		}

		/// <summary>
		/// The activities the run passes when every step succeeds, without the Activity suffix.
		/// </summary>
		private static string SuccessPath(StateMachine machine)
		{
			var steps = new List<string>();
			for (var step = machine.StartActivity; ; step = machine.GetNextActivity(step.ActivityId, TransitionType.OnSuccess))
			{
				steps.Add(step.Activity.GetType().Name.Replace("Activity", string.Empty));
				if (step.IsFinalActivity)
				{
					return string.Join(" ", steps);
				}
			}
		}

		[Theory]
		[InlineData(true, CommType.DALI, null, "PrepareSystem InitializeCommunication IdentifyDevice LogDeviceProperties FinalizeCommunication Stop")]
		[InlineData(false, CommType.DALI, null, "PrepareSystem OpenFile InitializeCommunication IdentifyDevice GetDeviceProperties LogDeviceProperties IdenticalDeviceComparison CheckIfDeviceMatchesFile ConvertFeatureData FeatureCompletenessValidation HandleWelvilor SetAccessLevel Traceability WriteFeatureData VerifyFeatureData ReadFeatureData ResetShortAddress DaliFactoryNew ResetAccessLevel FinalizeCommunication GenerateAndExportLabelData AssignConfigurationResult DataLogging CityTouchClientSerializeViewmodels Stop")]
		[InlineData(false, CommType.DALI, "schedule.xml", "PrepareSystem InitializeCommunication Traceability LoadScheduleFile CheckScheduler ExecuteSchedule FinalizeCommunication Stop")]
		[InlineData(false, CommType.NFC, null, "PrepareSystem OpenFile InitializeNfcCommunication IdentifyDevice GetDeviceProperties LogDeviceProperties CheckIfDeviceMatchesFile ConvertFeatureData FeatureCompletenessValidation HandleWelvilor SetAccessLevel Traceability SetFeatureWriteFlags WriteFeatureData VerifyFeatureData ReadFeatureData ResetAccessLevel FinalizeNfcCommunication EcoFactorylinkInputExporter GenerateAndExportLabelData AssignConfigurationResult DataLogging Stop")]
		public void TheCommandLineFactoryBuildsTheFlowOfTheStoragesSettings(bool identifyOnly, CommType commType, string schedulerFile, string successPath)
		{
			var storage = new WorkflowStorage { IdentifyOnly = identifyOnly, CommunicationType = commType, SchedulerFileLocation = schedulerFile };

			Assert.Equal(successPath, SuccessPath(Build(storage)));
		}

		[Fact]
		public void AnInterfaceWithoutCommandLineFlowIsRefused()
		{
			Assert.Throws<InvalidEnumArgumentException>(() => new CliStateMachineFactory(new WorkflowStorage { CommunicationType = CommType.Dmx }));
		}

		[Fact]
		public void FactoryNewInTheScheduleFlowEndsAtTheHiddenStateIds()
		{
			var storage = new WorkflowStorage { CommunicationType = CommType.DALI, SchedulerFileLocation = "schedule.xml" };
			storage.WorkflowConfiguration.DaliFactoryNew = true;

			var e = Assert.Throws<ArgumentException>(() => Build(storage));
			Assert.Contains("Strings.vr", e.Message);
		}

		[Theory]
		[InlineData(CommType.DALI, ExecutionDone.Finished, DeviceConfigurationMode.WRITE_ONLY, "OpenFile", "Stop")]
		[InlineData(CommType.DALI, ExecutionDone.Finished, DeviceConfigurationMode.FeatureSettings, "OpenFile", "Stop")]
		[InlineData(CommType.NFC, ExecutionDone.Finished, DeviceConfigurationMode.EcoRework, "OpenFile", "Stop")]
		[InlineData(CommType.NFC, ExecutionDone.Finished, DeviceConfigurationMode.FeatureSettings, "OpenFile", "Stop")]
		[InlineData(CommType.DALI, ExecutionDone.DaisyChainless, DeviceConfigurationMode.FeatureSettings, "SelectFeatureFile", "SelectFeatureFile")]
		public void TheGuiFactoryBuildsTheBatchLinesWhoseCancelEndsAtARegisteredState(CommType commType, ExecutionDone executionDone, DeviceConfigurationMode mode, string afterPrepare, string onCancel)
		{
			var storage = new WorkflowStorage { CommunicationType = commType, ConfigurationMode = mode };
			var factory = new WorkflowStateMachineFactory(commType, executionDone, mode);
			var machine = factory.GetStateMachine(storage, true, false);
			factory.ModifyStateMachine(machine, storage, true);

			var next = machine.GetNextActivity(machine.StartActivity.ActivityId, TransitionType.OnSuccess);
			Assert.Equal(afterPrepare, next.ActivityId);
			Assert.Equal(onCancel, machine.GetNextActivity(next.ActivityId, TransitionType.OnCancel).ActivityId);
		}

		// A device cancelled at the specific label data step is logged like at every other step of the loop.
		[Theory]
		[InlineData(CommType.NFC, DeviceConfigurationMode.EcoRework, "DataLoggingFailOnCancel")]
		[InlineData(CommType.DALI, DeviceConfigurationMode.WRITE_ONLY, "DataLoggingCancel")]
		public void ACancelAtTheSpecificLabelDataIsLogged(CommType commType, DeviceConfigurationMode mode, string onCancel)
		{
			var storage = new WorkflowStorage { CommunicationType = commType, ConfigurationMode = mode, DataLoggingEnabled = true, DataLoggingReadDevicePropertiesEnabled = true };
			var factory = new WorkflowStateMachineFactory(commType, ExecutionDone.Finished, mode);
			var machine = factory.GetStateMachine(storage, true, false);
			factory.ModifyStateMachine(machine, storage, true);

			Assert.Equal(onCancel, machine.GetNextActivity("AddSpecificLabelData", TransitionType.OnCancel).ActivityId);
		}

		[Theory]
		[InlineData(typeof(StateMachineHandler.MultiOneBasicStateMachineFactories.PreparationStateMachineFactory), "PrepareBasicSystem ChooseAction Stop")]
		[InlineData(typeof(StateMachineHandler.MultiOneBasicStateMachineFactories.ReadActionStateMachineFactory), "PrepareBasicSystem WaitForDeviceToRead InitializeNfcCommunication IdentifyDevice GetDeviceProperties ReadAocValue BasicReadFinalizeNfcCommunication MultiOneBasicStop")]
		[InlineData(typeof(StateMachineHandler.MultiOneBasicStateMachineFactories.StartActionStateMachineFactory), null)]
		[InlineData(typeof(StateMachineHandler.MultiOneExpressStateMachineFactories.InitializeStateMachineFactory), "SelectDefaultPrinter ValidateDirectPrinter MultiOneBasicStop")]
		[InlineData(typeof(StateMachineHandler.MultiOneExpressStateMachineFactories.PreparationStateMachineFactory), "PrepareBasicSystem ChooseAction Stop")]
		[InlineData(typeof(StateMachineHandler.MultiOneExpressStateMachineFactories.ReadActionStateMachineFactory), "PrepareBasicSystem WaitForDeviceToRead InitializeNfcCommunication IdentifyDevice GetDeviceProperties DetermineFeaturesToRead ReadAocValue ReadMinDimLevel1To10V BasicReadFinalizeNfcCommunication MultiOneBasicStop")]
		[InlineData(typeof(StateMachineHandler.MultiOneExpressStateMachineFactories.StartActionStateMachineFactory), null)]
		public void TheBasicAndExpressFactoriesBuildTheirFlows(Type factoryType, string successPath)
		{
			var factory = Activator.CreateInstance(factoryType);
			var machine = factory is IMultiOneBasicStateMachineFactory basic
				? basic.GetStateMachine(new MultiOneBasicStorage(), false, false)
				: ((IMultiOneExpressStateMachineFactory)factory).GetStateMachine(new MultiOneExpressStorage(), false, false);

			// The write flows loop back to wait for the next device and have no end on success.
			if (successPath != null)
			{
				Assert.Equal(successPath, SuccessPath(machine));
			}
			else
			{
				Assert.Equal("WaitForDeviceToStart", machine.GetNextActivity("DoneAndWaitForDeviceToStart", TransitionType.OnSuccess).ActivityId);
			}
		}

		[Fact]
		public void TheExecutorRunsTheIdentifyOnlyFlowUntilItIsShutDownWhileTheInterfaceInitializes()
		{
			var handler = new InitializingHandler();
			var manager = CommunicationManager.Instance;
			manager.StopServices();
			manager.InitProtocol(CommType.DALI, handler);
			manager.SwitchToProtocol(CommType.DALI);
			var storage = new WorkflowStorage { IdentifyOnly = true, CommunicationType = CommType.DALI, CommunicationManager = manager, DevLayer = global::DevLayer.DeviceLayer.GetInstance };
			var executor = new WorkflowExecutor(Build(storage));
			var done = new BlockingCollection<ExecutionDone>();
			executor.Done += (s, e) => done.Add(e.ExectionDoneReason);

			executor.Start();
			Assert.True(handler.Started.Wait(5000), "the interface was not initialized");
			executor.Shutdown();
			handler.Release.Set();

			Assert.True(done.TryTake(out var reason, 5000), "the run did not end");
			Assert.Equal(ExecutionDone.Shutdown, reason);
			Assert.Same(manager.GetNetworkLayout(CommType.DALI).Root, handler.Node);
		}

		/// <summary>
		/// Double of the DALI channel's handler whose initialization of the bus waits until the test
		/// releases it, then succeeds.
		/// </summary>
		private class InitializingHandler : ICommHandler, ICommInitialization
		{
			public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
			public readonly ManualResetEventSlim Release = new ManualResetEventSlim();
			public NetworkNode Node;

			public event EventHandler<StatusEventArgs> CommInitializationDone;
			public event EventHandler<StatusEventArgs> CommFinalizationDone;
			public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
			public event EventHandler<LogEventArgs> LogMessageEvent;
			public event EventHandler MessageReceivedEvent;
			public event EventHandler<StringEventArgs> UpdateProgress;

			public bool InitializationRequired(NetworkNode node) => true;

			public void InitializeCommunication(NetworkNode node, ReadWriteStatus status, bool setFactoryMode = true)
			{
				Node = node;
				Started.Set();
				Release.Wait(5000);
				CommInitializationDone?.Invoke(this, new StatusEventArgs(true));
			}

			public bool AbortInitializationSupported => false;
			public bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text) { header = text = null; return false; }
			public void FinalizeCommunication(NetworkNode node) { }
			public void AbortInitialization() { }
			public void Send(CommunicationMessage message) { }
			public CommunicationMessage GetLastMessage() => null;
			public Commands GetCommands() => new Commands();
			public CommunicationSetting Settings { get; set; }
			public bool SniffingAvailable => false;
			public bool IsUsbInterfaceDetected() => true;
			public ItemValue[] GetConnectedPorts() => new ItemValue[0];
			public bool FindSelectedPort(string selectedPort, string selectedInterface) => false;
			public ItemValue GetFirstConnectedInterface() => null;
			public ItemValue GetPortOfFirstConnectedInterface() => null;
			public bool CanCommunicateWithNetworkNode(NetworkNode node) => true;
			public VirtualDeviceProperties GetVirtualDeviceProperties() => null;
			public List<string> GetDeviceAddresses() => new List<string>();
			public string GetApplication() => null;
			public string GetApplicationUniqueId() => null;
			public string GetVersion() => null;
			public byte? GetHardwareVersion() => null;
			public void ShowSettingsWindow() { }
			public InterfaceConnectionStatus Connect() => InterfaceConnectionStatus.Success;
			public bool Disconnect() => true;
			public void AbortCommunication() { }
			public ConnectionStatus GetConnectionStatus() => null;
			public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port) => null;
			public void Dispose() { }
		}
	}
}
