using System;
using System.Collections.Generic;
using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;
using FileHandler.MemoryMap;
using NetworkLayout;
using Scheduler;
using Scheduler.Activity;
using Utility;

#pragma warning disable CS0067 // events of the interfaces the tests do not raise
namespace Tests.SchedulerTests
{
    /// <summary>
    /// Test double of the device layer: data container fields are found in a memory map and read
    /// or written through the communication manager, as the device layer does.
    /// </summary>
    internal sealed class MappedDeviceLayer : IDeviceLayer, IMemoryBankLoader
    {
        public MappedDeviceLayer(string memoryMap) => MemoryLayout.Initialize(memoryMap);

        public event EventHandler DevicesLoaded;
        public IMemoryBankLoader MemBankLoader => this;
        public IDevice SelectedDevice => null;
        public MemoryLayoutSwitch CurrentMemoryLayout { get; set; }
        public MemoryMapper MemoryLayout { get; } = new MemoryMapper();
        public void LoadDevices(NetworkNode rootNode, ApplicationProfile applicationType) { }
        public void ClearDevices() { }
        public List<IDevice> GetPhysicalDevices() => new List<IDevice>();
        public void LoadMbFileAsPreferred(string fileContent, bool isEncrypted, MbFileSource source, bool fireEvents = true) { }
        public void LoadDefaultMb0() { }

        public bool DataContainerRead(NetworkNode node, string dc, string fieldName, EventHandler<DataChangedEventArgs> handler = null,
            EventHandler<TransactionIdAssignedEventArgs> transactionAssignedEventHandler = null)
        {
            var field = MemoryLayout.GetItem(dc, fieldName);
            CommunicationManager.Instance.DataContainerRead(node, (ushort)field.DC, (byte)field.Addr, (byte)(field.Size * field.Count),
                key => handler?.Invoke(this, new DataChangedEventArgs(key)),
                id => transactionAssignedEventHandler?.Invoke(this, new TransactionIdAssignedEventArgs(id)));
            return true;
        }

        public bool DataContainerWriteArray(NetworkNode node, string dc, string fieldName, byte[] data, EventHandler<DataChangedEventArgs> handler = null)
        {
            var field = MemoryLayout.GetItem(dc, fieldName);
            CommunicationManager.Instance.DataContainerWrite(node, (ushort)field.DC, (byte)field.Addr, data, key => handler?.Invoke(this, new DataChangedEventArgs(key)));
            return true;
        }
    }

    /// <summary>
    /// Test double of the workflow storage the schedule activities work on.
    /// </summary>
    internal sealed class ScheduleStorage : ILoadScheduleFileActivityContent, ICheckScheduleFileActivityContent, IExecuteScheduleActivityContent
    {
        public event EventHandler StorageChangedEvent;
        public UserAction UserAction { get; set; }
        public bool EarlierActivityFailed { get; set; }
        public ExitCode LastExitCode { get; set; }
        public Tuple<string, string> StepAndGuiMessage { get; set; }
        public Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }
        public string CurrentStep { get; private set; }
        public void SetCurrentStep(string step) => CurrentStep = step;
        public string SchedulerFileLocation { get; set; }
        public IDictionary<ScheduleFileTypes, Schedule> Schedules { get; set; }
        public ICommunicationManager CommunicationManager => global::CommLayer.CommunicationManager.Instance;
        public IDeviceLayer DevLayer { get; set; }
        public bool ScheduleOutputEnabled { get; set; }
    }
}
