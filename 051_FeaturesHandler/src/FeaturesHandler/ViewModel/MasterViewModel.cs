using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// A view model made of the view models of several features that are shown and handled as one.
    /// Its parameters are those of its children, so validating it validates every child.
    /// </summary>
    public abstract class MasterViewModel : FeatureViewModel
    {
        protected MasterViewModel(List<FeatureViewModel> viewModels, string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            ViewModels = viewModels;
            HasEnabled = false;
            InitializeParameterDictionary();
        }

        /// <summary>
        /// The children, in the order they are read and written.
        /// </summary>
        public List<FeatureViewModel> ViewModels { get; }

        public override bool IsValid => ViewModels.All(v => v.IsValid);

        /// <summary>
        /// Each child parameter is listed under its feature id and its own name.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
            Parameters = ViewModels.SelectMany(v => v.Parameters.Select(p => new KeyValuePair<string, Parameter>(v.FeatureId + "." + p.Key, p.Value)))
                .ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Equal when every child equals its counterpart read from the device.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is MasterViewModel master && master.ViewModels.Count == ViewModels.Count
                && ViewModels.Zip(master.ViewModels, (own, read) => own.EqualsViewModelFromDevice(read, compareEnable, compareConfiguration)).All(e => e);
        }
    }
}
