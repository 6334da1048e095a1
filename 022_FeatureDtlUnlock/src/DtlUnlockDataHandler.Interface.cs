/*
 * Keeps the handler subscribed to the unlock-status event of the current script: it unhooks from
 * the outgoing script before a change and hooks onto the new one afterwards, so a replaced script
 * stops updating the models.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

partial class DtlUnlockDataHandler : IFileDataHandler
{
    #region IFileDataHandler Implementation

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    #endregion

    #region Script related methods


    protected override void BeforeDataHandlerSciptChange()
    {
        if (Script is DtlUnlockScript scriptChanging)
        {
            scriptChanging.UnlockStatusChange -= HandleModelIsUnlockStatusAvailableChanged;
        }
    }

    protected override void SetAdditionalScriptRequirements()
    {
        // The type test skips subscribing when the new script is null or of another type.
        if (Script is DtlUnlockScript scriptChanged)
        {
            scriptChanged.UnlockStatusChange += HandleModelIsUnlockStatusAvailableChanged;
        }
    }
    #endregion
}
