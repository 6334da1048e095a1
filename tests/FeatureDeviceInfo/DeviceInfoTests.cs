using System;
using CommLayer;
using FeatureDeviceInfo;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureDeviceInfoTests
{
    public class DeviceInfoTests
    {
        [Fact]
        public void TextsAreSavedAndLoadedAndAnOrderCodeWithLettersIsInvalid()
        {
            var plugin = new global::FeatureDeviceInfo.FeatureDeviceInfo();
            var model = (DeviceInfoViewModel)plugin.GetViewModel(1);
            var handler = (IFileDataHandler)plugin.GetDataHandler(model);
            model.DeviceLabel.Value = "Hall 3";
            model.OrderCode.Value = "1234";

            var loaded = (DeviceInfoViewModelData)handler.SetFeatureData(handler.GetFeatureData(true), true, true);
            loaded.OrderCode.Value = "12A4";
            loaded.Validate();

            Assert.Equal("Hall 3", loaded.DeviceLabel.Value);
            Assert.False(loaded.OrderCode.IsValid);
        }

        [Fact]
        public void ReadingTheDeviceEndsAtTheUnknownBank()
        {
            var plugin = new global::FeatureDeviceInfo.FeatureDeviceInfo();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript("bs.nf(14564)", CommunicationManager.Instance);

            Assert.Equal("QuerySerialNumberScript.FEATURE_MB", Assert.Throws<NotSupportedException>(() => handler.ReadConfiguration()).Message);
        }
    }
}
