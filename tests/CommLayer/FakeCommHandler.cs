using System;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Tests.FeatureGenericsTests;
using Utility.EventArgs;

#pragma warning disable CS0067 // events of the interface the tests do not raise
namespace Tests.CommLayerTests
{
    /// <summary>
    /// Test double of a channel's handler: answers every message at once (DC/command echoed in the
    /// data), or after Gate opens, and records what it was sent.
    /// </summary>
    internal class FakeCommHandler : MemoryBankBus
    {
        public ManualResetEventSlim Gate = new ManualResetEventSlim(true);
        public ItemValue[] Ports = new ItemValue[0];
        public bool Detected;

        public override void Send(CommunicationMessage message)
        {
            Gate.Wait(5000);
            Sent.Add(message);
            message.Data = new[] { (byte)(message.Cmd?[0] ?? message.DC) };
            message.Result = Result.OK;
            Reply(message);
        }

        public override bool IsUsbInterfaceDetected() => Detected;
        public override ItemValue[] GetConnectedPorts() => Ports;
        public override bool FindSelectedPort(string selectedPort, string selectedInterface) => selectedInterface == "Saved" && selectedPort == "COM9";
        public override ItemValue GetFirstConnectedInterface() => new ItemValue { Name = "First" };
        public override ItemValue GetPortOfFirstConnectedInterface() => Ports[0];
    }

    /// <summary>A handler that can also set addresses; it reports each request as done at once.</summary>
    internal class FakeAddressingHandler : FakeCommHandler, IAddressing
    {
        public NetworkAddress AddressSetTo;
        public event EventHandler<ResultEventArgs> AllAddressesReset;
        public event EventHandler<ResultEventArgs> AddressReset;
        public event EventHandler<ResultEventArgs> AddressSet;

        public void ResetAllAddresses(NetworkNode rootNode) { }
        public void ResetAddress(NetworkNode nodeToReset) { }

        public void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet)
        {
            AddressSetTo = addressToSet;
            AddressSet?.Invoke(this, new ResultEventArgs(false, null, null));
        }
    }

    /// <summary>A handler that can group; a query stays pending until Complete raises GroupsQueried.</summary>
    internal class FakeGroupingHandler : FakeCommHandler, IGrouping
    {
        public event EventHandler<ResultEventArgs> GroupsQueried;
        public event EventHandler<ResultEventArgs> DeviceAddedToGroup;
        public event EventHandler<ResultEventArgs> DeviceRemovedFromGroup;
        public event EventHandler<ResultEventArgs> GroupRemoved;

        public void Complete() => GroupsQueried?.Invoke(this, new ResultEventArgs(true, null, null));
        public bool QueryGroupsAllowed(NetworkNode node) => true;
        public bool QueryGroups(NetworkNode node) => true;
        public bool AddToNewGroup(NetworkNode network, NetworkNode device, GroupType type) => true;
        public bool AddToGroup(NetworkNode device, NetworkNode group) => true;
        public bool RemoveFromGroup(NetworkNode node, NetworkNode group) => true;
        public bool MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup) => true;
        public bool RemoveGroup(NetworkNode network, NetworkNode group) => true;
        public void ClearGroups(NetworkNode network) { }
    }

    /// <summary>A handler that can sniff and says so; Frame raises one sniffed frame.</summary>
    internal class FakeSnifferHandler : FakeCommHandler, ICommHandler, ISniffer
    {
        public bool Running;
        public new bool SniffingAvailable => true;
        public event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        public void StartSniffer() => Running = true;
        public void StopSniffer() => Running = false;
        public void Frame() => SniffingDataEvent?.Invoke(this, new SniffingDataEventArgs());
    }
}
