using System;
using System.Collections.Generic;
using FeaturesHandler.FeatureFactories;
using Utility;
using Xunit;

namespace Tests.FeaturesHandlerTests
{
    public partial class FeaturesHandlerTests
    {
        /// <summary>
        /// The test's folder holds both emergency plug-ins (043 and 055); each feature id reaches its
        /// own, whose view model then ends at a hidden number of that plug-in.
        /// </summary>
        [Fact]
        public void TheDcEmergencyAndDali202FeaturesEachReachTheirOwnPlugin()
        {
            var factory = FeatureFactoryFactory.GetWorkflowFeatureFactory();

            var emergency = Assert.Throws<NotSupportedException>(() => factory.InitializeFeatures(new List<IFeatureSettings> { new FeatureSettings(FeatureSet.Emergency.FeatureId, 1) }, _device));
            var dali202 = Assert.Throws<NotSupportedException>(() => factory.InitializeFeatures(new List<IFeatureSettings> { new FeatureSettings(FeatureSet.Dali202.FeatureId, 1) }, _device));

            Assert.Equal(("FeatureEmergency", "ConstantLookup.mb(1)"), (emergency.TargetSite.DeclaringType.Assembly.GetName().Name, emergency.Message));
            Assert.Equal(("FeatureDali202", "ConstantProvider.le(4)"), (dali202.TargetSite.DeclaringType.Assembly.GetName().Name, dali202.Message));
        }
    }
}
