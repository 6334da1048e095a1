namespace FeatureMotorControl
{
    /// <summary>
    /// Ids of the feature's script versions, as the device database names them.
    /// </summary>
    internal static class FeatureSetMotorControlScript
    {
        internal const string MotorControlScriptV1 = "MotorControlScriptV1";
    }
}
