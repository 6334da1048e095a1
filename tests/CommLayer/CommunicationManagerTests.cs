using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;
using Xunit;

namespace Tests.CommLayerTests
{
    [Collection("CommunicationManager")]
    public class CommunicationManagerTests
    {
        private static ICommunicationManager FreshManager()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            return manager;
        }

        private static T Take<T>(BlockingCollection<T> items)
        {
            Assert.True(items.TryTake(out var item, 5000), "no answer within 5 s");
            return item;
        }

        [Fact]
        public void RequestsAreRoutedByNodeTypeAndAnsweredByTransactionId()
        {
            var manager = FreshManager();
            var dali = new FakeCommHandler();
            var nfc = new FakeCommHandler();
            manager.InitProtocol(CommType.DALI, dali, 0x3F);
            manager.InitProtocol(CommType.NFC, nfc);
            int changes = 0;
            manager.CommunicationTypeChanged += (s, e) => changes++;
            manager.SwitchToProtocol(CommType.NFC);
            manager.SwitchToProtocol(CommType.NFC);
            var daliRoot = manager.GetNetworkLayout(CommType.DALI).Root;
            var nfcRoot = manager.GetNetworkLayout(CommType.NFC).Root;
            var replies = new BlockingCollection<CommunicationMessage>();
            int readId = 0, writeId = 0;

            manager.DataContainerRead(daliRoot, 0x21, 2, 1, m => replies.Add(m), id => readId = id);
            manager.CmdWrite(nfcRoot, new[] { 0x42 }, new byte[] { 1 }, m => replies.Add(m), id => writeId = id);
            var answers = new[] { Take(replies), Take(replies) }.ToDictionary(m => m.TransactionId);

            Assert.Equal(1, changes);
            Assert.Equal(CommType.NFC, manager.CurrentCommType);
            Assert.Equal(0x3F, ((DaliAddress)daliRoot.Address).Address);
            Assert.Equal(ProtocolType.Nfc, nfcRoot.Type);
            Assert.Same(dali.Sent.Single(), answers[readId]);
            Assert.Equal(new byte[] { 0x21 }, answers[readId].Data);
            Assert.Same(nfc.Sent.Single(), answers[writeId]);
            Assert.Equal(MessageType.CmdWrite, answers[writeId].Type);
            Assert.NotEqual(readId, writeId);
        }

        [Fact]
        public void ChannelWithoutHandlerAnswersWithInterfaceErrorAndUnknownTypesAreRefused()
        {
            var manager = FreshManager();
            manager.InitProtocol(CommType.DALI, null);
            var layer = manager.SwitchToProtocol(CommType.DALI);
            CommunicationMessage answer = null;

            manager.CmdRead(manager.GetNetworkLayout(CommType.DALI).Root, new[] { 0xA0 }, m => answer = m, null);

            Assert.Equal(Result.CommInterfaceError, answer.Result);
            Assert.Equal(InterfaceConnectionStatus.Error, layer.Connect());
            Assert.Throws<NullReferenceException>(() => layer.GetCommunicationSettings());
            Assert.Throws<ArgumentOutOfRangeException>(() => manager.SwitchToProtocol(CommType.Dmx));
            Assert.Throws<ArgumentException>(() => manager.DataContainerRead(new NetworkNode(ProtocolType.UHF), 0, 0, 1));
        }

        [Fact]
        public void ConnectionSettingsPreferTheSavedPortElseTheOnlyDetectedOne()
        {
            var manager = FreshManager();
            var dali = new FakeCommHandler { Detected = true, Ports = new[] { new ItemValue { Name = "COM4" } } };
            var nfc = new FakeCommHandler();
            manager.InitProtocol(CommType.DALI, dali);
            manager.InitProtocol(CommType.NFC, nfc);

            var saved = manager.GetConnectionSettings(Tuple.Create(CommType.DALI, "Saved", "COM9"));
            var lone = manager.GetConnectionSettings(null);
            nfc.Detected = true;
            var ambiguous = manager.GetConnectionSettings(null);

            Assert.Equal(Tuple.Create(CommType.DALI, "Saved", "COM9"), saved);
            Assert.Equal(Tuple.Create(CommType.DALI, "First", "COM4"), lone);
            Assert.Equal(Tuple.Create(CommType.Dmx, "", ""), ambiguous);
        }

        [Fact]
        public void TrackingReportsProgressFromZeroToDoneAndControlCommandsReachTheHandler()
        {
            var manager = FreshManager();
            var dali = new FakeCommHandler { Gate = new ManualResetEventSlim(false) };
            manager.InitProtocol(CommType.DALI, dali);
            var layer = manager.SwitchToProtocol(CommType.DALI);
            var root = manager.GetNetworkLayout(CommType.DALI).Root;
            var progress = new BlockingCollection<double>();
            layer.ProgressReceiver += (s, e) => progress.Add(e.Progress);

            layer.TrackStart();
            for (byte i = 0; i < 4; i++)
            {
                manager.DataContainerRead(root, i, 0, 1);
            }
            layer.TrackStopCounting();
            layer.SendControlCommand(0x10, new byte[] { 3 });
            dali.Gate.Set();

            Assert.Equal(0.0, Take(progress));
            while (Take(progress) < 100.0) { }
            SpinWait.SpinUntil(() => dali.Sent.Count == 5, 5000);
            Assert.Equal(MessageType.CTL_DIR, dali.Sent.Last().Type);
            Assert.Equal(new[] { 0x10 }, dali.Sent.Last().Cmd);
        }

        [Fact]
        public void AddressingProxyForwardsToACapableHandlerAndAnswersItselfOtherwise()
        {
            var manager = FreshManager();
            var dali = new FakeAddressingHandler();
            manager.InitProtocol(CommType.DALI, dali);
            manager.InitProtocol(CommType.NFC, new FakeCommHandler());
            var proxy = new AddressingProxy(manager);
            var results = new BlockingCollection<Tuple<object, bool>>();
            proxy.AddressSet += (s, e) => results.Add(Tuple.Create(s, e.Result));
            var address = new DaliAddress(7);

            proxy.SetAddress(new NetworkNode(ProtocolType.DaliNetwork), address);
            proxy.SetAddress(new NetworkNode(ProtocolType.Nfc), address);

            Assert.Same(address, dali.AddressSetTo);
            Assert.Equal(Tuple.Create((object)proxy, false), Take(results));
            Assert.Equal(Tuple.Create((object)proxy, true), Take(results));
        }

        [Fact]
        public void RequestForAChannelThatWasNeverInitialisedIsAnsweredAsFailed()
        {
            var manager = FreshManager();
            CommunicationMessage answer = null;

            manager.DataContainerRead(new NetworkNode(ProtocolType.DaliNetwork), 0x21, 2, 1, m => answer = m, null);

            Assert.Equal(Result.Failure, answer?.Result);
        }

        [Fact]
        public void GroupQueryResultIsForwardedAfterACallForAChannelWithoutGrouping()
        {
            var manager = FreshManager();
            var dali = new FakeGroupingHandler();
            manager.InitProtocol(CommType.DALI, dali);
            manager.InitProtocol(CommType.NFC, new FakeCommHandler());
            var proxy = new GroupingProxy(manager);
            int forwarded = 0;
            proxy.GroupsQueried += (s, e) => forwarded++;

            proxy.QueryGroups(new NetworkNode(ProtocolType.DaliNetwork));
            proxy.QueryGroupsAllowed(new NetworkNode(ProtocolType.Nfc));
            dali.Complete();
            dali.Complete();

            Assert.Equal(1, forwarded);
        }

        [Fact]
        public void SniffingForwardsEachFrameOnceAndStopsTheSnifferOfTheProtocolLeft()
        {
            var manager = FreshManager();
            var dali = new FakeSnifferHandler();
            var nfc = new FakeSnifferHandler();
            manager.InitProtocol(CommType.DALI, dali);
            manager.InitProtocol(CommType.NFC, nfc);
            var proxy = new SniffingProxy(manager);
            int forwarded = 0;
            proxy.SniffingDataEvent += (s, e) => forwarded++;

            proxy.StartSniffing(ProtocolType.DaliNetwork);
            proxy.StopSniffing();
            proxy.StartSniffing(ProtocolType.DaliNetwork);
            dali.Frame();
            proxy.StartSniffing(ProtocolType.Nfc);
            dali.Frame();
            nfc.Frame();
            proxy.StopSniffing();

            Assert.Equal(2, forwarded);
            Assert.False(dali.Running);
            Assert.False(nfc.Running);
        }

        [Fact]
        public void TheLayerForwardsEachSniffedFrameOnceWhenSniffingIsStartedTwice()
        {
            var manager = FreshManager();
            var dali = new FakeSnifferHandler();
            manager.InitProtocol(CommType.DALI, dali);
            var layer = manager.SwitchToProtocol(CommType.DALI);
            int forwarded = 0;
            layer.SniffingDataEvent += (s, e) => forwarded++;

            layer.StartSniffing();
            layer.StartSniffing();
            dali.Frame();

            Assert.Equal(1, forwarded);
        }

        [Fact]
        public void SenderHandsMessagesOnInOrderAndAbortDropsTheWaitingOnes()
        {
            var handler = new FakeCommHandler { Gate = new ManualResetEventSlim(false) };
            var sender = new MessageSender(handler);
            for (ushort dc = 1; dc <= 4; dc++)
            {
                sender.Send(new CommunicationMessage { DC = dc });
            }
            SpinWait.SpinUntil(() => sender.MessageCount() == 3, 5000);

            sender.Abort();
            int afterAbort = sender.MessageCount();
            sender.Send(new CommunicationMessage { DC = 5 });
            handler.Gate.Set();
            SpinWait.SpinUntil(() => handler.Sent.Count == 2, 5000);
            sender.Running = false;

            Assert.Equal(0, afterAbort);
            Assert.Equal(new ushort[] { 1, 5 }, handler.Sent.Select(m => m.DC));
        }
    }
}
