using System;
using System.ComponentModel;
using System.Linq;
using NetworkLayout;
using Xunit;

namespace Tests.NetworkLayoutTests
{
    public class NetworkTreeTests
    {
        [Fact]
        public void TreeRaisesChangesOfChildrenAndSelection()
        {
            var layout = new global::NetworkLayout.NetworkLayout(ProtocolType.DALI);
            var device = new DeviceNode(ProtocolType.Dali) { Name = "Lamp", Address = new DaliAddress(5) };
            int changes = 0, selections = 0;
            layout.Root.NodeChanged += (s, e) => changes++;
            layout.SelectedNodeChanged += (s, e) => selections++;

            layout.Root.AddNode(device);
            device.Version = "1.0";
            ((DaliAddress)device.Address).Address = 6;
            layout.SelectedNode = device;
            layout.SelectedNode = device;

            Assert.Equal(3, changes);
            Assert.Equal(1, selections);
            Assert.Same(device, layout.Root.Nodes.Single());
            Assert.Equal("6(Lamp v:1.0)", device.ToString());
        }

        [Fact]
        public void DetachedChildrenGroupsAndOldAddressesNoLongerNotify()
        {
            var root = new NetworkNode(ProtocolType.DALI);
            var child = new NetworkNode(ProtocolType.DALI);
            var group = new NetworkNode(ProtocolType.DALI);
            var oldAddress = new DaliAddress(1);
            child.Address = oldAddress;
            root.AddNode(child);
            root.AddGroup(group);
            int changes = 0;
            root.NodeChanged += (s, e) => changes++;

            child.Address = new DaliAddress(2);
            oldAddress.Address = 3;
            root.RemoveNode(child);
            child.Name = "x";
            group.Name = "g";
            root.ClearGroups();
            group.Name = "h";

            Assert.Equal(4, changes);
            Assert.False(root.HasNodes || root.HasGroups);
        }

        [Fact]
        public void SuspendedNodeDropsChangesAndResumeFiresOnce()
        {
            var root = new NetworkNode(ProtocolType.DALI);
            int changes = 0;
            root.NodeChanged += (s, e) => changes++;

            root.SuspendEvents();
            root.Name = "a";
            root.State = NetworkState.Offline;
            root.ResumeEvents();

            Assert.Equal(1, changes);
        }
    }

    public class DeviceNodeTests
    {
        [Fact]
        public void DevicesDifferingOnlyByAddressAreEqual()
        {
            var a = new DeviceNode(ProtocolType.DALI) { Name = "Lamp", Version = "1.0", Address = new DaliAddress(1) };
            var b = new DeviceNode(ProtocolType.DaliNetwork) { Name = "Lamp", Version = "1.0", Address = new DaliAddress(2) };
            var other = new DeviceNode(ProtocolType.DALI) { Name = "Lamp", Version = "2.0" };
            a.NameRead = true;

            Assert.True(a.IsEqual(b));
            Assert.False(a.IsEqual(other));
            Assert.False(a.IsEqual(new NetworkNode(ProtocolType.DALI) { Name = "Lamp" }));
            Assert.False(a.IsIdentificationDone);
            Assert.Equal("Lamp v:2.0", other.ToString());
        }
    }

    public class AddressTests
    {
        [Fact]
        public void FactoryCreatesDaliAddressesThatCompareAndSort()
        {
            var shortAddress = NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.ShortDevice, "5");
            var group3 = NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.Group, "3");
            var group0 = NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.Group);
            var broadcast = NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.Broadcast);

            Assert.Equal(new DaliAddress(5), shortAddress);
            Assert.Equal(67, ((DaliAddress)group3).Address);
            Assert.Equal(64, ((DaliAddress)group0).Address);
            Assert.Equal("Group 3", group3.ToString());
            Assert.Equal("Broadcast", broadcast.ToString());
            var sorted = new[] { group3, shortAddress, broadcast }.OrderBy(a => a).ToArray();
            Assert.Equal(new[] { broadcast, shortAddress, group3 }, sorted);
        }

        [Fact]
        public void FactoryRejectsBadTextAndUnsupportedKinds()
        {
            Assert.Throws<FormatException>(() => NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.ShortDevice, "abc"));
            Assert.Throws<OverflowException>(() => NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.ShortDevice, "256"));
            Assert.Throws<InvalidEnumArgumentException>(() => NetworkAddressFactory.Create(ProtocolType.DALI, AddressType.None));
            Assert.Throws<InvalidEnumArgumentException>(() => NetworkAddressFactory.Create(ProtocolType.DMX, AddressType.Group));
            Assert.Throws<InvalidEnumArgumentException>(() => NetworkAddressFactory.Create(ProtocolType.Nfc, AddressType.Broadcast));
        }

        [Fact]
        public void DmxAddressesValidateAndSortBroadcastFirst()
        {
            var broadcast = NetworkAddressFactory.Create(ProtocolType.DmxNetwork, AddressType.Broadcast);
            var device = new DMXAddress("01:02:03:04:05:0a");

            Assert.Equal("Broadcast", broadcast.ToString());
            Assert.Equal(1, device.CompareTo(broadcast));
            Assert.Equal(-1, broadcast.CompareTo(device));
            Assert.Equal(new DMXAddress("01:02:03:04:05:0a"), device);
            Assert.Throws<ArgumentException>(() => new DMXAddress("01:02:03:04:05"));
            Assert.Throws<ArgumentException>(() => device.Address = "01:02:03:04:05:100");
            Assert.Equal("01:02:03:04:05:0a", device.Address);
        }

        [Fact]
        public void ZigbeeAndNullAddressesCompare()
        {
            var device = new ZigbeeDeviceAddress(0x1a62, 0x10);
            var samePan = new ZigbeeDeviceAddress(0x1a62, 0x10);
            var otherPan = new ZigbeeDeviceAddress(0x1a63, 0x10);

            Assert.True(device.Equals(samePan));
            Assert.False(device.Equals(otherPan));
            Assert.Equal("N1a62", device.NetworkAddress.ToString());
            Assert.Equal(-1, new ZigbeeNetworkAddress(1).CompareTo(new ZigbeeNetworkAddress(2)));
            Assert.Equal(0, new NullAddress().CompareTo(device));
            Assert.Equal(string.Empty, new NullAddress().ToString());
        }
    }

    public class NodePropertiesTests
    {
        [Fact]
        public void DeviceNodePropertiesHoldNameVersionAndTwelveNumberedCode()
        {
            var device = new DeviceNode(ProtocolType.DALI) { Name = "Lamp", Version = "1.0" };
            device.NodeInfo = new DefaultNodeInfo { TwelveNumberedCode = new byte[] { 0x12, 0xAB } };

            var table = device.GetProperties();

            Assert.Equal(2, table.Columns.Count);
            Assert.Equal(new[] { "Lamp", "1.0", "12AB" }, table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r[1]));
        }

        [Fact]
        public void DeviceWithoutCodeGetsOnlyNameAndVersion()
        {
            var device = new DeviceNode(ProtocolType.DALI) { Name = "Lamp", Version = "1.0", NodeInfo = new DefaultNodeInfo() };

            Assert.Equal(2, device.GetProperties().Rows.Count);
        }

        [Fact]
        public void DaliNodeInfoShowsVersionsOrNotAvailable()
        {
            var info = new DaliNodeInfo { SupportedDaliVersionMajor = 2, SupportedDaliVersionMinor = 1, HardwareVersionMajor = 3, DeviceIdentifier = "ID-1" };
            var node = new NetworkNode(ProtocolType.DALI) { Name = "Gear", NodeInfo = info };

            var values = info.GetProperties().Rows.Cast<System.Data.DataRow>().Select(r => (string)r[1]).ToArray();

            Assert.Equal(new[] { "2.1", "Not available", string.Empty, "ID-1" }, values);
            Assert.Equal("Gear", node.GetProperties().Rows[0][1]);
            info.SupportedDaliVersionMajor = 0xFF;
            Assert.Equal("Unknown", info.GetProperties().Rows[0][1]);
        }

        [Fact]
        public void DaliDevicePropertiesMergeIntoPropertyAndValueColumns()
        {
            var device = new DeviceNode(ProtocolType.DALI) { Name = "Lamp", Version = "1.0", NodeInfo = new DaliNodeInfo { SupportedDaliVersionMajor = 1, DeviceIdentifier = "ID-1" } };

            var table = device.GetProperties();

            Assert.Equal(2, table.Columns.Count);
            Assert.Equal(new[] { "Lamp", "1.0", "1", "Not available", string.Empty, "ID-1" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r[1] as string));
        }
    }
}
