using FeatureDwellTime;
using FeatureGenerics.DataHandler;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureDwellTimeTests
{
    [Collection("CommunicationManager")]
    public class DwellTimeTests
    {
        [Fact]
        public void FlagsWrittenToTheirBanksAreReadBackIntoTheTemporaryModel()
        {
            var bus = new MemoryBankBus();
            var plugin = new global::FeatureDwellTime.FeatureDwellTime();
            var model = (DwellTimeViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript(global::FeatureDwellTime.FeatureDwellTime.ScriptId, m));
            model.Active.Value = true;
            model.Enabled.Value = false;

            dali.Write(2);
            handler.TempModel = (DwellTimeViewModelData)model.Clone();
            ((DwellTimeViewModelData)handler.TempModel).Active.Value = false;
            ((DwellTimeViewModelData)handler.TempModel).Enabled.Value = true;
            dali.Read(2);

            Assert.Equal(1, bus.Banks[0x9000][4]);
            Assert.Equal(0, bus.Banks[0x9100][4]);
            Assert.True(((DwellTimeViewModelData)handler.TempModel).Active.Value);
            Assert.False(((DwellTimeViewModelData)handler.TempModel).Enabled.Value);
        }

        [Fact]
        public void SavedFlagsAreLoadedIntoACopy()
        {
            var plugin = new global::FeatureDwellTime.FeatureDwellTime();
            var model = (DwellTimeViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.Active.Value = true;

            FeatureData saved = handler.GetFeatureData(true);
            model.Active.Value = false;
            var loaded = (DwellTimeViewModelData)handler.SetFeatureData(saved, true, true);

            Assert.True(loaded.Active.Value);
            Assert.False(model.Active.Value);
        }
    }
}
