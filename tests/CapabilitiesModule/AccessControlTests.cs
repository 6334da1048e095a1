using System;
using System.Collections.Concurrent;
using System.Linq;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Tests.FeatureGenericsTests;
using Xunit;

#pragma warning disable CS0618 // SetCommunicationManagerInstance is kept for tests
namespace Tests.CapabilitiesModuleTests
{
    [Collection("CommunicationManager")]
    public class AccessControlTests
    {
        internal static (MemoryBankBus, DeviceNode) DaliBus()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            bus.Banks[0xC802] = new byte[4 + 256]; // the password is written as a whole 256-byte buffer from address 4
            manager.InitProtocol(CommType.DALI, bus);
            AccessControl.SetCommunicationManagerInstance(manager);
            AccessControl.Levels = null;
            AccessControl.LevelsByName = null;
            return (bus, new DeviceNode(ProtocolType.DaliNetwork) { Address = new DaliAddress(5) });
        }

        [Fact]
        public void SettingAndResettingALevelUnlocksAndRelocksTheNode()
        {
            var (bus, node) = DaliBus();
            AccessControl.AddLevel(new AccessLevel(2, "AfterSale", new SimpleAccessLevelPassword(1, 2, 3, 4, 5, 6, 7), false));
            var done = new BlockingCollection<NetworkNode>();
            EventHandler<AccessLevelSetEventArgs> onSet = (s, e) => done.Add(e.NetworkNode);
            AccessControl.AccessLevelSet += onSet;
            try
            {
                AccessControl.SetAccessLevel("AfterSale", node);
                Assert.True(done.TryTake(out var unlocked, 5000), "no AccessLevelSet after setting");
                AccessControl.ResetAccessLevel(node);
                Assert.True(done.TryTake(out var relocked, 5000), "no AccessLevelSet after resetting");

                var sent = bus.Sent.ToArray();
                Assert.Same(node, unlocked);
                Assert.Same(node, relocked);
                Assert.Equal(new byte[] { 2, 4, 0x0C, 0x0D, 2, 2, 4, 0x0C, 0x0D, 2 }, sent.Select(m => m.Addr));
                Assert.All(sent, m => Assert.Equal((ushort)0xC802, m.DC));
                Assert.Equal(new byte[] { 0x55 }, sent[0].Data);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 2 }, sent[1].Data.Skip(0x19).Take(8));
                Assert.Equal(225, sent[3].Data[0]); // 0 - (1 + ... + 7) - level 2 - command 1, modulo 256
                Assert.Equal(new byte[] { 0 }, sent[4].Data);
                Assert.Equal(0xFF, sent[6].Data[0x20]);
            }
            finally
            {
                AccessControl.AccessLevelSet -= onSet;
            }
        }

        [Fact]
        public void UnknownNamesAnswerAtOnceAndClearingKeepsTheDeviceLevels()
        {
            var (bus, node) = DaliBus();
            AccessControl.AddLevel(new AccessLevel(3, "Custom", new SimpleAccessLevelPassword(new byte[7]), true));
            AccessControl.AddLevel(new AccessLevel(1, "User", new SimpleAccessLevelPassword(new byte[7]), false));
            NetworkNode answered = null;
            EventHandler<AccessLevelSetEventArgs> onSet = (s, e) => answered = e.NetworkNode;
            AccessControl.AccessLevelSet += onSet;
            AccessControl.SetAccessLevel("Nobody", node);
            AccessControl.AccessLevelSet -= onSet;
            AccessControl.ClearAccessLevels();

            Assert.Same(node, answered);
            Assert.Empty(bus.Sent);
            Assert.Equal(new[] { 1, 0xFF }, AccessControl.Levels.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "User" }, AccessControl.LevelsByName.Keys);
        }

        [Fact]
        public void PasswordsMustHaveTheLengthOfTheirKind()
        {
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, new ExtendedAccessLevelPassword("1:2:3:250").PasswordBytes);
            Assert.Throws<ArgumentException>(() => new SimpleAccessLevelPassword(1, 2, 3, 4));
        }
    }
}
