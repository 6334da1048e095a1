using DeviceLayerInterface;

namespace CapabilitiesModule
{
    public static partial class AccessControl
    {
        /// <summary>
        /// Caches the reset level (id 0xFF) that ResetAccessLevel looks up, unless a level with
        /// that id is cached already. It has no name, so it is kept only under its id.
        /// </summary>
        internal static void AddDefaultKeys()
        {
            if (!_levels.ContainsKey(RESET_ACCESS_LEVEL_ID))
            {
                _levels.Add(RESET_ACCESS_LEVEL_ID, new AccessLevel(RESET_ACCESS_LEVEL_ID, new SimpleAccessLevelPassword(new byte[7])));
            }
        }
    }
}
