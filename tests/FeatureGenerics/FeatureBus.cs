using System;
using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using Xunit;

namespace Tests.FeatureGenericsTests
{
    /// <summary>
    /// A feature's data handler driving a MemoryBankBus connected as the DALI channel of the
    /// communication manager: both nodes are the channel's root, and the written and received
    /// events are collected in Done (subscribed before the script is set, since the handler only
    /// forwards events subscribed by then). Write and Read wait for each event and assert it
    /// succeeded; Read hands each read result to HandleFeatureDataReceived.
    /// </summary>
    internal class FeatureBus
    {
        public readonly BlockingCollection<FeatureEventArgs> Done = new BlockingCollection<FeatureEventArgs>();
        private readonly FeatureDataHandlerBase _handler;

        public FeatureBus(FeatureDataHandlerBase handler, MemoryBankBus bus, Func<ICommunicationManager, IFeatureScript> script)
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, bus);
            _handler = handler;
            handler.FeatureDataWritten += (s, e) => Done.Add(e);
            handler.FeatureDataReceived += (s, e) => Done.Add(e);
            handler.ReadNode = handler.WriteNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.Script = script(manager);
        }

        public void Write(int events = 1)
        {
            _handler.WriteConfiguration();
            for (int i = 0; i < events; i++) Assert.True(Done.TryTake(out var written, 5000) && written.Result);
        }

        public void Read(int events = 1)
        {
            _handler.ReadConfiguration();
            for (int i = 0; i < events; i++)
            {
                Assert.True(Done.TryTake(out var read, 5000) && read.Result);
                _handler.HandleFeatureDataReceived(read.FeatureName);
            }
        }
    }
}
