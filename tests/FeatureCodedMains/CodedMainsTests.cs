using System;
using Xunit;

namespace Tests.FeatureCodedMainsTests
{
    public class CodedMainsTests
    {
        [Fact]
        public void TheViewModelEndsAtAHiddenConstant()
        {
            var plugin = new global::FeatureCodedMains.FeatureCodedMains();

            var error = Assert.Throws<NotSupportedException>(() => plugin.GetViewModel(1));

            Assert.Equal("ConstantTable.nd(26)", error.Message);
        }
    }
}
