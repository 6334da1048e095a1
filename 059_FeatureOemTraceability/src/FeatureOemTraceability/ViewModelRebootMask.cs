namespace FeatureOemTraceability
{
    /// <summary>
    /// Mask given to a parameter that no reboot value marks.
    /// </summary>
    internal enum ViewModelRebootMask : ulong
    {
        NotSet
    }
}
