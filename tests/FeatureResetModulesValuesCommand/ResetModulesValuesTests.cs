using System;
using CommLayer;
using Utility;
using Xunit;

namespace Tests.FeatureResetModulesValuesCommandTests
{
    [Collection("CommunicationManager")]
    public class ResetModulesValuesTests
    {
        [Fact]
        public void WritingTheResetFrameEndsAtTheUnnumberedBank()
        {
            var plugin = new global::FeatureResetModulesValuesCommand.FeatureResetModulesValuesCommand();
            var handler = plugin.GetDataHandler(plugin.GetViewModel(1));
            handler.Script = plugin.GetScript(FeatureSet.ResetModulesValuesCommand.ScriptId, CommunicationManager.Instance);

            var error = Assert.Throws<NotSupportedException>(() => handler.WriteConfiguration());

            Assert.Equal("DP15_Parameters.Bank_Num", error.Message);
        }
    }
}
