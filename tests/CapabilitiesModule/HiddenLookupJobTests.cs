using System;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Xunit;

namespace Tests.CapabilitiesModuleTests
{
    /// <summary>The jobs that reach a hidden constant end with its lookup's message.</summary>
    [Collection("CommunicationManager")]
    public class HiddenLookupJobTests
    {
        [Fact]
        public void ReadingTheCapabilitiesOfANodeEndsAtTheHiddenModeConstant()
        {
            var facade = new CapabilitiesFacade(new DeviceNode(ProtocolType.DaliNetwork), new DeviceProperties(), CommunicationManager.Instance);

            Assert.Equal("ConstantTable.GetValue(5)", Assert.Throws<NotSupportedException>(() => facade.Initialize(ReadWriteStatus.Read)).Message);
        }

        [Fact]
        public void ListingTheSupportedSubCapabilitiesEndsAtTheHiddenLayoutTable()
        {
            var facade = new CapabilitiesFacade(new DeviceNode(ProtocolType.DaliNetwork), new DeviceProperties(), CommunicationManager.Instance);

            Assert.Equal("ConstantTable.Get(38)", Assert.Throws<NotSupportedException>(() => facade.GetAllSupportedSubCapabilities()).Message);
        }

        [Fact]
        public void ReadingTheAccessMechanismEndsAtTheHiddenReplyMask()
        {
            var (bus, node) = AccessControlTests.DaliBus();
            bus.Answer = false;
            new AccessMechanismReader(CommunicationManager.Instance).ReadAccessMechanism(node);
            Assert.True(bus.Sent.TryTake(out var request, 5000), "no request sent");
            request.Result = Result.OK;
            request.Data = new byte[] { 1 };

            Assert.Equal("ConstantTable.aaw(2)", Assert.Throws<NotSupportedException>(() => CommunicationManager.Instance.Collector.MessageReceived(request)).Message);
        }

        [Fact]
        public void CapabilityTablesEndAtTheHiddenNumbersOfTheirFirstGroup()
        {
            Assert.Empty(new NullCapabilityProvider().GetItems());
            Assert.Equal("ConstantTable.Get(10)", Assert.Throws<NotSupportedException>(() => new SecondaryCapabilities().GetItems()).Message);
            Assert.Equal("ConstantTable.Get(31)", Assert.Throws<NotSupportedException>(() => new SecondaryCapabilities().GetRecords()).Message);
            Assert.Equal("ConstantTable.Get(10)", Assert.Throws<NotSupportedException>(() => new ReducedCatalog().GetItems()).Message);
        }
    }
}
