/*
 * Holds one device access level: a numeric id, its password and, optionally, a display name and a
 * custom flag. All values are set once through a constructor, since every setter is private.
 */
namespace DeviceLayerInterface
{
    public class AccessLevel
    {
        public AccessLevel(byte levelId, string name, AccessLevelPassword password, bool custom)
        {
            LevelId = levelId;
            Name = name;
            Password = password;
            Custom = custom;
        }

        /// <summary>
        /// This overload leaves Name null and Custom false.
        /// </summary>
        public AccessLevel(byte levelId, AccessLevelPassword password)
        {
            LevelId = levelId;
            Password = password;
        }

        public byte LevelId { get; private set; }

        public string Name { get; private set; }

        public AccessLevelPassword Password { get; private set; }

        public bool Custom { get; private set; }

        /// <summary>
        /// Names of the custom levels the security strategies set.
        /// </summary>
        public static class AccessLevelName
        {
            public const string OEM = "OEM";

            public const string Kunden = "Kunden";

            public const string None = "None";
        }
    }
}
