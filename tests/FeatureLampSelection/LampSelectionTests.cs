using System;
using CommLayer;
using FeatureLampSelection;
using Xunit;

namespace Tests.FeatureLampSelectionTests
{
    [Collection("CommunicationManager")]
    public class LampSelectionTests
    {
        [Fact]
        public void LampViewModelsAndTheGenericScriptEndAtHiddenLampNumbers()
        {
            var lampModel = Assert.Throws<NotSupportedException>(() => new global::FeatureLampSelection.FeatureLampSelection().GetViewModel(1));
            var genericScript = Assert.Throws<NotSupportedException>(() => new FeatureGenericLampSelection().GetScript(null, CommunicationManager.Instance));

            Assert.Equal("ConstantTable.my(43)", lampModel.Message);
            Assert.Equal("ConstantTable.my(1)", genericScript.Message);
        }
    }
}
