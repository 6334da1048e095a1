namespace Utility
{
    /// <summary>
    /// Keys of the Os Glb feature.
    /// </summary>
    public class OsGlbFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId => "OsGlb";
        public string LongName => "Os Glb";
        public string ShortName => "Os Glb";
        public string OccupancySharingEnabled => "OccupancySharingEnabled";
        public string GetOccShareEnableDisplayLongName() => "Occ Share Enable";
        public string GroupLightBehavior => "GroupLightBehavior";
        public string GetGroupLightBehaviorDisplayLongName() => "Group Light Behavior";
        public string Values => "Values";
    }
}
