/*
 * Ties the Dali102MC feature set to the shared data-handler base, exposes the base models typed as
 * this feature's view-model data, and reports whether the current model may be saved.
 */
using Utility;
using FeatureGenerics.DataHandler;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureDali102MC;

internal partial class Dali102MCDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructors

    public Dali102MCDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.Dali102MC)
    {
    }

    #endregion
    private Dali102MCViewModelData ModelData
    {
        get
        {
            // This cast throws InvalidCastException if Model holds another type; a null Model
            // gives null.
            return (Dali102MCViewModelData)Model;
        }
    }

    private Dali102MCViewModelData TempModelData
    {
        get
        {
            return (Dali102MCViewModelData)TempModel;
        }
    }

    public bool IsDataValidForSaving()
    {
        // Only Model's validity is checked; TempModel plays no part in this decision.
        return Model.IsValid;
    }
}
