/*
 * Supplies constant key strings for a scene feature group: identifier, value and name keys,
 * per-group dim level and daylight enable or override keys, and a reset key.
 */
namespace Utility
{
    public class ActiLumeSceneFeatures : BaseFeatures, IFeatures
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

        public string GroupDimLevel {
            get { return "LnVeSceneGroupsDimLevel"; }
        }

        public string GroupEnableDaylight {
            get { return "LnVeSceneGroupsEnableDaylight"; }
        }

        public string GroupOverrideDaylight {
            get { return "LnVeSceneGroupsOverrideDaylight"; }
        }

        /// <summary>
        /// The Reset property returns a restore-all-defaults key rather than a scene-prefixed name
        /// like the other keys here.
        /// </summary>
        public string Reset {
            get { return "LnVeRestoreAllDefaults"; }
        }
    }
}
