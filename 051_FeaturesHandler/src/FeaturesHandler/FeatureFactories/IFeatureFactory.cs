using System.Collections.Generic;
using DeviceLayerInterface;
using Utility;

namespace FeaturesHandler.FeatureFactories
{
    /// <summary>
    /// Builds the feature list of a device for one application profile.
    /// </summary>
    public interface IFeatureFactory
    {
        List<IFeatureInfo> InitializeFeatures(List<IFeatureSettings> deviceFeatures, IDevice device = null);
    }
}
