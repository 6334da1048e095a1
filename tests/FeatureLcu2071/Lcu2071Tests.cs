using FeatureLcu2071;
using Tests.FeatureGenericsTests;
using Utility;
using Xunit;

namespace Tests.FeatureLcu2071Tests
{
    [Collection("CommunicationManager")]
    public class Lcu2071Tests
    {
        [Fact]
        public void SceneSettingsAreWrittenAsNibblesStoredAndReadBack()
        {
            var bus = new MemoryBankBus { WritesWithBank = true };
            var plugin = new global::FeatureLcu2071.FeatureLcu2071();
            var model = (Lcu2071ViewModelData)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript(FeatureSet.Lcu2071.Lcu2071Script, m));
            model.RedSceneSettings.Value = 5;
            model.PurpleSceneSettings.Value = 3;
            model.GreenSceneSettings.Value = 10;
            model.YellowSceneSettings.Value = 12;

            dali.Write();
            handler.TempModel = (Lcu2071ViewModelData)model.Clone();
            dali.Read();

            Assert.Equal(new byte[] { 0x35, 0xCA }, new[] { bus.Banks[0x6446][4], bus.Banks[0x6446][5] });
            // The values go in while the bank is open, and the store command follows them.
            byte checksum = Calculation.CalculateCheckSum(new byte[] { 1 }, new byte[] { 0x76 });
            Assert.Equal(new[] { "6446/02:55", "6446/04:35-CA", "643D/02:55", $"643D/0B:01-76-{checksum:X2}", "643D/02:FF", "6446/02:FF" }, bus.Writes);
            var temp = (Lcu2071ViewModelData)handler.TempModel;
            Assert.Equal(new byte[] { 5, 3, 10, 12 }, new[] { temp.RedSceneSettings.Value, temp.PurpleSceneSettings.Value, temp.GreenSceneSettings.Value, temp.YellowSceneSettings.Value });
        }
    }
}
