namespace Utility
{
    /// <summary>
    /// Identifies a feature of a device: its id, version and optional id extension.
    /// </summary>
    public interface IFeatureSettings
    {
        string FeatureId { get; }

        int FeatureVersion { get; }

        int? FeatureIdExtension { get; }
    }
}
