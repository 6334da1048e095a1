using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using NetworkLayout;
using Xunit;

namespace Tests.DaliCommunicationTests
{
    /// <summary>
    /// The DALI module and handler made by DaliCommunicationFactory, connected to the simulated
    /// DALIBuster2 of the IOLab stand-in. The bus is named by the process-wide DALI_BUS_FILE, so the
    /// tests of this collection run one after another, each on a bus file of its own.
    /// </summary>
    [Collection("DALI bus")]
    public class DaliCommunicationModuleTests
    {
        private const string Interface = "USB DALIBuster2";

        // Banks 0x0100 and 0x0200 are open (lock byte 0x55 at location 2); 0x0201 is sub-bank 1 of bank 2.
        private const string Gear0 = "<Gear Short='0'><Bank Number='0x0100'>06 00 55 10 11 12 13</Bank>"
            + "<Bank Number='0x0200'>04 00 55 20 21</Bank><Bank Number='0x0201'>04 00 55 40 41</Bank></Gear>";

        private const string Gear1 = "<Gear Short='1'><Bank Number='0x0100'>06 00 55 30 31 32 33</Bank></Gear>";

        private static void UseBus(params string[] gear)
        {
            var path = Path.Combine(Path.GetTempPath(), "dali-bus-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<DaliBus>" + string.Concat(gear) + "</DaliBus>");
            Environment.SetEnvironmentVariable("DALI_BUS_FILE", path);
        }

        private static IDaliCommunicationModule Connect(params string[] gear)
        {
            UseBus(gear);
            var module = DaliCommunicationFactory.CreateDaliCommunicationModule();
            module.SelectedInterface = Interface;
            module.Connect();
            return module;
        }

        [Fact]
        public void ConnectingReportsTheInterfaceLogAndDisconnectingCloses()
        {
            UseBus(Gear0);
            var module = DaliCommunicationFactory.CreateDaliCommunicationModule();
            var messages = new List<string>();
            module.OnLoggingEvent += (s, e) => messages.Add(e.Message);
            module.SelectedInterface = Interface;

            module.Connect();
            Assert.True(module.IsConnected);
            Assert.Contains(messages, m => m.EndsWith("Started"));

            module.Disconnect();
            Assert.False(module.IsConnected);
        }

        [Fact]
        public void HandlerDisconnectReportsTrueOnceDisconnected()
        {
            UseBus(Gear0);
            var handler = DaliCommunicationFactory.CreateDaliCommHandler();
            handler.ShowSettingsWindow();
            Assert.Equal(InterfaceConnectionStatus.DEVICE_CONNECTED, handler.Connect());

            Assert.True(handler.Disconnect());
        }

        [Fact]
        public void MemoryBankIsWrittenAndReadBack()
        {
            var module = Connect(Gear0, Gear1);

            var written = module.Write(0, 0x0100, 3, new byte[] { 0xA1, 0xA2 });
            var read = module.Read(0, 0x0100, 3, 3);

            Assert.Equal(CommunicationResult.Success, written.Result);
            Assert.Equal(CommunicationResult.Success, read.Result);
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0x12 }, read.Data);
            Assert.Equal(new byte[] { 0x30 }, module.Read(1, 0x0100, 3, 1).Data);
        }

        [Fact]
        public void ReadsOfAnotherBankOrSubBankSendTheChangedTransferRegisters()
        {
            // The accessor resends only the data transfer registers that differ from those it sent last.
            var module = Connect(Gear0);

            Assert.Equal(new byte[] { 0x12, 0x13 }, module.Read(0, 0x0100, 5, 2).Data);
            Assert.Equal(new byte[] { 0x41 }, module.Read(0, 0x0201, 4, 1).Data);
            Assert.Equal(new byte[] { 0x21 }, module.Read(0, 0x0200, 4, 1).Data);
            Assert.Equal(CommunicationResult.NoDataAvail, module.Read(0, 0x0200, 5, 1).Result);
        }

        [Fact]
        public void ABankWhoseRegistersFailedToSendIsSentAgainOnTheNextRead()
        {
            var module = Connect(Gear0);
            var bus = Environment.GetEnvironmentVariable("DALI_BUS_FILE");
            Assert.Equal(new byte[] { 0x10 }, module.Read(0, 0x0100, 3, 1).Data);

            // Cancelling the interface selection leaves the interface stopped, so the registers fail.
            Environment.SetEnvironmentVariable("DALI_BUS_FILE", bus + ".none");
            module.ShowSettingsWindow();
            Assert.NotEqual(CommunicationResult.Success, module.Read(0, 0x0200, 3, 1).Result);

            Environment.SetEnvironmentVariable("DALI_BUS_FILE", bus);
            module.Connect();
            Assert.Equal(new byte[] { 0x21 }, module.Read(0, 0x0200, 4, 1).Data);
        }

        [Fact]
        public void QueryAnsweredByTwoGearIsACollision()
        {
            // QUERY CONTROL GEAR PRESENT (0x91): one gear answers at its short address, both at broadcast.
            var module = Connect(Gear0, Gear1);

            Assert.Equal(CommunicationResult.Success, module.CommandSend(1, 0x91, 0).Result);
            Assert.Equal(CommunicationResult.Collision, module.CommandSend(0xFF, 0x91, 0).Result);
            Assert.Equal(CommunicationResult.NoDataAvail, module.CommandSend(2, 0x91, 0).Result);
        }

        [Fact]
        public void GroupCommandsChangeTheGroupGivenAndRefuseOthers()
        {
            var module = Connect(Gear0);

            module.AddToGroup(0, 3);
            module.AddToGroup(0, 9);
            module.RemoveFromGroup(0, 9);

            Assert.Equal(0x08, module.CommandSend(0, 0xC0, 0).Data[0]); // QUERY GROUPS 0-7
            Assert.Equal(0x00, module.CommandSend(0, 0xC1, 0).Data[0]); // QUERY GROUPS 8-15
            Assert.Throws<ArgumentOutOfRangeException>(() => module.AddToGroup(0, 16));
            Assert.Throws<ArgumentOutOfRangeException>(() => module.RemoveFromGroup(64, 0));
        }

        [Fact]
        public void ResetAddressDeletesTheShortAddressOfThatGearOnly()
        {
            var module = Connect(Gear0, Gear1);
            var handler = DaliCommunicationFactory.CreateDaliCommHandler();
            handler.ShowSettingsWindow(); // the stand-in's selection picks the simulated DALIBuster2
            var results = new List<bool>();
            ((IAddressing)handler).AddressReset += (s, e) => results.Add(e.Result);

            ((IAddressing)handler).ResetAddress(new NetworkNode(ProtocolType.DALI) { Address = new DaliAddress(0) });

            Assert.Equal(new[] { true }, results);
            Assert.Equal(CommunicationResult.NoDataAvail, module.CommandSend(0, 0x91, 0).Result);
            Assert.Equal(CommunicationResult.Success, module.CommandSend(1, 0x91, 0).Result);
            Assert.Equal(CommunicationResult.Success, module.CommandSend(0xFF, 0x96, 0).Result); // QUERY MISSING SHORT ADDRESS
        }

        [Fact]
        public void FramesOnTheBusReachTheSniffingListener()
        {
            UseBus(Gear0);
            var handler = DaliCommunicationFactory.CreateDaliCommHandler();
            handler.ShowSettingsWindow();
            Assert.Equal(InterfaceConnectionStatus.DEVICE_CONNECTED, handler.Connect());
            var sniffer = (ISniffer)handler;
            var frames = new List<SniffingDataEventArgs>();
            sniffer.SniffingDataEvent += (s, e) => { lock (frames) frames.Add(e); };

            sniffer.StartSniffer();
            try
            {
                // The sniffer thread attaches to the interface a moment after it starts.
                var gear = new NetworkNode(ProtocolType.DALI) { Address = new DaliAddress(0) };
                for (var i = 0; i < 200 && !Seen(frames, "0xA3FF"); i++)
                {
                    ((IAddressing)handler).ResetAddress(gear);
                    Thread.Sleep(20);
                }
            }
            finally
            {
                sniffer.StopSniffer();
            }

            var dtr = frames.First(f => f.Data == "0xA3FF"); // DTR0 = MASK, sent before SET SHORT ADDRESS
            Assert.Equal("Write", dtr.IsAnswer);
            Assert.Equal(0, dtr.ErrorCode);
        }

        private static bool Seen(List<SniffingDataEventArgs> frames, string data)
        {
            lock (frames)
            {
                return frames.Any(f => f.Data == data);
            }
        }
    }
}
