using CommLayerInterface;

/// <summary>
/// The queue tags of the interface scripts: a reload reads, an apply writes.
/// </summary>
internal enum Attempt
{
    _2 = ReadWriteStatus.Read,
    _4 = ReadWriteStatus.Write
}

internal static class Feature
{
    /// <summary>
    /// Bytes read from each entry of the controls capabilities bank (one, as the other interface script reads).
    /// </summary>
    internal enum FeatureFiles
    {
        MBFeatures = 1
    }
}
