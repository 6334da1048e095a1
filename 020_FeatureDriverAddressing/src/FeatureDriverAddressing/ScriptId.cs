namespace FeatureDriverAddressing
{
    /// <summary>
    /// Script ids of the two device layouts: grouping and DMX address in one bank (REGISTERS), and
    /// personality beside them (ATTRIBUTES).
    /// </summary>
    internal static class ScriptId
    {
        internal const string REGISTERS = "REGISTERS";
        internal const string ATTRIBUTES = "ATTRIBUTES";
    }
}
