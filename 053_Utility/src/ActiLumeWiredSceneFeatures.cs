/*
 * Supplies constant key strings for the wired scene feature group; compared with the other scene
 * class it adds a dim-behavior key, lacks the daylight and reset keys, and returns the same
 * identifier.
 */
namespace Utility
{
    public class ActiLumeWiredSceneFeatures: BaseFeatures, IFeatures
    {
        public string FeatureId {
            get { return "LnVeSceneFeatures"; }
        }

        public string Values {
            get { return "Values"; }
        }

        public string LongName {
            get { return "LongName"; }
        }

        public string ShortName {
            get { return "Name"; }
        }

        public string GroupDimBehavior {
            get { return "LnVeSceneGroupsDimBehavior"; }
        }

        public string GroupDimLevel {
            get { return "LnVeSceneGroupsDimLevel"; }
        }
    }
}
