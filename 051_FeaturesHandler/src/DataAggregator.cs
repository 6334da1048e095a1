/// <summary>
/// Coded light PWM data as the helper lays it out.
/// </summary>
internal static class DataAggregator
{
    /// <summary>
    /// The rows of a dim level's offsets: the levels -1, -H, 0, +H and +1.
    /// </summary>
    internal enum DimLevelIndex
    {
        DimLevelM1,
        DimLevelMh,
        DimLevelPz,
        DimLevelPh,
        DimLevelP1
    }
}
