using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// Occupancy/daylight and field task tuning shown as one feature: their levels are checked and
    /// corrected together (background &lt;= eco &lt;= field task).
    /// </summary>
    public sealed class FttOsDhViewModel : MasterViewModel
    {
        public FttOsDhViewModel(List<FeatureViewModel> viewModels, string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(viewModels, featureId, readableName, featureVersion, featureIdExtension)
        {
            ValidateModelDelegate = TuningStatusUpdater.ValidateTuningStatus;
            CorrectModelDelegate = TuningStatusUpdater.ApplyTuningLimits;
        }

        public override object Clone()
        {
            return new FttOsDhViewModel(ViewModels.Select(v => (FeatureViewModel)v.Clone()).ToList(), FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
        }
    }
}
