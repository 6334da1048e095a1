/*
 * Builds the ordered chain of master feature handlers used to write requested feature settings to
 * a device. The workflow factory creates infos both for the features the read device reports and
 * for the requested settings. The requested infos are filtered, then merged with the device's
 * through the id-and-extension comparer, and each merged info gets its own handler.
 */
using DeviceLayerInterface;
using FeaturesHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal static class FeatureListBuilder
{
    public static LinkedList<IMasterFeatureHandler> BuildMasterFeatureHandlers(List<IFeatureSettings> featuresToWrite, IDevice readDevice)
    {
        var featureFactory = FeatureFactoryFactory.GetWorkflowFeatureFactory();

        var featuresInfosFoundOnDevice = featureFactory.InitializeFeatures(readDevice.Features, readDevice).ToList();
        var featureInfosReadFromDevice = featureFactory.InitializeFeatures(featuresToWrite, readDevice);

        // Runs after the infos for the requested settings are built, so the factory has already
        // merged the two older features into the combined entry, which carries a version of its
        // own; the filter below keeps that entry by its id and drops infos whose settings were
        // removed.
        ApplyFeatureDefaults(featuresToWrite);

        // Keeps a requested info only if its settings object is still in the list, or if it is the
        // combined entry; infos of the two replaced features drop out here.
        var featureInfos = featureInfosReadFromDevice.Where(f => featuresToWrite.Contains(f.FeatureSettings)
            || (f.FeatureSettings.FeatureId == FeatureSet.FttOsdh.FeatureId && featuresToWrite.Any(s => s.FeatureId == FeatureSet.FttOsdh.FeatureId))).ToList();

        // Union keeps the first of equal items, so device infos win on a matching id and
        // extension, and new requested features follow them.
        var featureInformationToWrite = new List<IFeatureInfo>(featuresInfosFoundOnDevice.Union(featureInfos, new FeatureInfoComparer()).ToList());


        var masterFeatureHandlers = new LinkedList<IMasterFeatureHandler>();

        foreach (var featureInfo in featureInformationToWrite)
        {
            var info = featureInfo;
            // Only requested features, matched by id, are selected; device-only features stay in
            // the chain unselected.
            info.Selected = featureInfos.Any(f => f.Feature.FeatureId == info.Feature.FeatureId);

            var masterFeatureHandler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(
                new List<IFeatureInfo> { info }, featureInformationToWrite);

            // A null from the factory means no handler for this feature, so it is left out of the
            // chain.
            if (masterFeatureHandler is null)
            {
                continue;
            }

            masterFeatureHandlers.AddLast(masterFeatureHandler);
        }
        return masterFeatureHandlers;
    }

    public static void ApplyFeatureDefaults(List<IFeatureSettings> features)
    {
        // Only the first match under each version limit counts: OccupancyDaylight v2 plus
        // FieldTaskTuning v3 become one FttOsdh v4 entry, but either one alone leaves the list
        // unchanged.
        var occupancyDaylight = features.FirstOrDefault(f => f.FeatureId == FeatureSet.OccupancyDaylight.FeatureId && f.FeatureVersion < 3);
        var fieldTaskTuning = features.FirstOrDefault(f => f.FeatureId == FeatureSet.FieldTaskTuning.FeatureId && f.FeatureVersion < 4);

        if (occupancyDaylight is null || fieldTaskTuning is null)
        {
            return;
        }

        features.Add(new FeatureSettings(FeatureSet.FttOsdh.FeatureId, 4));
        features.Remove(occupancyDaylight);
        features.Remove(fieldTaskTuning);
    }

    private class FeatureInfoComparer : IEqualityComparer<IFeatureInfo>
    {
        public bool Equals(IFeatureInfo x, IFeatureInfo y)
        {
            bool featureIdsEquals = x.FeatureSettings.FeatureId == y.FeatureSettings.FeatureId;
            if (!featureIdsEquals)
            {
                return false;
            }

            return x.FeatureSettings.FeatureIdExtension == y.FeatureSettings.FeatureIdExtension;
        }

        public int GetHashCode(IFeatureInfo obj)
        {
            var s = obj.FeatureSettings.FeatureId + obj.FeatureSettings.FeatureIdExtension;
            return s.GetHashCode();
        }
    }
}
