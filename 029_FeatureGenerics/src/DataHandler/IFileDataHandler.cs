using FeatureGenerics.ViewModel;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Moves feature data between a file and a view model, in both directions, for one feature
    /// identified by FeatureId.
    /// </summary>
    public interface IFileDataHandler
    {
        string FeatureId { get; }

        /// <summary>
        /// Set Data to ViewModel
        /// </summary>
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);

        /// <summary>
        /// Get Data from ViewModel
        /// </summary>
        FeatureData GetFeatureData(bool allowSaving);

        /// <summary>
        /// Lets callers check the data before asking GetFeatureData to produce something to save.
        /// </summary>
        bool IsDataValidForSaving();
    }
}
