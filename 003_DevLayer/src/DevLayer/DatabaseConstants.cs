namespace DevLayer
{
    /// <summary>
    /// Column positions in the tables the device database handler returns, and the connectivity codes
    /// the device queries take for HID devices (empty for DALI and NFC gear).
    /// </summary>
    internal static class DatabaseConstants
    {
        // GetDeviceIdAndDataContainerFile: DeviceId, DataContainerFile, Version. The query holds no
        // product family, so the family is read from the Version column.
        internal const int OrdinalDevId = 0;
        internal const int OrdinalDevMainFile = 1;
        internal const int OrdinalProductFamily = 2;

        // GetFeaturesForDeviceExpert/Engineering: Name (feature id), Value (script), TypeId (feature
        // version), Id (id extension), IsVisible (DALI access rights), PasswordRequired (not read).
        internal const int OrdinalFeatureId = 0;
        internal const int OrdinalDevfeatScript = 1;
        internal const int OrdinalFeatureVersion = 2;
        internal const int OrdinalFeatureIdExtension = 3;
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
