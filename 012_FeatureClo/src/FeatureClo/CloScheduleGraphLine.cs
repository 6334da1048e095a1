namespace FeatureClo
{
    /// <summary>
    /// How the CLO schedule graph joins its points.
    /// </summary>
    public enum CloScheduleGraphLine
    {
        Default,
        OldLine
    }
}
