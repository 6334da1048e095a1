namespace DevLayer
{
    /// <summary>
    /// Column positions in the tables the device database handler returns, and the connectivity codes
    /// the device queries take for HID devices (empty for DALI and NFC gear).
    /// </summary>
    internal static class DatabaseConstants
    {
        // GetDeviceIdAndDataContainerFile: DeviceId, DataContainerFile, then the family (the handler's
        // table holds the version there).
        internal const int OrdinalDevId = 0;
        internal const int OrdinalDevMainFile = 1;
        internal const int OrdinalProductFamily = 2;

        // GetFeaturesForDeviceExpert/Engineering: feature id, version, id extension, script, DALI
        // access rights.
        internal const int OrdinalFeatureId = 0;
        internal const int OrdinalFeatureVersion = 1;
        internal const int OrdinalFeatureIdExtension = 2;
        internal const int OrdinalDevfeatScript = 3;
        internal const int OrdinalDevfeatDaliaccessrights = 4;

        // GetAccessLevelsForDevice: LevelId, PolicyId, Password, Policy (the level's name).
        internal const int OrdinalAccessLevelId = 0;
        internal const int OrdinalAccessLevelPassword = 2;
        internal const int OrdinalAccessLevelName = 3;

        internal const string HidAtt = "HidAtt";
        internal const string HidHue = "HidHue";
        internal const string HidPal = "HidPal";
        internal const string HidEvritra = "HidEvritra";
    }
}
