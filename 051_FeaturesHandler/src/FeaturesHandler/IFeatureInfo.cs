using FeaturesHandler.DataHandler;
using Utility;

namespace FeaturesHandler
{
    /// <summary>
    /// One feature of a device as the features handler works with it; see <see cref="FeatureInfo"/>.
    /// </summary>
    public interface IFeatureInfo
    {
        FeatureType FeatureType { get; set; }

        IScriptDataHandler ScriptHandler { get; }

        FeatureGenerics.DataHandler.IFileDataHandler FileHandler { get; }

        IFeatureDataHandlerFacade DataHandlerFacade { get; }

        IFeatures Feature { get; }

        FeatureGenerics.ViewModel.FeatureViewModel ViewModel { get; }

        IFeatureSettings FeatureSettings { get; }

        bool IsOemReadProtected { get; set; }

        bool IsOemWriteProtectable { get; set; }

        bool IsWrittenToDevice { get; set; }

        bool IsSoftwareOnlyFeature { get; set; }

        bool Selected { get; set; }
    }
}
