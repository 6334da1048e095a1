/*
 * Creates the unlock data handler and gives typed access to its live and temporary view models. It
 * checks that loaded data holds both item keys and copies the script's unlock-status flag into
 * whichever models exist.
 */
using FeatureDtlUnlock;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

internal partial class DtlUnlockDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public DtlUnlockDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.DtlUnlock)
    {
    }

    private DtlUnlockViewModelData script_Model => (DtlUnlockViewModelData)Model;

    private DtlUnlockViewModelData scriptTemp_Model => (DtlUnlockViewModelData)TempModel;

    #region Private Methods

    /// <summary>
    /// Only the presence of both keys is checked; row count and cell types are not.
    /// </summary>
    private bool IsDataValid(
        FeatureData data,
        DtlUnlockViewModelData tempModel)
    {
        if (data.ItemData.ContainsKey(FeatureSet.DtlUnlock.UnlockCommand) == false 
            || data.ItemData.ContainsKey(FeatureSet.DtlUnlock.LockStatus) == false)
        {
            InvokeErrorMessage(
                string.Format(
                    FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    FeatureId),
                null);

            return false;
        }
        return true;
    }

    private void HandleModelIsUnlockStatusAvailableChanged(object sender, bool e)
    {
        // Each model is updated only if it exists, since the event can arrive before either is
        // set.
        if (Model != null)
        {
            this.script_Model.IsUnlockStatusAvailable = e;
        }

        if (TempModel != null)
        {
            this.scriptTemp_Model.IsUnlockStatusAvailable = e;
        }
    }

    #endregion
}
