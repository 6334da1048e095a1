using System.Collections.Concurrent;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureLineSwitch;
using Tests.FeatureGenericsTests;
using Xunit;

namespace Tests.FeatureLineSwitchTests
{
    [Collection("CommunicationManager")]
    public class LineSwitchTests
    {
        [Fact]
        public void LevelsAreReadFromTheDeviceAndKeptApartInTheFile()
        {
            var plugin = new global::FeatureLineSwitch.FeatureLineSwitch();
            var viewModel = (LineSwitchViewModel)plugin.GetViewModel(1, null, null);
            var handler = plugin.GetDataHandler(viewModel, null);
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            // Active level 3 (scaled by 254), inactive level 4, inverse polarity: high 4, low 3.
            bus.Banks[0x6405] = new byte[256];
            bus.Banks[0x6405][4] = 3 * 254 >> 8; bus.Banks[0x6405][5] = 3 * 254 & 0xFF;
            bus.Banks[0x6405][6] = 4 * 254 >> 8; bus.Banks[0x6405][7] = 4 * 254 & 0xFF;
            bus.Banks[0x6405][8] = 1;
            bus.Failing.Add(0); // the minimum level query fails: the script reads it from its bank instead
            var received = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataReceived += (s, e) => received.Add(e);
            handler.ReadNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.Script = plugin.GetScript(Utility.ScriptName.LineSwitchReadScript, manager);
            handler.TempModel = (LineSwitchViewModelData)viewModel.Clone();

            handler.ReadConfiguration();
            FeatureEventArgs values;
            do Assert.True(received.TryTake(out values, 5000)); while (values.FeatureName != "Values");
            handler.HandleFeatureDataReceived(values.FeatureName);
            var read = (LineSwitchViewModelData)handler.TempModel;
            viewModel.HighVoltageLevel.Value = read.HighVoltageLevel.Value;
            viewModel.LowVoltageLevel.Value = read.LowVoltageLevel.Value;
            var file = (IFileDataHandler)handler;
            var loaded = (LineSwitchViewModelData)file.SetFeatureData(file.GetFeatureData(true), true, true);

            Assert.Equal(new[] { 4, 3 }, new[] { read.HighVoltageLevel.Value, read.LowVoltageLevel.Value });
            Assert.Equal(new[] { 4, 3 }, new[] { loaded.HighVoltageLevel.Value, loaded.LowVoltageLevel.Value });
        }

        [Fact]
        public void AMinimumLevelThatCannotBeReadStoresNoValue()
        {
            var plugin = new global::FeatureLineSwitch.FeatureLineSwitch();
            var viewModel = (LineSwitchViewModel)plugin.GetViewModel(1, null, null);
            var handler = plugin.GetDataHandler(viewModel, null);
            var manager = CommunicationManager.Instance;
            manager.StopServices();
            var bus = new MemoryBankBus();
            manager.InitProtocol(CommType.DALI, bus);
            bus.Banks[0x6432] = new byte[256];
            bus.Banks[0x6432][65] = 7;
            bus.Failing.Add(0); // the minimum level query fails
            bus.Failing.Add(0x6432); // and so does the read from its bank
            var received = new BlockingCollection<FeatureEventArgs>();
            handler.FeatureDataReceived += (s, e) => received.Add(e);
            handler.ReadNode = manager.GetNetworkLayout(CommType.DALI).Root;
            handler.Script = plugin.GetScript(Utility.ScriptName.LineSwitchReadScript, manager);
            handler.TempModel = (LineSwitchViewModelData)viewModel.Clone();

            handler.ReadConfiguration();
            FeatureEventArgs minDimLevel;
            do Assert.True(received.TryTake(out minDimLevel, 5000)); while (minDimLevel.FeatureName != "MinDimLevel");

            Assert.False(minDimLevel.Result);
            Assert.Equal(0, handler.Script.GetData("MinDimLevel").Rows.Count);
        }
    }
}
