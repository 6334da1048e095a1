using System.Collections.Generic;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeaturesHandler
{
    /// <summary>
    /// Sets up the view models and scripts of built features for a device; see
    /// <see cref="FeaturesHandlerInitializers"/>.
    /// </summary>
    public interface IFeaturesHandlerInitializers
    {
        void InitDataHandlerScript(IDevice deviceToInit, IFeatureInfo featureInfo, string script);

        void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, ICloudDatabaseHandler cloudDbHandler = null);

        void InitViewModelsAndDataHandlers(IDevice deviceToInit, List<IFeatureInfo> featuresInfos, NetworkNode readNode, NetworkNode writeNode, ICloudDatabaseHandler cloudDbHandler = null);
    }
}
