/// <summary>
/// Hidden lookup of the features handler's texts. Its table is not part of the sources, so every
/// call answers a placeholder naming the lookup and the number asked for.
/// </summary>
internal static class ResourceStrings
{
    internal static string LookupString(int index)
    {
        return "ResourceStrings.LookupString(" + index + ")";
    }
}
