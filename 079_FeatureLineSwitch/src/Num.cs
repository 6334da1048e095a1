/// <summary>
/// Small numbers used as indexes and flag values of the level two settings.
/// </summary>
internal static class Num
{
    internal const int Zero = 0;
    internal const int One = 1;
    internal const int Three = 3;
}
