using System;

/// <summary>
/// Class to represent a record of the feature and its properties
/// </summary>
internal class FeatureRecord
{
    public int Key { get; set; }
    public string Label { get; set; }
    public int Level { get; set; }
    /// <summary>
    /// Created is never set here, so every record keeps the DateTime default.
    /// </summary>
    public DateTime Created { get; set; }
}
