/// <summary>
/// Gives derived factories one exact, ordinal type-name check; null or other names give false.
/// </summary>
internal class DaliZentevikDefaultsFactoryBase
{
    protected DaliZentevikDefaultsFactoryBase()
    {
    }

    protected static bool IsDaliZentevikType(string typeName)
    {
        return typeName == "DALI_Zentevik_LUCA_Led";
    }
}
