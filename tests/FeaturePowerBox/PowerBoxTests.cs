using System.Text;
using FeaturePowerBox;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeaturePowerBoxTests
{
    [Collection("CommunicationManager")]
    public class PowerBoxTests
    {
        [Fact]
        public void DeviceInfoIsReadFromItsBankIntoTheTemporaryModel()
        {
            var bus = new MemoryBankBus();
            var bank = new byte[256];
            Encoding.ASCII.GetBytes("V1.2.3").CopyTo(bank, 0x39);
            bus.Banks[0x5400] = bank;
            var plugin = new global::FeaturePowerBox.FeaturePowerBox();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.TempModel = (PowerBoxViewModelData)handler.Model.Clone();
            var dali = new FeatureBus(handler, bus, m => plugin.GetScript("PowerBoxScript", m));

            dali.Read();

            var data = (PowerBoxViewModelData)handler.TempModel;
            // The replies come back on their own threads, so only the last block's value, which
            // adds the row, is certain.
            Assert.Equal("V1.2.3", data.SwVersion.Value);
        }
    }
}
