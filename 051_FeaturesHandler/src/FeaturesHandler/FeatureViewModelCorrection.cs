using System.Collections.Generic;
using System.Linq;
using FeaturesHandler.ViewModel;

namespace FeaturesHandler
{
    /// <summary>
    /// Corrections that span several features: a combined view model takes the rules between its
    /// features once its children are initialized.
    /// </summary>
    internal static class FeatureViewModelCorrection
    {
        internal static void ApplyCorrection(List<IFeatureInfo> featureInfos)
        {
            foreach (var viewModel in featureInfos.Select(f => f.ViewModel).OfType<MasterViewModel>())
            {
                viewModel.ValidateAndCorrect();
            }
        }
    }
}
