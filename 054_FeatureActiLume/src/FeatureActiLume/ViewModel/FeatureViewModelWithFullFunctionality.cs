/*
 * Abstract base for feature view models that adds a settable FullFunctionality flag to
 * FeatureViewModel, while the constructor only forwards its arguments.
 */
using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    public abstract class FeatureViewModelWithFullFunctionality : FeatureViewModel
    {
        // Full functionality.
        public bool FullFunctionality { get; set; }

        protected FeatureViewModelWithFullFunctionality(string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {

        }

        /// <summary>
        /// Re-declaring these as abstract overrides forces every concrete subclass to implement
        /// them.
        /// </summary>
        public abstract override object Clone();

        public abstract override bool EqualsViewModelFromDevice(FeatureViewModel other,
            bool compareEnable, bool compareConfiguration);
    }
}
