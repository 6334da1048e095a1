using System;
using FeatureClo;
using FeatureCloDualChannel;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureCloDualChannelTests
{
    [Collection("CommunicationManager")]
    public class CloDualChannelTests
    {
        [Fact]
        public void TheEnabledFlagIsWrittenAndReadBackButTheScheduleSizeIsUnknown()
        {
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureCloDualChannel.FeatureCloDualChannel();
            var model = (CloDualChannelViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("V1", m));
            model.FeatureEnabled = true;

            handler.WriteEnabled();
            Assert.True(dali.Done.TryTake(out _, 5000));
            handler.TempModel = (CloDualChannelViewModelData)model.Clone();
            handler.TempModel.FeatureEnabled = false;
            handler.ReadEnabled();
            Assert.True(dali.Done.TryTake(out var read, 5000) && read.Result);
            handler.HandleFeatureDataReceived(read.FeatureName);

            Assert.Equal(new[] { "02:55", "04:01", "02:FF" }, bus.Writes);
            Assert.True(handler.TempModel.FeatureEnabled);
            Assert.Equal("FeatureCloScript.NUMBER_SUB_CHANNELS", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }

        [Fact]
        public void ADeviceModelWithAnotherScheduleIsNotEqualButOneWithPaddingIs()
        {
            var plugin = new global::FeatureCloDualChannel.FeatureCloDualChannel();
            var model = (CloDualChannelViewModelData)plugin.GetViewModel(1);
            var read = (CloDualChannelViewModelData)plugin.GetViewModel(1);
            model.NewSchedule(3, 50, 100, 80);
            read.NewSchedule(3, 60, 100, 80);

            Assert.False(model.EqualsViewModelFromDevice(read, true, true));

            read.NewSchedule(3, 50, 100, 80);
            read.ChannelOneSchedule.Parameters.Add(new CLOScene(read.ChannelOneSchedule.Parameters[2], read.StepValue));

            Assert.True(model.EqualsViewModelFromDevice(read, true, true));
        }
    }
}
