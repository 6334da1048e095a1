using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ActivitiesInterface;
using CommLayer;
using CommLayerInterface;
using FileHandler;
using NetworkLayout;
using Scheduler;
using Scheduler.Activity;
using Tests.FeatureGenericsTests;
using Traceability;
using Utility;
using Xunit;

namespace Tests.SchedulerTests
{
    /// <summary>
    /// Schedules run on the DALI channel of the communication manager, whose handler is a double
    /// holding one device's memory banks; the device layer finds the fields in a small memory map.
    /// </summary>
    [Collection("CommunicationManager")]
    public class ExecutorTests
    {
        private const string Map = "<MemoryMap><DataContainer DC=\"5\" DCName=\"MB5\"><Item Identifier=\"Level\" Addr=\"0x03\" Size=\"2\" Count=\"1\" /><Item Identifier=\"Pair\" Addr=\"0x05\" Size=\"2\" Count=\"2\" /><Item Identifier=\"Serial\" Addr=\"0x10\" Size=\"10\" Count=\"1\" /></DataContainer></MemoryMap>";

        private static MemoryBankBus DaliChannel(MemoryBankBus bus = null)
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            bus = bus ?? new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            manager.SwitchToProtocol(CommType.DALI);
            bus.Banks[5] = new byte[256];
            new byte[] { 1, 2, 3, 4 }.CopyTo(bus.Banks[5], 5);
            return bus;
        }

        private static DcItem Dc(DcItem.DcItemType type, string field, string data = "0") =>
            new DcItem { ItemType = type, Dc = "MB5", Field = field, DataSize = 2, Data = data, TimeOut = 0, AddressType = AddressType.None };

        private static Schedule Of(params ScheduleItem[] items)
        {
            var schedule = new Schedule(false, new Dictionary<int, string>());
            foreach (var item in items) schedule.ScheduleItems.AddLast(item);
            return schedule;
        }

        /// <summary>Runs the schedule until its executor stops and returns its first error message.</summary>
        private static string Run(Schedule schedule)
        {
            var executor = new ScheduleExecutor(CommunicationManager.Instance, new MappedDeviceLayer(Map), new NullTraceabilityController()) { Schedule = schedule };
            var messages = new BlockingCollection<string>();
            var stopped = new ManualResetEventSlim();
            executor.ScheduleErrorMessage += (s, e) => messages.Add(e.Message);
            executor.ScheduleStateChanged += (s, e) => { if (executor.State == ScheduleExecutorState.Stop) stopped.Set(); };
            executor.Start(CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root);
            Assert.True(stopped.Wait(5000), "schedule still running after 5 s");
            Assert.True(messages.TryTake(out var message, 5000), "no message within 5 s");
            return message;
        }

        [Fact]
        public void AScheduleLoopsWritesAndReadsEachFieldEntryInHostOrder()
        {
            var bus = DaliChannel();
            var read = Dc(DcItem.DcItemType.Read, "Pair");
            var executed = new BlockingCollection<ScheduleItemExecutedEventArgs>();

            var schedule = Of(new BeginForItem { MaxCount = 2, TimeOut = 0 }, Dc(DcItem.DcItemType.Write, "Level", "1:2"), new EndForItem { TimeOut = 0 }, read);
            var executor = new ScheduleExecutor(CommunicationManager.Instance, new MappedDeviceLayer(Map), new NullTraceabilityController()) { Schedule = schedule };
            executor.ScheduleItemExecuted += (s, e) => executed.Add(e);
            executor.Start(CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root);

            Assert.True(executed.TryTake(out var result, 5000));
            Assert.Equal(new[] { "03:01-02", "03:01-02" }, bus.Writes);
            Assert.Equal(("DC", "MB5", Result.OK), (result.CmdType, result.CmdName, result.Result));
            // Each two-byte entry of the field is turned round on its own.
            Assert.Equal("02-01-04-03", read.Response);
        }

        [Fact]
        public void ItemsWithTheDefaultAddressGoToTheSelectedNode()
        {
            var bus = DaliChannel();
            var root = CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root;
            var read = new DcItem { ItemType = DcItem.DcItemType.Read, Dc = "MB5", Field = "Level", DataSize = 2, Data = "0", TimeOut = 0 };
            var schedule = Of(new DcItem { ItemType = DcItem.DcItemType.Write, Dc = "MB5", Field = "Level", DataSize = 2, Data = "1:2", TimeOut = 0 }, read);
            var executed = new BlockingCollection<ScheduleItemExecutedEventArgs>();
            var executor = new ScheduleExecutor(CommunicationManager.Instance, new MappedDeviceLayer(Map), new NullTraceabilityController()) { Schedule = schedule };
            executor.ScheduleItemExecuted += (s, e) => executed.Add(e);

            executor.Start(root);

            Assert.True(executed.TryTake(out var result, 5000), "the read was not executed within 5 s");
            Assert.Equal(Result.OK, result.Result);
            Assert.Equal(new[] { "03:01-02" }, bus.Writes);
            Assert.All(bus.Sent, m => Assert.Same(root, m.Node));
            Assert.Equal(2, bus.Sent.Count);
        }

        [Fact]
        public void AFailedVerificationStopsTheScheduleBeforeTheNextItem()
        {
            var bus = DaliChannel();

            var message = Run(Of(Dc(DcItem.DcItemType.Verify, "Level", "9:9"), Dc(DcItem.DcItemType.Write, "Level", "1:2")));

            Assert.Equal("Verification failed.", message);
            Assert.Empty(bus.Writes);
        }

        [Fact]
        public void ACommandOutsideThePccChannelStopsTheSchedule()
        {
            DaliChannel();

            Assert.Equal("Commands cannot be sent over DALI.", Run(Of(new CmdItem { CmdId = 3, TimeOut = 0, AddressType = AddressType.None })));
        }

        [Fact]
        public void ACommandOutsideThePccChannelIsNotSent()
        {
            var bus = DaliChannel();

            Run(Of(new CmdItem { CmdId = 3, TimeOut = 0, AddressType = AddressType.None }));

            Assert.False(bus.Sent.TryTake(out _, 1000), "the command was sent over DALI");
        }

        [Fact]
        public void AVerifyWhoseReadFailsWithoutDataStopsTheSchedule()
        {
            var bus = DaliChannel(new MemoryBankBus { FailuresCarryNoData = true, Failing = { 5 } });

            var message = Run(Of(Dc(DcItem.DcItemType.Verify, "Level", "1:2"), Dc(DcItem.DcItemType.Write, "Level", "1:2")));

            Assert.Equal("Verification failed.", message);
            Assert.Empty(bus.Writes);
        }

        [Fact]
        public void ADecimalValueLongerThanEightBytesIsWrittenRightAligned()
        {
            var bus = DaliChannel();
            var executed = new BlockingCollection<ScheduleItemExecutedEventArgs>();
            var write = new DcItem { ItemType = DcItem.DcItemType.Write, Dc = "MB5", Field = "Serial", DataSize = 10, Data = "258", TimeOut = 0, AddressType = AddressType.None };
            var executor = new ScheduleExecutor(CommunicationManager.Instance, new MappedDeviceLayer(Map), new NullTraceabilityController()) { Schedule = Of(write, Dc(DcItem.DcItemType.Read, "Serial")) };
            executor.ScheduleItemExecuted += (s, e) => executed.Add(e);

            executor.Start(CommunicationManager.Instance.GetNetworkLayout(CommType.DALI).Root);

            Assert.True(executed.TryTake(out _, 5000), "the read was not executed within 5 s");
            Assert.Equal(new[] { "10:00-00-00-00-00-00-00-00-01-02" }, bus.Writes);
        }

        [Fact]
        public void TheScheduleActivitiesLoadCheckAndRunTheWorkflowsScheduleFile()
        {
            var bus = DaliChannel();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            new ScheduleFileHandler(new NonStaticFileAccessor()).SaveToFile(path, Of(Dc(DcItem.DcItemType.Write, "Level", "1:2"), Dc(DcItem.DcItemType.Read, "Level")), ScheduleFileHandler.FileExtension.Xml);
            var storage = new ScheduleStorage { SchedulerFileLocation = path, DevLayer = new MappedDeviceLayer(Map), ScheduleOutputEnabled = true };
            var purposes = new List<IMessagePurpose>();
            var log = new List<LoggableEventArgs>();
            var execute = new ExecuteScheduleActivity(storage, false);
            execute.LoggableEvent += (s, e) => log.Add(e);

            foreach (ActivitiesInterface.Activity activity in new ActivitiesInterface.Activity[] { new LoadScheduleFileActivity(storage, false), new CheckSchedulerActivity(storage, false), execute })
            {
                activity.Done += (s, e) => purposes.Add(e.Purpose);
                activity.Run();
            }

            Assert.All(purposes, p => Assert.IsType<SuccessPurpose>(p));
            Assert.Equal(3, purposes.Count);
            Assert.Equal(new[] { "03:01-02" }, bus.Writes);
            Assert.Equal("MB5: Accepted", Assert.Single(log).Message);
        }
    }
}
