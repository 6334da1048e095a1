/// <summary>
/// The script ids the plug-in serves (the device database names one per device). No file of the
/// program holds their texts, so each id is a placeholder naming itself.
/// </summary>
internal static class ScriptId
{
    internal const string DebugScript = "ScriptId.DebugScript";

    internal const string BlankScript = "ScriptId.BlankScript";
}
