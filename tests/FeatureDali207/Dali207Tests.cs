using FeatureDali207;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureDali207Tests
{
    [Collection("CommunicationManager")]
    public class Dali207Tests
    {
        [Fact]
        public void FastFadeTimeAndDimmingCurveAreWrittenAndReadBack()
        {
            var plugin = new global::FeatureDali207.FeatureDali207();
            var model = (Dali207ViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, new MemoryBankBus(), m => plugin.GetScript("Dali207ScriptV1", m));
            model.FastFadeTime.Value = 7;
            model.DimmingCurve.Value = 1;

            handler.WriteConfiguration();
            Assert.True(dali.Done.TryTake(out _, 5000));
            handler.TempModel = (Dali207ViewModelData)model.Clone();
            ((Dali207ViewModelData)handler.TempModel).FastFadeTime.Value = 0;
            dali.Read();

            Assert.Equal(7, ((Dali207ViewModelData)handler.TempModel).FastFadeTime.Value);
            Assert.Equal(1, ((Dali207ViewModelData)handler.TempModel).DimmingCurve.Value);
        }
    }
}
