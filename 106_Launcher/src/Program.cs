using System;
using System.Threading;
using ActivitiesExecutor;
using CommLayer;
using CommLayerInterface;
using DaliCommunicationModule;
using NfcCommunication;
using StateMachineHandler;
using StateMachineHandler.WorkflowCliStateMachineFactories;
using Utility;
using WorkflowActivities.Storage;
using WorkflowDataHandler;

namespace Launcher
{
	/// <summary>
	/// The program's start: reads its command line and workflow file, registers the DALI and NFC
	/// handlers, builds the chosen state machine, runs it until it is done, prints the result and
	/// exits with it.
	/// </summary>
	public static class Program
	{
		private const string Usage =
			"usage: Launcher --protocol dali|nfc [--workflow FILE] [--file FEATUREFILE] [--schedule FILE]\n" +
			"                [--identify-only] [--flow cli|line] [--language NAME]\n" +
			"                [--execution-done NAME] [--configuration-mode NAME]   (with --flow line)\n" +
			"       Launcher --protocol nfc --flow basic|express --action preparation|start|read|initialize\n" +
			"                [--aoc VALUE] [--light-level VALUE]";

		public static int Main(string[] args)
		{
			Options options;
			try
			{
				options = Options.Parse(args);
			}
			catch (ArgumentException exception)
			{
				Console.Error.WriteLine(exception.Message);
				Console.Error.WriteLine(Usage);
				return 64;
			}

			if (AssemblyInfo.GetTimeBomb() && !AssemblyInfo.WithinTrialPeriod())
			{
				Console.Error.WriteLine($"The trial period ended on {AssemblyInfo.EndOfTrialPeriod():d}.");
				return 65;
			}

			// A job that ends on one of the program's own threads (a hidden lookup, a missing device)
			// ends the run with its message, as one on this thread does.
			AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
			{
				Console.Error.WriteLine($"Ended: {((Exception)e.ExceptionObject).GetBaseException().Message}");
				Environment.Exit(70);
			};

			try
			{
				return Run(options);
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine($"Ended: {exception.GetBaseException().Message}");
				return 70;
			}
		}

		private static int Run(Options options)
		{
			WorkflowConfiguration configuration;
			try
			{
				configuration = ReadWorkflowFile(options);
			}
			catch (ArgumentException exception)
			{
				Console.Error.WriteLine(exception.Message);
				return 66;
			}

			WorkflowFileValidatorStrategy.GetWorkflowFileValidator(options.Protocol).ValidateWorkflowFileForProtocol(configuration);
			if (!configuration.IsValid)
			{
				Console.Error.WriteLine(configuration.ErrorMessage);
				return 66;
			}

			ICommunicationManager manager = CommunicationManager.Instance;
			manager.InitProtocol(CommType.DALI, DaliCommunicationFactory.CreateDaliCommHandler());
			manager.InitProtocol(CommType.NFC, NfcCommunicationFactory.CreateNfcCommHandler());
			ICommunicationLayer layer = manager.SwitchToProtocol(options.Protocol);
			if (options.Protocol == CommType.NFC)
				ConnectFirstReader(layer);

			StorageBase storage;
			if (options.Flow == "basic")
				storage = new MultiOneBasicStorage { AocValueToWrite = options.Aoc, LightLevelToWrite = options.LightLevel };
			else if (options.Flow == "express")
				storage = new MultiOneExpressStorage { AocValueToWrite = options.Aoc, LightLevelToWrite = options.LightLevel };
			else
				storage = new WorkflowStorage
				{
					IdentifyOnly = options.IdentifyOnly,
					WorkflowConfiguration = configuration,
					FileLocation = options.FeatureFile,
					SchedulerFileLocation = options.ScheduleFile,
					SelectedLanguage = options.Language,
					ApplicationProfile = ApplicationProfile.Expert,
					ConfigurationMode = options.ConfigurationMode
				};

			// The factories choose their machine from what the storage holds, so it is filled first.
			storage.CommunicationType = options.Protocol;
			storage.CommunicationManager = manager;
			storage.DevLayer = DevLayer.DeviceLayer.GetInstance;
			StateMachine stateMachine = storage is WorkflowStorage workflowStorage
				? BuildStateMachine(options, workflowStorage)
				: BuildBasicOrExpressStateMachine(options, storage);
			ExecutionDone reason = RunToDone(new WorkflowExecutor(stateMachine));

			bool failed = storage.EarlierActivityFailed;
			Console.WriteLine($"Result: {reason}, {(failed ? "failed" : "succeeded")}, exit code {storage.LastExitCode}");
			if (failed && storage.StepAndGuiMessage != null)
				Console.WriteLine($"{storage.StepAndGuiMessage.Item1}: {storage.StepAndGuiMessage.Item2}");
			try
			{
				manager.StopServices();
			}
			catch (Exception exception)
			{
				Console.Error.WriteLine($"Stopping the interfaces ended: {exception.GetBaseException().Message}");
			}

			return failed ? Math.Max(1, (int)storage.LastExitCode) : 0;
		}

		/// <summary>
		/// Chooses and opens the first NFC reader the handler finds, as the settings window would;
		/// until a reader is chosen the flows wait for the driver. (The DALI handler's settings end
		/// at a hidden lookup, so a DALI run is left to its flow.)
		/// </summary>
		private static void ConnectFirstReader(ICommunicationLayer layer)
		{
			ICommHandler handler = layer.GetCommunicationHandler();
			ItemValue first = handler.GetFirstConnectedInterface();
			if (first == null)
				return;
			layer.SetCommunicationSettings(handler.ChangeInterfaceAndPortInSettings(first.Name, handler.GetPortOfFirstConnectedInterface()?.Name));
			layer.Connect();
		}

		private static WorkflowConfiguration ReadWorkflowFile(Options options)
		{
			var parser = new WorkflowFileParser();
			parser.ParseWorkflowFile(options.WorkflowFile, options.Protocol);
			return new WorkflowConfiguration
			{
				WriteAndVerify = parser.WriteAndVerify,
				IdentifyAlways = parser.IdentifyAlways,
				MultipleDeviceConfiguring = parser.MultipleDeviceConfiguring,
				CommissionAll = parser.CommissionAll,
				CheckDeviceModel = parser.CheckDeviceModel,
				DaliFactoryNew = parser.DaliFactoryNew,
				EcoFactoryLinkOutputLocation = parser.EcoFactoryLinkOutputLocation,
				EcoFactoryLinkEnabled = parser.EcoFactoryLinkEnabled,
				CheckDevicePresent = parser.CheckDevicePresent,
				CheckDeviceNameOnly = parser.CheckDeviceNameOnly,
				NoCheckDeviceNameAnd12NC = parser.NoCheckDeviceNameAnd12NC,
				AllMandatoryFieldsProvided = parser.AllMandatoryFieldsProvided
			};
		}

		private static StateMachine BuildStateMachine(Options options, WorkflowStorage storage)
		{
			StateMachine stateMachine;
			if (options.Flow == "line")
			{
				var factory = new StateMachineHandler.WorkflowGuiStateMachineFactories.WorkflowStateMachineFactory(
					options.Protocol, options.ExecutionDone, storage.ConfigurationMode);
				stateMachine = factory.GetStateMachine(storage, false, false);
				factory.ModifyStateMachine(stateMachine, storage, false);
			}
			else
			{
				var factory = new CliStateMachineFactory(storage);
				stateMachine = factory.GetStateMachine(storage, false, false);
				factory.ModifyStateMachine(stateMachine, storage, false);
			}

			return stateMachine;
		}

		private static StateMachine BuildBasicOrExpressStateMachine(Options options, StorageBase storage)
		{
			if (storage is MultiOneBasicStorage basicStorage)
			{
				IMultiOneBasicStateMachineFactory factory;
				switch (options.Action)
				{
					case "preparation": factory = new StateMachineHandler.MultiOneBasicStateMachineFactories.PreparationStateMachineFactory(); break;
					case "start": factory = new StateMachineHandler.MultiOneBasicStateMachineFactories.StartActionStateMachineFactory(); break;
					case "read": factory = new StateMachineHandler.MultiOneBasicStateMachineFactories.ReadActionStateMachineFactory(); break;
					default: throw new ArgumentException($"The basic flow has no action '{options.Action}'.");
				}

				StateMachine basicStateMachine = factory.GetStateMachine(basicStorage, false, false);
				factory.ModifyStateMachine(basicStateMachine, basicStorage, false);
				return basicStateMachine;
			}

			var expressStorage = (MultiOneExpressStorage)storage;
			IMultiOneExpressStateMachineFactory expressFactory;
			switch (options.Action)
			{
				case "initialize": expressFactory = new StateMachineHandler.MultiOneExpressStateMachineFactories.InitializeStateMachineFactory(); break;
				case "preparation": expressFactory = new StateMachineHandler.MultiOneExpressStateMachineFactories.PreparationStateMachineFactory(); break;
				case "start": expressFactory = new StateMachineHandler.MultiOneExpressStateMachineFactories.StartActionStateMachineFactory(); break;
				case "read": expressFactory = new StateMachineHandler.MultiOneExpressStateMachineFactories.ReadActionStateMachineFactory(); break;
				default: throw new ArgumentException($"The express flow has no action '{options.Action}'.");
			}

			StateMachine expressStateMachine = expressFactory.GetStateMachine(expressStorage, false, false);
			expressFactory.ModifyStateMachine(expressStateMachine, expressStorage, false);
			return expressStateMachine;
		}

		private static ExecutionDone RunToDone(Executor executor)
		{
			var done = new ManualResetEvent(false);
			ExecutionDone reason = ExecutionDone.Finished;
			executor.LoggableEvent += (sender, e) => Console.WriteLine(e.Message);
			executor.Done += (sender, e) =>
			{
				reason = e.ExectionDoneReason;
				done.Set();
			};
			executor.Start();
			done.WaitOne();
			return reason;
		}
	}
}
