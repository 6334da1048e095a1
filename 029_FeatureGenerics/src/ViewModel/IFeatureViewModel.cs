namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// What each feature's view model supplies beyond the parameters it holds.
    /// </summary>
    public interface IFeatureViewModel
    {
        void Copy(FeatureViewModel model);

        bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        void InitializeParameterDictionary();
    }
}
