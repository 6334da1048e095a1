namespace NetworkLayout
{
    /// <summary>
    /// Memory bank layout of a <see cref="NetworkNode"/>.
    /// </summary>
    public enum MemorybankType
    {
        DALI = 0,
        Smart,
        Special,
        Advanced,
        SinglePackage,
        DoublePackage,
        MB_INFO,
        IDENTIFICATION
    }
}
