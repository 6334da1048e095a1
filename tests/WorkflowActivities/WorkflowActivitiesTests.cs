using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using DevLayer;
using DevLayer.Activity;
using NetworkLayout;
using Utility;
using WorkflowActivities.Storage;
using WorkflowActivities.Workflow;
using WorkflowDataHandler;
using Xunit;

namespace Tests.WorkflowActivitiesTests
{
	/// <summary>
	/// The workflow activities on a <see cref="WorkflowStorage"/>, run as the executor runs them
	/// (Run, then the purpose they report through Done). Devices are DevLayer devices on a DALI node
	/// of the communication manager, whose handler here is a double answering every command.
	/// </summary>
	[Collection("CommunicationManager")]
	public class WorkflowActivitiesTests
	{
		private static IMessagePurpose Run(ActivitiesInterface.Activity activity)
		{
			var done = new BlockingCollection<IMessagePurpose>();
			activity.Done += (s, e) => done.Add(e.Purpose);
			activity.Run();
			Assert.True(done.TryTake(out var purpose, 5000), "no outcome within 5 s");
			return purpose;
		}

		private static (WorkflowStorage, BusHandler) DaliStorage(string identifier = "00AB")
		{
			var handler = new BusHandler();
			var manager = CommunicationManager.Instance;
			manager.StopServices();
			manager.InitProtocol(CommType.DALI, handler);
			manager.SwitchToProtocol(CommType.DALI);
			var node = new DeviceNode(ProtocolType.DALI) { Address = new DaliAddress(3), Name = "LED25 DALI", Version = "1.0", NodeInfo = new DaliNodeInfo { DeviceIdentifier = identifier } };
			var device = new Device(node, manager, null, ApplicationProfile.Gui);
			var storage = new WorkflowStorage { CommunicationManager = manager, CommunicationType = CommType.DALI, ReadDevice = device, WriteDevice = device };
			return (storage, handler);
		}

		[Fact]
		public void TheBatchEndsWhenAsManyDevicesAreDoneAsItHolds()
		{
			var storage = new WorkflowStorage { BatchSize = 2, BatchProgress = 1 };
			var guard = new BatchCompleteGuardActivity(storage, false);

			Assert.IsType<SuccessPurpose>(Run(guard));
			storage.BatchProgress = 2;
			Assert.IsType<BatchSuccessPurpose>(Run(guard));
			storage.BatchSize = 0;
			Assert.IsType<SuccessPurpose>(Run(guard));
		}

		[Fact]
		public void ADeviceAlreadyConfiguredInTheRunIsRefused()
		{
			var (storage, _) = DaliStorage("00AB");
			storage.UniqueDeviceIds.Add("00AB");

			Assert.IsType<FailurePurpose>(Run(new UniqueIdCheckActivity(storage, false)));
			Assert.Equal(ExitCode.Failure, storage.LastExitCode);
			Assert.Equal("UniqueIdCheck", storage.StepAndGuiMessage.Item1);
			Assert.True(storage.EarlierActivityFailed);
		}

		[Fact]
		public void FactoryNewSendsTheDaliResetToTheDeviceOnlyWhenTheWorkflowAsksForIt()
		{
			var (storage, handler) = DaliStorage();

			Assert.IsType<SuccessPurpose>(Run(new DaliFactoryNewActivity(storage, false)));
			Assert.Empty(handler.Sent);

			storage.WorkflowConfiguration.DaliFactoryNew = true;
			Assert.IsType<SuccessPurpose>(Run(new DaliFactoryNewActivity(storage, false)));
			var reset = handler.Sent.Single();
			Assert.Equal((MessageType.CmdWrite, BusHandler.Reset, (byte)3), (reset.Type, reset.Cmd.Single(), ((DaliAddress)reset.Node.Address).Address));

			handler.Answer = Result.FAIL;
			Assert.IsType<FailurePurpose>(Run(new DaliFactoryNewActivity(storage, false)));
		}

		[Fact]
		public void ThePassedDeviceIsLoggedAsOneXmlFileInTheDataLoggingFolder()
		{
			var (storage, _) = DaliStorage("00AB");
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			storage.DataLoggingLocation = folder;
			storage.WorkflowConfiguration.WriteAndVerify = true;

			Assert.IsType<SuccessPurpose>(Run(new DataLoggingActivity(storage, false)));
			Assert.Empty(Directory.GetFiles(folder));

			storage.DataLoggingEnabled = true;
			Assert.IsType<SuccessPurpose>(Run(new AssignConfigurationResultActivity(storage, false)));
			Assert.IsType<SuccessPurpose>(Run(new DataLoggingActivity(storage, false)));

			var log = new XmlDocument();
			log.Load(Directory.GetFiles(folder).Single());
			Assert.Equal("LED25 DALI 00AB Passed DALI True", string.Join(" ", new[] { "DeviceInfo/DeviceName", "DeviceInfo/DeviceIdentifier", "ConfigurationData/ConfigurationResult", "ConfigurationData/Protocol", "ConfigurationData/WorkflowConfiguration/Verify" }.Select(p => log.SelectSingleNode("/Datalogging/Device/" + p).InnerText)));

			storage.DataLoggingLocation = Path.Combine(folder, "missing");
			Assert.IsType<FailurePurpose>(Run(new DataLoggingActivity(storage, false)));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TheLabelDataOfTheDeviceIsExportedIntoTheLabelDataFolderWhenItExists()
		{
			var (storage, _) = DaliStorage("00AB");
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			storage.LabelDataLocation = folder;
			storage.LabelDataFileFormat = FileFormat.XML;

			Assert.IsType<SuccessPurpose>(Run(new GenerateAndExportLabelDataActivity(storage, false)));
			var file = Directory.GetFiles(folder).Single();
			Assert.StartsWith("00AB_", Path.GetFileName(file));
			var label = new XmlDocument();
			label.Load(file);
			Assert.Equal("LED25 DALI", label.SelectSingleNode("/commissioning_data/Device/DeviceName").InnerText);

			storage.LabelDataLocation = Path.Combine(folder, "missing");
			Assert.IsType<FailurePurpose>(Run(new GenerateAndExportLabelDataActivity(storage, false)));
			Assert.Single(Directory.GetFiles(folder));
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Double of the DALI channel's handler: answers every message with <see cref="Answer"/>, and
		/// its commands hold the reset command.
		/// </summary>
		private class BusHandler : ICommHandler
		{
			public const int Reset = 32;
			private readonly ConcurrentQueue<CommunicationMessage> _answers = new ConcurrentQueue<CommunicationMessage>();
			public readonly List<CommunicationMessage> Sent = new List<CommunicationMessage>();
			public Result Answer = Result.OK;

			public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
			public event EventHandler<LogEventArgs> LogMessageEvent;
			public event EventHandler MessageReceivedEvent;
			public event EventHandler<StringEventArgs> UpdateProgress;

			public void Send(CommunicationMessage message)
			{
				Sent.Add(message);
				message.Result = Answer;
				_answers.Enqueue(message);
				MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
			}

			public CommunicationMessage GetLastMessage() => _answers.TryDequeue(out var m) ? m : null;
			public Commands GetCommands() => new DaliCommands { Reset = Reset };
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
