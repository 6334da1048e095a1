namespace Utility
{
    /// <summary>
    /// A feature key group: its identifier and the names under which it is shown.
    /// </summary>
    public interface IFeatures
    {
        string FeatureId { get; }

        string LongName { get; }

        string ShortName { get; }

        string WelvilorExtendedShortName { get; }
    }
}
