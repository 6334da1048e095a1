using System;
using CommLayer;
using FeatureAloMin;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureAloMinTests
{
    public class AloMinTests
    {
        [Fact]
        public void AloMinIsSavedAndLoadedButTheDeviceBankIsUnknown()
        {
            var plugin = new global::FeatureAloMin.FeatureAloMin();
            var model = (AloMinViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(null, CommunicationManager.Instance);
            model.AloMinValue.Value = 30;

            var loaded = (AloMinViewModelData)((IFileDataHandler)handler).SetFeatureData(((IFileDataHandler)handler).GetFeatureData(true), true, true);

            Assert.Equal(30, loaded.AloMinValue.Value);
            Assert.Equal("MemoryBankWriter.MemoryBank_Dynamic", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }
    }
}
