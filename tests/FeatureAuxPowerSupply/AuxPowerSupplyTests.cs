using System;
using CommLayer;
using FeatureAuxPowerSupply;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureAuxPowerSupplyTests
{
    public class AuxPowerSupplyTests
    {
        [Fact]
        public void SettingIsSavedAndLoadedButTheDeviceBankIsUnknown()
        {
            var plugin = new global::FeatureAuxPowerSupply.FeatureAuxPowerSupply();
            var model = (AuxPowerSupplyViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(null, CommunicationManager.Instance);
            model.AuxSupplyVoltage.Value = (byte)AuxPower.VoltageList.Disable;

            var loaded = (AuxPowerSupplyViewModelData)((IFileDataHandler)handler).SetFeatureData(((IFileDataHandler)handler).GetFeatureData(true), true, true);

            Assert.Equal((byte)AuxPower.VoltageList.Disable, loaded.AuxSupplyVoltage.Value);
            Assert.Equal("MEMORY_BANKS.UNCOMMITTED_MEMORY_CONTROL_AND_STATUS", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }
    }
}
