using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ScriptTypes;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureCloTests
{
    [Collection("CommunicationManager")]
    public class CloTests
    {
        [Fact]
        public void TheCloViewModelEndsAtItsHiddenBurningHoursDefault()
        {
            var error = Assert.Throws<NotSupportedException>(() => new global::FeatureClo.FeatureClo().GetViewModel(1, null, null));

            Assert.Equal("NumericConstants.mx(9)", error.Message);
        }

        [Fact]
        public void TheCloHidScriptServedForWriteReachesItsUnknownBank()
        {
            var plugin = new FeatureCloHid();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1, null, null), null);
            handler.Script = plugin.GetScript(Scripts.Write, CommunicationManager.Instance);

            Assert.Equal("CloHidScript2.FEATURE_MB", Assert.Throws<NotSupportedException>(() => handler.ReadEnabled()).Message);
        }

        [Fact]
        public void TheEnabledFlagIsKeptWhenLoadingItIsNotAllowed()
        {
            var plugin = new FeatureCloHid();
            var model = plugin.GetViewModel(1, null, null);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model, null);
            model.FeatureEnabled = true;
            var saved = handler.GetFeatureData(true);
            model.FeatureEnabled = false;

            Assert.False(handler.SetFeatureData(saved, false, true).FeatureEnabled);
        }

        [Theory]
        [InlineData("Write", (ushort)0xCB6E, 4)]
        [InlineData("Execute", (ushort)25604, 5)]
        public void TheScheduleIsReadFromItsBank(string scriptId, ushort bank, int address)
        {
            var bus = new MemoryBankBus();
            bus.Banks[bank] = new byte[256];
            bus.Banks[bank][address + 2] = 5;
            bus.Banks[bank][address + 3] = 7;
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, bus);
            var script = (CloScript)new global::FeatureClo.FeatureClo().GetScript(scriptId, manager);
            var received = new BlockingCollection<FeatureEventArgs>();
            script.FeatureReceived += (s, e) => received.Add(e);

            script.ReadValues(manager.GetNetworkLayout(CommType.DALI).Root);

            Assert.True(received.TryTake(out var read, 5000) && read.Result);
            DataTable values = script.GetData(read.FeatureName);
            Assert.Equal(new object[] { 5, 7 }, values.Rows[1].ItemArray);
        }

        [Fact]
        public void AStepTimeTheScheduleByteCannotHoldIsRefusedAsOutOfRange()
        {
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            manager.InitProtocol(CommType.DALI, new MemoryBankBus());
            var script = (CloScript)new global::FeatureClo.FeatureClo().GetScript(Scripts.Execute, manager);

            Assert.Throws<ArgumentException>(() => script.WriteValues(new List<CloScene> { new CloScene(300, 5) }, manager.GetNetworkLayout(CommType.DALI).Root));
        }

        [Fact]
        public void ALinearScheduleIsBuiltFromItsScenes()
        {
            var schedule = CloUtility.GetLineairSchedule(1, 100, 100, 2, 10, 100, 50);

            Assert.Equal(new[] { 0, 50 }, new[] { schedule.Parameters[0].WorkingHours.Value, schedule.Parameters[1].WorkingHours.Value });
            Assert.Equal(new[] { 10, 100 }, new[] { schedule.Parameters[0].DimLevel.Value, schedule.Parameters[1].DimLevel.Value });
        }
    }
}
