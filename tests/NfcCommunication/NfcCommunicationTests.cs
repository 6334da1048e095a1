using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CommLayerInterface;
using NetworkLayout;
using NfcCommunication;
using Xunit;

namespace Tests.NfcCommunicationTests
{
    /// <summary>
    /// The NFC handler made by NfcCommunicationFactory on the simulated reader of the
    /// NfcReaderNative stand-in. The reader is named by the process-wide NFC_TAG_FILE, so the tests
    /// of this collection run one after another, each on a file of its own.
    /// </summary>
    [Collection("NFC reader")]
    public class NfcCommunicationTests
    {
        private const string Reader = "Zentevik LCN9620";

        private const string Tag = "uid E0 04 01 50 12 34 56 78\nblocks 64\n32: 1F 05 00 03\n63: 00 00 00 00\n";

        private static void UseReader(string lines)
        {
            var path = Path.Combine(Path.GetTempPath(), "nfc-tag-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, lines);
            Environment.SetEnvironmentVariable("NFC_TAG_FILE", path);
        }

        private static ICommHandler Connected(string lines = "reader " + Reader + "\nid 0042\nfirmware 2.10\nhardware 3\n" + Tag)
        {
            UseReader(lines);
            var handler = NfcCommunicationFactory.CreateNfcCommHandler();
            handler.Settings = handler.ChangeInterfaceAndPortInSettings(handler.GetFirstConnectedInterface().Name, "0042");
            Assert.Equal(InterfaceConnectionStatus.Success, handler.Connect());
            return handler;
        }

        [Fact]
        public void HandlerConnectsToTheChosenReaderAndDisconnects()
        {
            var handler = Connected();

            Assert.Equal(new[] { "0042" }, handler.GetConnectedPorts().Select(p => p.Name));
            Assert.Equal("0042", handler.GetApplicationUniqueId());
            Assert.Equal(Reader, handler.GetApplication());
            Assert.Equal("2.10", handler.GetVersion());
            Assert.Equal((byte)3, handler.GetHardwareVersion());
            Assert.Equal(InterfaceConnectionStatus.Success, handler.GetConnectionStatus().InterfaceConnectionStatus);

            Assert.True(handler.Disconnect());
            Assert.Equal(InterfaceConnectionStatus.Error, handler.GetConnectionStatus().InterfaceConnectionStatus);
        }

        [Fact]
        public void ConnectTellsAnUnpluggedReaderFromNoneChosen()
        {
            UseReader("reader " + Reader + "\nid 0042\n");
            var handler = NfcCommunicationFactory.CreateNfcCommHandler();
            Assert.Equal(InterfaceConnectionStatus.Error, handler.Connect());

            handler.Settings = handler.ChangeInterfaceAndPortInSettings(Reader, "0042");
            Environment.SetEnvironmentVariable("NFC_TAG_FILE", Path.Combine(Path.GetTempPath(), "nfc-tag-unplugged.txt"));
            Assert.Equal(InterfaceConnectionStatus.InterfaceNotFound, handler.Connect());
        }

        [Fact]
        public void OnlySupportedReadersAreListedAndASerialOneIsFoundByAutoDetection()
        {
            UseReader("reader Other Reader\nid 7\n");
            Assert.Null(NfcCommunicationFactory.CreateNfcCommHandler().GetFirstConnectedInterface());

            var handler = Connected("reader CR95HF\nport rs232\nid 0042\n" + Tag);
            Assert.Equal("CR95HF", handler.GetConnectedPorts().Single().Name);
            Assert.Equal("0042", handler.GetApplicationUniqueId());
        }

        [Fact]
        public void UserActionIsAskedOnlyWithoutATagInTheField()
        {
            var handler = (ICommInitialization)Connected();
            Assert.False(handler.InitializationRequiresUserAction(null, out _, out _));

            handler = (ICommInitialization)Connected("reader " + Reader + "\nid 0042\n");
            Assert.True(handler.InitializationRequiresUserAction(null, out _, out var text));
            Assert.Equal("LocalizedText24", text);
        }

        [Fact]
        public void InitializationWithoutAReaderReportsFailure()
        {
            UseReader("reader " + Reader + "\nid 0042\n" + Tag);
            var handler = (ICommInitialization)NfcCommunicationFactory.CreateNfcCommHandler();
            StatusEventArgs done = null;
            handler.CommInitializationDone += (s, e) => done = e;

            handler.InitializeCommunication(new DeviceNode(ProtocolType.Nfc), ReadWriteStatus.Read);

            Assert.False(done.Result);
        }

        [Fact]
        public void CapabilitiesAskedBeforeAnyLayoutReadReportFailure()
        {
            var handler = NfcCommunicationFactory.CreateNfcCommHandler();
            var manager = (INfcMemoryManager)handler.GetType().GetField("_memoryManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
            StatusEventArgs done = null;
            manager.ReadWelvilorCapabilitiesDone += (s, e) => done = e;

            manager.ReadWelvilorCapabilities(new DeviceNode(ProtocolType.Nfc), ReadWriteStatus.Read);

            Assert.False(done.Result);
        }

        [Fact]
        public void DiscoveringTheTagEndsAtItsHiddenProtocolNumber()
        {
            var handler = (IDiscover)Connected();

            var error = Assert.Throws<NotSupportedException>(() => handler.Discover(new NetworkNode(ProtocolType.Nfc)));
            Assert.Equal("NfcNativeConstants.Get(8)", error.Message);
        }

        [Fact]
        public void ReadingTheTagsMemoryBankLayoutEndsAtTheHiddenFirstReaderResult()
        {
            var handler = (ICommInitialization)Connected();

            var error = Assert.Throws<NotSupportedException>(() => handler.InitializeCommunication(new DeviceNode(ProtocolType.Nfc), ReadWriteStatus.Write));
            Assert.Equal("NfcNativeConstants.qy(8)", error.Message);
        }
    }
}
