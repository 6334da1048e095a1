using System;
using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureWelvilor;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureWelvilorTests
{
    public class WelvilorTests
    {
        [Fact]
        public void EnablingThePasswordEndsAtTheHiddenReservedValue()
        {
            var plugin = new global::FeatureWelvilor.FeatureWelvilor();
            var viewModel = plugin.GetViewModel(1);

            var error = Assert.Throws<NotSupportedException>(() => viewModel.FeatureEnabled = true);

            Assert.Equal("ConstantTable.pr(16)", error.Message);
        }
    }

    [Collection("CommunicationManager")]
    public class WelvilorScriptTests
    {
        [Fact]
        public void AFailedReadOfTheEnabledFeaturesAddsNoRow()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            bus.Failing.Add(0x2B00);
            var script = (WelvilorScriptV2)new global::FeatureWelvilor.FeatureWelvilor().GetScript("FPGA-VTM2-V10", manager);
            var received = new BlockingCollection<FeatureEventArgs>();
            script.FeatureReceived += (s, e) => received.Add(e);

            script.ReadEnabledFeatures(manager.GetNetworkLayout(CommType.DALI).Root);

            Assert.True(received.TryTake(out var read, 5000));
            Assert.False(read.Result);
            Assert.Equal(0, script.GetData("EnabledFeatures").Rows.Count);
        }
    }
}
