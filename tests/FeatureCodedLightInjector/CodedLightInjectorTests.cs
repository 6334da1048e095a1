using System;
using CommLayer;
using FeatureCodedLightInjector;
using FeatureGenerics.DataHandler;
using Xunit;

namespace Tests.FeatureCodedLightInjectorTests
{
    public class CodedLightInjectorTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedButWritingEndsAtTheHiddenBank()
        {
            var plugin = new global::FeatureCodedLightInjector.FeatureCodedLightInjector();
            var model = (CodedLightInjectorViewModel)plugin.GetViewModel(1);
            var handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(null, CommunicationManager.Instance);
            model.SymbolRate.Value = 1200;
            model.CodedLightData.Value = "0A1B";

            var loaded = (CodedLightInjectorViewModelData)((IFileDataHandler)handler).SetFeatureData(((IFileDataHandler)handler).GetFeatureData(true), true, true);

            Assert.Equal(1200, loaded.SymbolRate.Value);
            Assert.Equal("0A1B", loaded.CodedLightData.Value);
            Assert.StartsWith("ConstantTable.pk(", Assert.Throws<NotSupportedException>(() => handler.WriteConfiguration()).Message);
        }
    }
}
