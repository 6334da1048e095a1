using FeatureGenerics.ViewModel;

namespace FeatureDtlUnlock
{
    /// <summary>
    /// Class that will hold the feature DTL Unlock view model data.
    /// This class is required to avoid binding changes to UI.
    /// </summary>
    public sealed class DtlUnlockViewModel : DtlUnlockViewModelData
    {
        /// <summary>
        ///  DTL Unlock view model constructor
        /// </summary>
        /// <param name="featureId">The feature ID</param>
        /// <param name="readableName">The readable DTL Unlock name</param>
        /// <param name="featureVersion">The feature version number</param>
        /// <param name="featureIdExtension">The feature ID extension</param>
        /// <returns></returns>
        public DtlUnlockViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribed from the start so edits fire change notifications before any copy.
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Events are detached during the copy so the values copied one by one raise no change
            // notifications; one notification follows at the end.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
            return;
        }
    }
}
