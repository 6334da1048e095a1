using FeatureGenerics.DataHandler;
using FeatureLcu2070;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureLcu2070Tests
{
    [Collection("CommunicationManager")]
    public class Lcu2070Tests
    {
        [Fact]
        public void GroupSettingsAreWrittenAndStoredAndReadBackFromTheDevice()
        {
            var bus = new MemoryBankBus { WritesWithBank = true };
            var plugin = new global::FeatureLcu2070.FeatureLcu2070();
            var model = (Lcu2070ViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("Lcu2070FeatureScript", m));
            model.RedGroupSettings.Value = 1;
            model.GreenGroupSettings.Value = 7;
            model.YellowGroupSettings.Value = 9;

            dali.Write();
            bus.Banks[0x6445] = new byte[] { 0, 0, 4, 3, 0, 2, 9, 0 };
            handler.TempModel = (Lcu2070ViewModelData)model.Clone();
            dali.Read();

            // Green 7 is no option and was corrected to 0; the store command follows the values.
            byte checksum = Utility.Calculation.CalculateCheckSum(new byte[] { 1 }, new byte[] { 0x75 });
            Assert.Equal(new[] { "6445/02:55", "6445/02:01-00-00-00-09", "643D/02:55", $"643D/0B:01-75-{checksum:X2}", "643D/02:FF", "6445/02:FF" }, bus.Writes);
            var temp = (Lcu2070ViewModelData)handler.TempModel;
            Assert.Equal(new byte[] { 4, 3, 2, 9 }, new[] { temp.RedGroupSettings.Value, temp.PurpleGroupSettings.Value, temp.GreenGroupSettings.Value, temp.YellowGroupSettings.Value });
        }
    }
}
