/// <summary>
/// Hidden lookup of the program's strings. It holds no table: every string asked for is answered
/// with a placeholder naming the lookup and the number.
/// </summary>
internal static class EmbeddedCodeLoader
{
    internal static string LookupString(int id)
    {
        return "EmbeddedCodeLoader.LookupString(" + id + ")";
    }
}
